/*
 * Builds a routed Blazor page that turns a list of picked file paths into a two-column CSV of
 * derived lookup value and full path. The user picks files through an injected picker service,
 * which fills selectedFilePaths, while the form controls bind to page fields and, through
 * onChange, copy chosen settings into the shared CsvParseOptions instance. Pressing Create CSV
 * runs OnCreateCsv, which hands the stored paths to CreateCsv; that calls ParseFileName once per
 * path with parseOptions, writes the lines to a file in the user's Documents folder, then shows a
 * toast through JavaScript. Settings must be in place before Create CSV is pressed, because each
 * run reads parseOptions as it stands at that moment.
 */
using FenviLix.Service;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using FenviLix.Models;

namespace FenviLix.Components
{
    /// <summary>
    /// Serves the page at /CSVForm2, the same URL the second breadcrumb points to. The Return
    /// button leaves for /FileUpload.
    /// </summary>
    [Route("/CSVForm2")]
    public class CsvTool : ComponentBase
    {

        /// <summary>
        /// Used to call browser-side functions by name: showCustomToast once the CSV is written,
        /// and alert in the upload handler.
        /// </summary>
        [Inject]
        private IJSRuntime JS { get; set; }


        /// <summary>
        /// Click handler of the Create CSV button. It calls CreateCsv only when at least one path
        /// is stored. Otherwise it just logs to the console, so nothing is written and any earlier
        /// FileList.csv stays as it was.
        /// </summary>
        private async Task OnCreateCsv()
        {
            // The null test must come first: && short-circuits, and Any() on a null list would
            // throw ArgumentNullException.
            if (selectedFilePaths != null && selectedFilePaths.Any())
            {
                await CreateCsv(selectedFilePaths);
            }
            else
            {
                Console.WriteLine(" No files to process.");
            }
        }

        /// <summary>
        /// Trail shown by SectionHeader, in display order. Each Url is an in-app route, and the
        /// last entry points back at this page.
        /// </summary>
        private List<Syncfusion.Blazor.Navigations.BreadcrumbItem> ListBreadcrumbItem = new List<Syncfusion.Blazor.Navigations.BreadcrumbItem>
        {
            new Syncfusion.Blazor.Navigations.BreadcrumbItem { Text = "Mass Import", Url = "/FileUpload" },
            new Syncfusion.Blazor.Navigations.BreadcrumbItem { Text = "CSV Tool", Url = "/CSVForm2" }
        };

        private string? Path;

        /// <summary>
        /// The fields from here on hold control state through two-way binding. ParseFileName reads
        /// none of them; it reads only parseOptions. A setting reaches the parser only where
        /// onChange copies it across.
        /// </summary>
        private bool lookupInFolder = false;
        private bool lookupInFile;
        private bool ignoreExtensions;
        private string removeText;

        private bool useTextBefore = false;
        private string textBefore;

        private bool useTextAfter = false;
        private string textAfter;

        private bool firstOccurrence = false;
        private bool lastOccurrence = false;

        private bool useRegex = false;
        private bool processSubFolders = false;
        private bool trimWhiteSpace = false;
        private bool makeNumeric = false;

        private bool addPadding = false;
        private bool paddingBeginning = true;
        private bool paddingEnd = false;
        /// <summary>
        /// Padding length and character are kept here as the raw strings typed in. onChange fills
        /// them under the keys "paddingLength" and "paddingChar", which, unlike the other keys,
        /// start in lower case.
        /// </summary>
        private string? paddingLength;
        private string? paddingChar;
     

        /// <summary>
        /// Full paths from the last non-empty pick in SelectFiles. Each pick replaces the list
        /// wholesale and never appends to it. OnCreateCsv reads it when Create CSV is pressed.
        /// </summary>
        List<string> selectedFilePaths = new();



        private Syncfusion.Blazor.Inputs.SfUploader UploaderRef;
        /// <summary>
        /// Holds whatever PickFiles last returned. It stays null until PickFiles has run once.
        /// </summary>
        private List<FileContent> files;
        /// <summary>
        /// Awaits the multi-file pick of the injected IFilePickerService and replaces files with
        /// its result, including an empty or null one.
        /// </summary>
        private async Task PickFiles()
        {
            files = await FileService.PickMultipleFilesAsync();
        }
        /// <summary>
        /// Produces one CSV line per path, in the order given, and writes them all at once, after a
        /// header row, which the importer skips. For example, with only
        /// MakeNumeric on, C:\In\Inv 00042.pdf becomes the line "42","C:\In\Inv 00042.pdf".
        /// </summary>
        private async Task CreateCsv(List<string> fileNames)
        {
            List<string> lines = new List<string> { "\"Id\",\"FilePath\"" };

            foreach (var file in fileNames)
            {
                // The whole path goes to ParseFileName, which picks out the name part itself. The
                // result can be an empty string, for instance when MakeNumeric finds no digits;
                // the row is still written with an empty first field.
                var result = this.ParseFileName(file, parseOptions);

                // Both fields are wrapped in double quotes, so a comma inside a file name or path
                // stays within its field instead of starting a new column.
                lines.Add($"\"{result}\",\"{file}\"");
            }

            // The folder comes from MyDocuments and the name is fixed, so every run targets the
            // same FileList.csv.
            string csvPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "FileList.csv"
            );

            // WriteAllLinesAsync creates the file or truncates an existing one, ends every line
            // with the platform newline, and encodes as UTF-8 without a byte-order mark. An empty
            // list still leaves a file with only the header behind.
            await File.WriteAllLinesAsync(csvPath, lines);

            // The toast comes only after the write has finished. If the write throws, for example
            // because another program has the file locked, the exception propagates and no toast
            // appears.
            await JS.InvokeVoidAsync("showCustomToast", "The CSV was successfully created.");
        }

        private List<string> uploadedFiles = new List<string>();

        /// <summary>
        /// Derives the lookup value by running the name through a fixed chain: base name, remove
        /// text, cut before a marker, cut after a marker, trim, keep digits, pad. Each step works
        /// on the previous step's output, so the order decides the result. For example, C:\Docs\Inv
        /// 00042 - Final.pdf with IgnoreExtensions, RemoveText "Inv", TextBefore " - ", trim and
        /// left padding to 8 with '0' gives "Inv 00042 - Final", then " 00042 - Final", then
        /// " 00042", then "00042", then "00000042".
        /// </summary>
        private string? ParseFileName(string filePath, CsvParseOptions o)
        {
            // The console lines trace the value after each step. The tags [1] to [7] follow the
            // step order, so the output shows which rule changed the name.
            Console.WriteLine("[DEBUG] filePath recibido: " + filePath);

            string baseName;

            // When LookupInFolder is set, the value starts from the name of the folder holding the
            // file, so C:\A\Report_7.pdf gives "A". Otherwise it is the file name, "Report_7.pdf",
            // or "Report_7" when IgnoreExtensions is set.
            if (o.LookupInFolder)
            {
                                
                baseName = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(filePath));
            }
            else
            {
                // Only the last extension is dropped: "a.tar.gz" gives "a.tar", and
                // "Inv.2024.01.pdf" gives "Inv.2024.01".
                baseName = o.IgnoreExtensions ? System.IO.Path.GetFileNameWithoutExtension(filePath) : System.IO.Path.GetFileName(filePath); // "My-Report_2024" or "My-Report_2024.pdf"
            }

            Console.WriteLine("[1] Base name: " + baseName);

            // The IsNullOrWhiteSpace guard skips this step for a marker that is empty or made only
            // of spaces, so a single space can't be used to strip spaces. Replace is ordinal and
            // case-sensitive and removes every occurrence: "INV-INV-9" with "INV-" gives "9".
            if (!string.IsNullOrWhiteSpace(o.RemoveText))
            {
                baseName = baseName.Replace(o.RemoveText, "");
                Console.WriteLine("[2] RemoveText aplicado: " + baseName);
            }

            // Keeps only the text before the first match of TextBefore (the last one with
            // LastOccurrence), using a case-sensitive search. If the marker is absent, the name is
            // left untouched. With "Inv 00042 - Final" and " - ", the match is at index 9, giving
            // "Inv 00042". A marker at index 0 leaves an empty string.
            if (o.UseTextBefore && !string.IsNullOrWhiteSpace(o.TextBefore))
            {
                var index = o.LastOccurrence ? baseName.LastIndexOf(o.TextBefore) : baseName.IndexOf(o.TextBefore);
                if (index > -1)
                {
                    baseName = baseName.Substring(0, index);
                    Console.WriteLine("[3] Texto antes aplicado: " + baseName);
                }
            }

            // Keeps only the text after the first match of TextAfter (the last one with
            // LastOccurrence). Because it runs after the before-cut, it searches the already
            // shortened text: "A-123_X" with before "_" and after "-" first becomes "A-123" and
            // then "123". With "Inv_2024_v2" and "_", the index is 3, so Substring(4) gives
            // "2024_v2". A marker at the very end leaves an empty string.
            if (o.UseTextAfter && !string.IsNullOrWhiteSpace(o.TextAfter))
            {
                var index = o.LastOccurrence ? baseName.LastIndexOf(o.TextAfter) : baseName.IndexOf(o.TextAfter);
                if (index > -1)
                {
                    baseName = baseName.Substring(index + o.TextAfter.Length);
                    Console.WriteLine("[4] Texto después aplicado: " + baseName);
                }
            }

            // Trim strips leading and trailing white space, tabs included, but not inner spaces.
            // It runs after the cuts, so spaces left beside a marker are removed before digits are
            // taken or padding measures the length.
            if (o.TrimWhiteSpace)
            {
                baseName = baseName.Trim();
                Console.WriteLine("[5] Trim aplicado: " + baseName);
            }

            // \d+ takes the first run of consecutive digits without its leading zeros, keeping one
            // 0 for a run of zeros. "ab007cd12" gives "7", and later runs are dropped. In .NET, \d
            // also matches Unicode decimal digits, not only 0 to 9.
            if (o.MakeNumeric)
            {
                var onlyDigits = Regex.Match(baseName, @"\d+");
                if (onlyDigits.Success)
                {
                    baseName = onlyDigits.Value.TrimStart('0').PadLeft(1, '0');
                    Console.WriteLine("[6] Dígitos encontrados: " + baseName);
                }
                else
                {
                    // With no digits the value becomes empty rather than keeping the text. A later
                    // padding step can still fill it up: an empty value padded left to 5 with '0'
                    // becomes "00000".
                    baseName = "";
                    Console.WriteLine("[6] No se encontraron dígitos.");
                }
            }

            // PadLeft and PadRight add characters only until the total length reaches the width.
            // They never truncate: "42" padded left to 6 with '0' gives "000042", while "1234567"
            // stays as it is. A negative width throws ArgumentOutOfRangeException.
            if (o.AddPadding)
            {
                // Beginning is tested first, so when both position flags are true, left padding
                // wins. When both are false, nothing is padded even though AddPadding is set.
                if (o.PaddingBeginning)
                {
                    baseName = baseName.PadLeft(o.PaddingLength, o.PaddingChar);
                    Console.WriteLine("[7] Padding left: " + baseName);
                }
                else if (o.PaddingEnd)
                {
                    // Right padding appends the fill character: "42" padded to width 5 with '_'
                    // gives "42___".
                    baseName = baseName.PadRight(o.PaddingLength, o.PaddingChar);
                    Console.WriteLine("[7] Padding right: " + baseName);
                }
            }

            Console.WriteLine("[FINAL] Resultado: " + baseName);
            // The returned text is what CreateCsv puts in the first column of the row.
            return baseName;
        }

        /// <summary>
        /// Change handler for an upload control. For each uploaded file it creates a file named
        /// after the upload, resolved against the process's current directory, and copies the
        /// uploaded bytes into it.
        /// </summary>
        private async Task HandleFileSelected(UploadChangeEventArgs args)
        {
            foreach (var file in args.Files)
            {
                var fileName = file.FileInfo.Name ?? "";
                
                

                // FileMode.Create overwrites a file of the same name if one already exists, or
                // creates a new one.
                var stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
                // The argument to OpenReadStream is the largest size the read stream will accept.
                // long.MaxValue leaves that cap effectively unlimited.
                await file.File.OpenReadStream(long.MaxValue).CopyToAsync(stream);
                await JS.InvokeVoidAsync("alert", "The CSV was successfully created.");
            }

            await CreateCsv(uploadedFiles);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Routes a control's change event into parseOptions (the padding length and character
        /// also into the page's fields) by a string key. Boolean keys count as true for "true",
        /// "on" or "1", and as false for any other text. A key with no case leaves everything
        /// unchanged.
        /// </summary>
        private void onChange(ChangeEventArgs args, string property)
        {
            // An event that carries no value is ignored, so the setting keeps its previous state.
            if (args?.Value != null)
            {
                // Lowering makes "True" and "ON" match too. A bool true arrives as "True" and
                // becomes "true".
                var value = args.Value.ToString().ToLower();
                switch (property)
                {
                    case "LookupInFolder":
                        parseOptions.LookupInFolder = value == "true" || value == "on" || value == "1";
                        break;
                    case "LookupInFile":
                        parseOptions.LookupInFile = value == "true" || value == "on" || value == "1";
                        parseOptions.LookupInFolder = !parseOptions.LookupInFile;
                        break;
                    case "IgnoreExtensions":
                        parseOptions.IgnoreExtensions = value == "true" || value == "on" || value == "1";
                        break;
                    case "UseTextBefore":
                        parseOptions.UseTextBefore = value == "true" || value == "on" || value == "1";
                        break;
                    case "UseTextAfter":
                        parseOptions.UseTextAfter = value == "true" || value == "on" || value == "1";
                        break;
                    case "FirstOccurrence":
                        parseOptions.FirstOccurrence = value == "true" || value == "on" || value == "1";
                        parseOptions.LastOccurrence = !parseOptions.FirstOccurrence;
                        break;
                    case "LastOccurrence":
                        parseOptions.LastOccurrence = value == "true" || value == "on" || value == "1";
                        parseOptions.FirstOccurrence = !parseOptions.LastOccurrence;
                        break;
                    case "UseRegex":
                        parseOptions.UseRegex = value == "true" || value == "on" || value == "1";
                        break;
                    case "ProcessSubFolders":
                        parseOptions.ProcessSubFolders = value == "true" || value == "on" || value == "1";
                        break;
                    case "TrimWhiteSpace":
                        parseOptions.TrimWhiteSpace = value == "true" || value == "on" || value == "1";
                        break;
                    case "MakeNumeric":
                        parseOptions.MakeNumeric = value == "true" || value == "on" || value == "1";
                        break;
                    case "AddPadding":
                        parseOptions.AddPadding = value == "true" || value == "on" || value == "1";
                        break;
                    case "PaddingBeginning":
                        parseOptions.PaddingBeginning = value == "true" || value == "on" || value == "1";
                        parseOptions.PaddingEnd = !parseOptions.PaddingBeginning;
                        break;
                    case "PaddingEnd":
                        parseOptions.PaddingEnd = value == "true" || value == "on" || value == "1";
                        parseOptions.PaddingBeginning = !parseOptions.PaddingEnd;
                        break;
                    // Text settings take the original args.Value rather than the lowered copy, so
                    // their case survives. This matters because the IndexOf and Replace steps in
                    // ParseFileName are case-sensitive.
                    case "RemoveText":
                        parseOptions.RemoveText = args.Value?.ToString();
                        break;
                    case "TextBefore":
                        parseOptions.TextBefore = args.Value?.ToString();
                        break;
                    case "TextAfter":
                        parseOptions.TextAfter = args.Value?.ToString();
                        break;
                    // These two are kept in the page's string fields as typed and reach parseOptions
                    // as a number (0, no padding, when it is not one) and as their first character
                    // (a space when empty).
                    case "paddingLength":
                        paddingLength = args.Value?.ToString();
                        parseOptions.PaddingLength = int.TryParse(paddingLength, out var length) ? Math.Max(length, 0) : 0;
                        break;
                    case "paddingChar":
                        paddingChar = args.Value?.ToString();
                        parseOptions.PaddingChar = string.IsNullOrEmpty(paddingChar) ? ' ' : paddingChar[0];
                        break;
                }
            }
        }

        /// <summary>
        /// A single options object for the lifetime of the page. onChange mutates it and
        /// ParseFileName reads it on every CreateCsv, so settings carry over between runs until
        /// they are changed. Padding starts at the beginning, as the Beginning radio shows.
        /// </summary>
        CsvParseOptions parseOptions = new() { PaddingBeginning = true };

        /// <summary>
        /// Opens the picker through FilePickerLauncherService. The local list shadows the field of
        /// the same name and is copied into it only when it holds at least one path, so cancelling
        /// or picking nothing keeps the previous selection for Create CSV.
        /// </summary>
        private async Task SelectFiles()
        {
            List<string> selectedFilePaths;
            selectedFilePaths = await FilePickerService.LaunchOpenPickerAsync(null, true);
            if (selectedFilePaths != null && selectedFilePaths.Any())
            {
                this.selectedFilePaths = selectedFilePaths;
                Console.WriteLine("✅ Archivos seleccionados:");
                // Logs each chosen path on its own line, in the order the picker returned them.
                foreach (var path in selectedFilePaths)
                {
                    Console.WriteLine("📁 " + path);
                }
            }
            else
            {
                Console.WriteLine("⚠️ No se seleccionaron archivos.");
            }
        }



        /// <summary>
        /// Two picker services are injected: FilePickerLauncherService backs SelectFiles, which
        /// fills selectedFilePaths, while IFilePickerService backs PickFiles, which fills files.
        /// </summary>
        [Inject] private FilePickerLauncherService FilePickerService { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }

        [Inject] private IFilePickerService FileService { get; set; }

        /// <summary>
        /// Does the same as OnReturnClicked. forceLoad false keeps client-side routing, so the app
        /// is not reloaded, and replace false pushes a history entry, so Back returns to this page.
        /// </summary>
        private void GoBack()
        {
            Navigation.NavigateTo("/FileUpload", forceLoad: false, replace: false);
        }
      
        /// <summary>
        /// Wired to the Return button in the page header.
        /// </summary>
        private void OnReturnClicked()
        {
            Navigation.NavigateTo("/FileUpload", forceLoad: false, replace: false);
        }

        /// <summary>
        /// Lays out the page: a header with breadcrumbs, then an AppContainer holding a one-tab
        /// SfTab whose content is the form. The form has Path, Parse Options, Search Options,
        /// Formatting and Padding sections, followed by the Create CSV button. Each nested
        /// RenderFragment lambda writes only to its own builder. Blazor diffs frames by their
        /// sequence numbers, so each call site must keep a fixed literal number in ascending order;
        /// reusing or computing them makes the renderer rebuild or mismatch parts of the tree.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The section header gets a title and the breadcrumb list, passed through a type check
            // so a list of the wrong type fails at build time.
            __builder.OpenComponent<global::FenviLix.Components.UI.SectionHeader>(0);
            __builder.AddComponentParameter(1, "Title", "CVS Tool"); 
            __builder.AddComponentParameter(2, "Breadcrumbs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.List<global::Syncfusion.Blazor.Navigations.BreadcrumbItem>>(ListBreadcrumbItem)); 
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n");
            // Everything below becomes the AppContainer's ChildContent, built later through
            // __builder2.
            __builder.OpenComponent<global::FenviLix.Components.UI.AppContainer>(4);
            __builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The tab strip hides close buttons and uses HeightAdjustMode "None", so its
                // height is not adjusted to the tab content.
                __builder2.OpenComponent<global::Syncfusion.Blazor.Navigations.SfTab>(6);
                __builder2.AddComponentParameter(7, "ShowCloseButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                __builder2.AddComponentParameter(8, "HeightAdjustMode", "None");
                __builder2.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItems>(10);
                    __builder3.AddAttribute(11, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::Syncfusion.Blazor.Navigations.TabItem>(12);
                        // The tab header shows fixed text, while ContentTemplate below holds the
                        // whole form.
                        __builder4.AddAttribute(13, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(14, "Mass Importer");
                        }
                        ));
                        __builder4.AddAttribute(15, "ContentTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenElement(16, "div");
                            __builder5.AddAttribute(17, "class", "massimportform-card");
                            
                                                __builder5.OpenElement(18, "div");
                            __builder5.AddAttribute(19, "class", "massimportform-subcard");

                                                    __builder5.OpenElement(20, "div");
                            __builder5.AddAttribute(21, "class", "massimportform-header-row");
                            __builder5.AddMarkupContent(22, "<div class=\"massimportform-section-title\"><img src=\"icon/csvIcon.png\" class=\"massimportform-icon\" alt=\"CSV Icon\">\r\n                                CSV From Directory</div>\r\n                                ");
                            __builder5.OpenElement(23, "button");
                            __builder5.AddAttribute(24, "class", "return-button");
                            // EventCallback.Factory.Create with this as the receiver makes the
                            // component re-render after the handler runs.
                            __builder5.AddAttribute(25, "onclick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Action(OnReturnClicked)));
                            __builder5.AddMarkupContent(26, "<img src=\"icon/Back.png\" class=\"massimportform-icon\" alt=\"Back Icon\">\r\n                                    Return\r\n                                ");
                            __builder5.CloseElement();

                                                        __builder5.CloseElement();
                            __builder5.AddMarkupContent(27, "\r\n                           \r\n                            ");
                            __builder5.OpenElement(28, "div");
                            __builder5.AddAttribute(29, "class", "massimportform-container-box");
                            __builder5.AddMarkupContent(30, "<div class=\"massimportform-label\">Path</div>\r\n                                ");
                            __builder5.OpenElement(31, "div");
                            __builder5.AddAttribute(32, "class", "massimportform-section");
                            __builder5.OpenElement(33, "Button");
                            __builder5.AddAttribute(34, "class", "btn-primaryMassImport");
                            // SelectFiles returns a Task. Blazor awaits it and re-renders when it
                            // completes, so the new selection is in place before the next render.
                            __builder5.AddAttribute(35, "onclick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Func<global::System.Threading.Tasks.Task>(SelectFiles)));
                            __builder5.AddContent(36, "Select Files");
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(37, "\r\n\r\n                                    ");
                            // Value, ValueChanged and ValueExpression together bind this radio
                            // two-way to lookupInFolder. The separate onchange callback also
                            // forwards the raw event to onChange under a key, which is how the
                            // choice reaches parseOptions.
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfRadioButton_0(__builder5, 38, 39, "Look up value is in the folder name", 40, "lookup", 41, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "LookupInFolder"); }), 42, lookupInFolder, 43, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => lookupInFolder = __value, lookupInFolder)), 44, () => lookupInFolder);
                            __builder5.AddMarkupContent(45, "\r\n\r\n\r\n                                    ");
                            // Sharing the Name "lookup" with the radio above puts both in one
                            // group, so choosing one clears the other in the browser.
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfRadioButton_1(__builder5, 46, 47, "Look up value is in the file name", 48, "lookup", 49, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "LookupInFile"); }), 50, lookupInFile, 51, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => lookupInFile = __value, lookupInFile)), 52, () => lookupInFile);
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(53, "\r\n                            \r\n\r\n                            \r\n                            ");
                            __builder5.AddMarkupContent(54, "<div class=\"massimportform-label\">Parse Options</div>\r\n                            ");
                            __builder5.OpenElement(55, "div");
                            __builder5.AddAttribute(56, "class", "massimportform-section");
                            __builder5.OpenElement(57, "div");
                            __builder5.AddAttribute(58, "class", "massimportform-parse-columns");
                            __builder5.OpenElement(59, "div");
                            __builder5.AddAttribute(60, "class", "massimportform-column-box");
                            __builder5.OpenElement(61, "div");
                            __builder5.AddAttribute(62, "class", "massimportform-checkbox-placeholder");
                            // Checked, CheckedChanged and CheckedExpression bind the box to
                            // ignoreExtensions. The onchange callback forwards the event to
                            // onChange as "IgnoreExtensions".
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfCheckBox_2(__builder5, 63, 64, "Ignore File Extensions", 65, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "IgnoreExtensions"); }), 66, ignoreExtensions, 67, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ignoreExtensions = __value, ignoreExtensions)), 68, () => ignoreExtensions);
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(69, "\r\n                                        ");
                            __builder5.OpenElement(70, "div");
                            __builder5.AddAttribute(71, "class", "massimportform-checkbox-placeholder");
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfCheckBox_3(__builder5, 72, 73, "Use RegEx", 74, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "UseRegex"); }), 75, useRegex, 76, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => useRegex = __value, useRegex)), 77, () => useRegex);
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(78, "\r\n                                    ");
                            __builder5.OpenElement(79, "div");
                            __builder5.AddAttribute(80, "class", "massimportform-column-box");
                            __builder5.OpenElement(81, "div");
                            __builder5.AddAttribute(82, "class", "massimportform-checkbox-placeholder");
                            // The box binds to useTextBefore, and its onchange forwards to
                            // onChange as "UseTextBefore", which sets parseOptions.UseTextBefore.
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfCheckBox_4(__builder5, 83, 84, "Use Text Before", 85, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "UseTextBefore"); }), 86, useTextBefore, 87, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => useTextBefore = __value, useTextBefore)), 88, () => useTextBefore);
                            __builder5.AddMarkupContent(89, "\r\n                                            ");
                            // Typed text is stored in textBefore through the binding and, via
                            // onChange with "TextBefore", in parseOptions.TextBefore. The cut step
                            // in ParseFileName needs both the text and the UseTextBefore flag.
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(90);
                            __builder5.AddComponentParameter(91, "CssClass", "inline-box");
                            __builder5.AddComponentParameter(92, "Placeholder", "Before");
                            __builder5.AddComponentParameter(93, "onchange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "TextBefore"); }));
                            __builder5.AddComponentParameter(94, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(textBefore));
                            __builder5.AddComponentParameter(95, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => textBefore = __value, textBefore))));
                            __builder5.AddComponentParameter(96, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => textBefore));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(97, "\r\n                                        ");
                            __builder5.OpenElement(98, "div");
                            __builder5.AddAttribute(99, "class", "massimportform-checkbox-placeholder");
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfCheckBox_5(__builder5, 100, 101, "Use Text After", 102, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "UseTextAfter"); }), 102, useTextAfter, 103, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => useTextAfter = __value, useTextAfter)), 104, () => useTextAfter);
                            __builder5.AddMarkupContent(105, "\r\n                                            ");
                            // Mirrors the Before box: the binding feeds textAfter, and onchange
                            // feeds parseOptions.TextAfter through the "TextAfter" key.
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(106);
                            __builder5.AddComponentParameter(107, "CssClass", "inline-box");
                            __builder5.AddComponentParameter(108, "Placeholder", "After");
                            __builder5.AddComponentParameter(109, "onchange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "TextAfter"); }));
                            __builder5.AddComponentParameter(110, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(textAfter));
                            __builder5.AddComponentParameter(111, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => textAfter = __value, textAfter))));
                            __builder5.AddComponentParameter(112, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => textAfter));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(113, "\r\n                                    ");
                            __builder5.OpenElement(114, "div");
                            __builder5.AddAttribute(115, "class", "massimportform-column-box");
                            __builder5.OpenElement(116, "div");
                            __builder5.AddAttribute(117, "class", "massimportform-radio-placeholder small");
                            // The two occurrence radios share the Name "occurrence", so at most
                            // one is selected.
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfRadioButton_6(__builder5, 118, 119, "First Occurrence", 120, "occurrence", 121, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "FirstOccurrence"); }), 122, firstOccurrence, 123, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => firstOccurrence = __value, firstOccurrence)), 124, () => firstOccurrence);
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(125, "\r\n                                        ");
                            __builder5.OpenElement(126, "div");
                            __builder5.AddAttribute(127, "class", "massimportform-radio-placeholder small");
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfRadioButton_7(__builder5, 128, 129, "Last Occurrence", 130, "occurrence", 131, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "LastOccurrence"); }), 132, lastOccurrence, 133, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => lastOccurrence = __value, lastOccurrence)), 134, () => lastOccurrence);
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(135, "\r\n\r\n\r\n                            \r\n                            ");
                            __builder5.AddMarkupContent(136, "<div class=\"massimportform-label\">Search Options</div>\r\n                            ");
                            __builder5.OpenElement(137, "div");
                            __builder5.AddAttribute(138, "class", "massimportform-section");
                            __builder5.OpenElement(139, "div");
                            __builder5.AddAttribute(140, "class", "massimportform-checkbox-placeholder");
                            // Bound to processSubFolders, and its event goes to onChange with the
                            // key "ProcessSubFolders".
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfCheckBox_8(__builder5, 141, 142, "Process Sub Folders", 143, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "ProcessSubFolders"); }), 144, processSubFolders, 145, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => processSubFolders = __value, processSubFolders)), 146, () => processSubFolders);
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(147, "\r\n\r\n                            \r\n                            ");
                            __builder5.AddMarkupContent(148, "<div class=\"massimportform-label\">Formatting</div>\r\n                            ");
                            __builder5.OpenElement(149, "div");
                            __builder5.AddAttribute(150, "class", "massimportform-section");
                            __builder5.OpenElement(151, "div");
                            __builder5.AddAttribute(152, "class", "massimportform-checkbox-placeholder");
                            // Bound to trimWhiteSpace, and its event goes to onChange with the key
                            // "TrimWhiteSpace".
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfCheckBox_9(__builder5, 153, 154, "Trim white space", 155, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "TrimWhiteSpace"); }), 156, trimWhiteSpace, 157, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => trimWhiteSpace = __value, trimWhiteSpace)), 158, () => trimWhiteSpace);
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(159, "\r\n                                ");
                            __builder5.OpenElement(160, "div");
                            __builder5.AddAttribute(161, "class", "massimportform-checkbox-placeholder split");
                            // Bound to makeNumeric, and its event goes to onChange as
                            // "MakeNumeric", which sets parseOptions.MakeNumeric for the digit
                            // step.
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfCheckBox_10(__builder5, 162, 163, "Make numeric (Remove leading zero)", 164, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "MakeNumeric"); }), 165, makeNumeric, 166, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => makeNumeric = __value, makeNumeric)), 167, () => makeNumeric);
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(168, "\r\n\r\n                            \r\n                            ");
                            __builder5.AddMarkupContent(169, "<div class=\"massimportform-label\">Padding</div>\r\n                            ");
                            __builder5.OpenElement(170, "div");
                            __builder5.AddAttribute(171, "class", "massimportform-section");
                            __builder5.OpenElement(172, "div");
                            __builder5.AddAttribute(173, "class", "massimportform-checkbox-placeholder");
                            // Beginning and End share the group "paddingPosition". Beginning
                            // starts selected, and choosing one clears the other's flag in
                            // parseOptions.
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfRadioButton_11(__builder5, 174, 175, "Beginning", 176, "paddingPosition", 177, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "PaddingBeginning"); }), 178, paddingBeginning, 179, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => paddingBeginning = __value, paddingBeginning)), 180, () => paddingBeginning);
                            __builder5.AddMarkupContent(181, "\r\n                                    ");
                            global::__Blazor.FenviLix.Components.CsvTool.TypeInference.CreateSfRadioButton_12(__builder5, 182, 183, "End", 184, "paddingPosition", 185, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "PaddingEnd"); }), 186, paddingEnd, 187, global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => paddingEnd = __value, paddingEnd)), 188, () => paddingEnd);
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(189, "\r\n                                ");
                            __builder5.OpenElement(190, "div");
                            __builder5.AddAttribute(191, "class", "massimportform-checkbox-placeholder");
                            // Add padding switches the padding step on. Length and Character are
                            // bound to paddingLength and paddingChar, and onChange passes them on
                            // to parseOptions under "paddingLength" and "paddingChar".
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<bool>>(192);
                            __builder5.AddComponentParameter(193, "Label", "Add padding");
                            __builder5.AddComponentParameter(194, "onchange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "AddPadding"); }));
                            __builder5.AddComponentParameter(195, "Checked", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(addPadding));
                            __builder5.AddComponentParameter(196, "CheckedChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => addPadding = __value, addPadding))));
                            __builder5.AddComponentParameter(197, "CheckedExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<bool>>>(() => addPadding));
                            __builder5.CloseComponent();
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(198);
                            __builder5.AddComponentParameter(199, "CssClass", "inline-box");
                            __builder5.AddComponentParameter(200, "Placeholder", "Length");
                            __builder5.AddComponentParameter(201, "onchange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "paddingLength"); }));
                            __builder5.AddComponentParameter(202, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(paddingLength));
                            __builder5.AddComponentParameter(203, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => paddingLength = __value, paddingLength))));
                            __builder5.AddComponentParameter(204, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => paddingLength));
                            __builder5.CloseComponent();
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Inputs.SfTextBox>(205);
                            __builder5.AddComponentParameter(206, "CssClass", "inline-box");
                            __builder5.AddComponentParameter(207, "Placeholder", "Character");
                            __builder5.AddComponentParameter(208, "onchange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (args) => { onChange(args, "paddingChar"); }));
                            __builder5.AddComponentParameter(209, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(paddingChar));
                            __builder5.AddComponentParameter(210, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<string>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => paddingChar = __value, paddingChar))));
                            __builder5.AddComponentParameter(211, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<string>>>(() => paddingChar));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                            __builder5.AddMarkupContent(212, "\r\n\r\n                            \r\n                            ");
                            __builder5.OpenElement(213, "div");
                            __builder5.AddAttribute(214, "class", "massimportform-actions");
                            // The Create CSV button runs OnCreateCsv on click. OnClick is a typed
                            // EventCallback<MouseEventArgs>, and the parameterless handler is
                            // adapted to it.
                            __builder5.OpenComponent<global::Syncfusion.Blazor.Buttons.SfButton>(215);
                            __builder5.AddComponentParameter(216, "CssClass", "e-primarymassive");
                            __builder5.AddComponentParameter(217, "Content", "Create CSV");
                            __builder5.AddComponentParameter(218, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Func<global::System.Threading.Tasks.Task>(OnCreateCsv))));
                            __builder5.CloseComponent();
                            __builder5.CloseElement();
                            __builder5.CloseElement();

                                                __builder5.CloseElement();

                                            __builder5.CloseElement();
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
    }
}
namespace __Blazor.FenviLix.Components.CsvTool
{
    #pragma warning disable 1591
    /// <summary>
    /// A file-scoped static class, visible only inside this source file. Each helper opens a
    /// generic Syncfusion component whose type argument is inferred from the bound value passed in
    /// (bool at every call here). It then adds each parameter under its own sequence number and
    /// closes the component.
    /// </summary>
    file static class TypeInference
    {
        /// <summary>
        /// Used for the "Look up value is in the folder name" radio. seq tags the component and
        /// each __seqN tags the parameter that follows it; Value, ValueChanged and ValueExpression
        /// carry the two-way binding.
        /// </summary>
        public static void CreateSfRadioButton_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        // SfRadioButton<TValue> takes TValue from __arg3, so a bool field gives
        // SfRadioButton<bool>.
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Name", __arg1);
        __builder.AddComponentParameter(__seq2, "onchange", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        // Every OpenComponent needs a matching CloseComponent, or the frames after it would nest
        // under this radio.
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the "Look up value is in the file name" radio. It has the same shape as
        /// CreateSfRadioButton_0, with the label, group name, change callback and binding to
        /// lookupInFile passed in.
        /// </summary>
        public static void CreateSfRadioButton_1<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Name", __arg1);
        __builder.AddComponentParameter(__seq2, "onchange", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Ignore File Extensions box. The Checked, CheckedChanged and
        /// CheckedExpression parameters bind it two-way, and the type is inferred as
        /// SfCheckBox&lt;bool&gt; from the checked value.
        /// </summary>
        public static void CreateSfCheckBox_2<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg1, int __seq2, TChecked __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "onchange", __arg1);
        __builder.AddComponentParameter(__seq2, "Checked", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "CheckedExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Use RegEx box. It has the same shape as CreateSfCheckBox_2, binding to
        /// useRegex.
        /// </summary>
        public static void CreateSfCheckBox_3<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg1, int __seq2, TChecked __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "onchange", __arg1);
        __builder.AddComponentParameter(__seq2, "Checked", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "CheckedExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Use Text Before box, binding to useTextBefore with an onchange callback.
        /// </summary>
        public static void CreateSfCheckBox_4<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg1, int __seq2, TChecked __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "onchange", __arg1);
        __builder.AddComponentParameter(__seq2, "Checked", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "CheckedExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Use Text After box, binding to useTextAfter with an onchange callback.
        /// </summary>
        public static void CreateSfCheckBox_5<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg1, int __seq2, TChecked __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "onchange", __arg1);
        __builder.AddComponentParameter(__seq2, "Checked", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "CheckedExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the First Occurrence radio in the "occurrence" group, binding to
        /// firstOccurrence.
        /// </summary>
        public static void CreateSfRadioButton_6<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Name", __arg1);
        __builder.AddComponentParameter(__seq2, "onchange", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Last Occurrence radio in the "occurrence" group, binding to lastOccurrence.
        /// </summary>
        public static void CreateSfRadioButton_7<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Name", __arg1);
        __builder.AddComponentParameter(__seq2, "onchange", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Process Sub Folders box, binding to processSubFolders.
        /// </summary>
        public static void CreateSfCheckBox_8<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg1, int __seq2, TChecked __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "onchange", __arg1);
        __builder.AddComponentParameter(__seq2, "Checked", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "CheckedExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Trim white space box, binding to trimWhiteSpace.
        /// </summary>
        public static void CreateSfCheckBox_9<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg1, int __seq2, TChecked __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "onchange", __arg1);
        __builder.AddComponentParameter(__seq2, "Checked", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "CheckedExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Make numeric box, binding to makeNumeric.
        /// </summary>
        public static void CreateSfCheckBox_10<TChecked>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg1, int __seq2, TChecked __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TChecked> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<TChecked>> __arg4)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfCheckBox<TChecked>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "onchange", __arg1);
        __builder.AddComponentParameter(__seq2, "Checked", __arg2);
        __builder.AddComponentParameter(__seq3, "CheckedChanged", __arg3);
        __builder.AddComponentParameter(__seq4, "CheckedExpression", __arg4);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the Beginning radio of the padding position group, binding to paddingBeginning.
        /// </summary>
        public static void CreateSfRadioButton_11<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Name", __arg1);
        __builder.AddComponentParameter(__seq2, "onchange", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Used for the End radio of the padding position group, binding to paddingEnd. Each
        /// component it opens is closed again before the helper returns.
        /// </summary>
        public static void CreateSfRadioButton_12<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.ChangeEventArgs> __arg2, int __seq3, TValue __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg4, int __seq5, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg5)
        {
        __builder.OpenComponent<global::Syncfusion.Blazor.Buttons.SfRadioButton<TValue>>(seq);
        __builder.AddComponentParameter(__seq0, "Label", __arg0);
        __builder.AddComponentParameter(__seq1, "Name", __arg1);
        __builder.AddComponentParameter(__seq2, "onchange", __arg2);
        __builder.AddComponentParameter(__seq3, "Value", __arg3);
        __builder.AddComponentParameter(__seq4, "ValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "ValueExpression", __arg5);
        __builder.CloseComponent();
        }
    }
    #pragma warning restore 1591
}
