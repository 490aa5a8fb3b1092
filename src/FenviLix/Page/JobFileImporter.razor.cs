/*
 * Renders, in code rather than markup, a page where the user picks an area, loads a CSV of id and
 * file-path rows, and then uploads each listed file to an endpoint chosen by that area.
 * HandleCsvUpload parses the CSV into csvItems and builds uploadProgress, a status list in the
 * same order. UploadFiles walks csvItems by index, reads each file from the local file system and
 * updates uploadProgress at the same index. selectedArea, set by the dropdown, decides both the
 * field name and the endpoint key sent with every file. After uploading, LoadLogFromFile rereads a
 * fixed log file into logEntries, which feed the Logs tab grid.
 */
using FenviLix.Components;
using FenviLix.Components.UI;
using FenviLix.Models;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace FenviLix.Page
{
    /// <summary>
    /// Reached at this route; OnReturnClicked sends the user back to the parent page listed first
    /// in the breadcrumbs.
    /// </summary>
    [Route("/JobFileImporter")]
    public class JobFileImporter : ComponentBase
    {
        /// <summary>
        /// Does the per-file upload call in UploadFiles; each call is awaited before the next file
        /// starts.
        /// </summary>
        [Inject]
        private DynamicFileImporter dynamicFileImporter { get; set; }

        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private HttpClient http { get; set; }
        /// <summary>
        /// Set by the reference capture in RenderImportTab, so it stays null until the import tab
        /// has rendered; UploadFiles calls Refresh on it after the loop.
        /// </summary>
        private SfGrid<UploadStatus> GridRef;

        /// <summary>
        /// Passed to SectionHeader by BuildRenderTree.
        /// </summary>
        List<BreadcrumbItem> ListBreadcrumbItem = new List<BreadcrumbItem>
        {
            new BreadcrumbItem { Text = "Mass Import", Url = "/FileUpload" },
            new BreadcrumbItem { Text = "Import", Url = "/JobFileImporter" }
        };


        /// <summary>
        /// Replaced, not appended to, by each CSV load; entry i describes the same file as
        /// uploadProgress[i].
        /// </summary>
        private List<CsvUploadItem> csvItems = new();
        /// <summary>
        /// Cleared and refilled by LoadLogFromFile on page start and after each upload run.
        /// </summary>
        private List<LogEntry> logEntries = new();
        EndpointSet endpoints = new();
        /// <summary>
        /// These display strings are the keys matched in GetAreaFieldName and NormalizeAreaKey; a
        /// name not matched there falls to the default branch in both.
        /// </summary>
        private List<string> areas = new() { "Request", "Contracts", "Solicitations", "Purchase Orders", "Vendor/Customers" };
        private List<string> matchFields = new() { "Contract_ID", "RequestID", "SolicitationID", "POID", "VendorID" };
        private List<LookupMetadata> lookups = new();
        private List<FileContent> files = new();

        /// <summary>
        /// Row source for the status grid; UploadFiles indexes it with the csvItems index, so the
        /// two lists must keep equal length and order.
        /// </summary>
        private List<UploadStatus> uploadProgress = new();
        /// <summary>
        /// Null until the user picks an area; in that state the field name is "GenericID" and the
        /// endpoint is an empty string.
        /// </summary>
        private string selectedArea;
        private string selectedMatchField;
        private string selectedLookupId;

        public class LookupMetadata
        {
            public string Id { get; set; }
            public string DisplayName { get; set; }
        }

        public class FileContent
        {
            public string FileName { get; set; }
            public string Content { get; set; }
            public string Path { get; set; }
        }

        /// <summary>
        /// Grid row for one listed file; Status is "Pending", "Success" or "Failed" in this code,
        /// and RenderStatusIcon chooses its icon from that text.
        /// </summary>
        public class UploadStatus
        {
            public string FileName { get; set; }
            public string Status { get; set; }
            public string Message { get; set; }
            public int Progress { get; set; }
        }

        /// <summary>
        /// Sequence numbers passed to the builder must stay fixed per call site so Blazor can diff
        /// renders; the tab content is passed as a RenderFragment rather than built inline.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SectionHeader>(0);
            builder.AddComponentParameter(1, "Title", "File Upload");
            builder.AddComponentParameter(2, "Breadcrumbs", ListBreadcrumbItem);
            builder.CloseComponent();

            builder.OpenComponent<AppContainer>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderTabs);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds two tabs: the importer and the log grid, each rendered by its own method.
        /// </summary>
        private void RenderTabs(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfTab>(0);
            builder.AddComponentParameter(1, "ShowCloseButton", false);
            builder.AddComponentParameter(2, "CssClass", "e-fill");
            builder.AddComponentParameter(3, "HeightAdjustMode", "None");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(tabItems =>
            {
                tabItems.OpenComponent<TabItems>(0);
                tabItems.AddAttribute(1, "ChildContent", (RenderFragment)(tab =>
                {
                    tab.OpenComponent<TabItem>(0);
                    tab.AddAttribute(1, "HeaderTemplate", (RenderFragment)(header => header.AddContent(0, "Mass File Importer")));
                    tab.AddAttribute(2, "ContentTemplate", (RenderFragment)RenderImportTab);
                    tab.CloseComponent();

                    tab.OpenComponent<TabItem>(3);
                    tab.AddAttribute(4, "HeaderTemplate", (RenderFragment)(header => header.AddContent(0, "Logs")));
                    tab.AddAttribute(5, "ContentTemplate", (RenderFragment)RenderLogsTab);
                    tab.CloseComponent();
                }));
                tabItems.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the header with a return button, the area dropdown, the file picker, the upload
        /// and clear buttons and the status grid, in that order.
        /// </summary>
        private void RenderImportTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "import-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "import-header");
            builder.AddMarkupContent(4, "<div class=\"icon-title\"><img src=\"icon/ImportFiles.png\" class=\"massimportform-icon\" alt=\"CSV Icon\">\r\n CSV From Directory\r\n</div>\r\n");
            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "class", "return-button");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnReturnClicked));
            builder.AddMarkupContent(8, "<img src=\"icon/Back.png\" class=\"massimportform-icon\" alt=\"Back Icon\">\r\n Return\r\n");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "import-sections");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "import-card");
            builder.AddMarkupContent(13, "<label>Select Area</label>\r\n");
            builder.OpenComponent<SfDropDownList<string, string>>(14);
            builder.AddComponentParameter(15, "DataSource", areas);
            builder.AddComponentParameter(16, "Placeholder", "Select Area");
            builder.AddComponentParameter(17, "Value", selectedArea);
            // Value, ValueChanged and ValueExpression together give two-way binding; the callback
            // writes selectedArea, and the event callback triggers a rerender, so the field-name
            // label below updates.
            builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => selectedArea = value));
            builder.AddComponentParameter(19, "ValueExpression", (Expression<Func<string>>)(() => selectedArea));
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<DropDownListEvents<string, string>>(0);
                events.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(21, "<p class=\"primary-key\">Primary Key: Generic ID</p>\r\n");
            builder.OpenElement(22, "label");
            // Shows the field name derived from the current area, for example "POID" after
            // choosing "Purchase Orders".
            builder.AddContent(23, GetAreaFieldName());
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "import-card");
            builder.AddMarkupContent(26, "<label>Select Files</label>\r\n");
            // Only the first selected file is read, since HandleCsvUpload uses e.File.
            builder.OpenComponent<InputFile>(27);
            builder.AddComponentParameter(28, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleCsvUpload));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "massimportform-button-row");
            builder.OpenElement(31, "button");
            builder.AddAttribute(32, "class", "btn-upload");
            builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadFiles));
            builder.AddMarkupContent(34, "\r\n Upload all\r\n");
            builder.CloseElement();
            builder.OpenElement(35, "button");
            builder.AddAttribute(36, "class", "btn-clear");
            builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearAll));
            builder.AddMarkupContent(38, "\r\n Clear all\r\n");
            builder.CloseElement();
            builder.CloseElement();

            // Receives whichever list uploadProgress holds at render time, so a new CSV load shows
            // its rows on the next render.
            builder.OpenComponent<SfGrid<UploadStatus>>(39);
            builder.AddComponentParameter(40, "DataSource", uploadProgress);
            builder.AddAttribute(41, "ChildContent", (RenderFragment)(gridContent =>
            {
                gridContent.OpenComponent<GridColumns>(0);
                gridContent.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(0);
                    columns.AddComponentParameter(1, "Field", "FileName");
                    columns.AddComponentParameter(2, "HeaderText", "File Name");
                    columns.AddComponentParameter(3, "Width", "200");
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(4);
                    columns.AddComponentParameter(5, "Field", "Status");
                    columns.AddComponentParameter(6, "HeaderText", "Status");
                    columns.AddComponentParameter(7, "Width", "120");
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(8);
                    columns.AddComponentParameter(9, "Field", "Message");
                    columns.AddComponentParameter(10, "HeaderText", "Message");
                    columns.AddComponentParameter(11, "Width", "300");
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(12);
                    columns.AddComponentParameter(13, "HeaderText", "Process");
                    // The grid hands each row as object; the cast yields null for anything that is
                    // not an UploadStatus, and RenderStatusIcon treats null as pending.
                    columns.AddAttribute(14, "Template", (RenderFragment<object>)(context => cell => RenderStatusIcon(cell, context as UploadStatus)));
                    columns.CloseComponent();
                }));
                gridContent.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(42, grid => GridRef = (SfGrid<UploadStatus>)grid);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Green tick for "Success", red cross for "Failed", clock for any other Status, including
        /// "Pending" and a null row.
        /// </summary>
        private static void RenderStatusIcon(RenderTreeBuilder builder, UploadStatus status)
        {
            if (status?.Status == "Success")
            {
                builder.AddMarkupContent(0, "<span style=\"font-size: 20px; color: green;\">✔</span>");
            }
            else if (status?.Status == "Failed")
            {
                builder.AddMarkupContent(1, "<span style=\"font-size: 20px; color: red;\">✘</span>");
            }
            else
            {
                builder.AddMarkupContent(2, "<span style=\"font-size: 20px; color: #555;\">🕒</span>");
            }
        }

        /// <summary>
        /// Paged grid over logEntries; Level keeps its square brackets as parsed, such as
        /// "[ERROR]".
        /// </summary>
        private void RenderLogsTab(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<LogEntry>>(0);
            builder.AddComponentParameter(1, "DataSource", logEntries);
            builder.AddComponentParameter(2, "AllowPaging", true);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(gridContent =>
            {
                gridContent.OpenComponent<GridColumns>(0);
                gridContent.AddAttribute(1, "ChildContent", (RenderFragment)(columns =>
                {
                    columns.OpenComponent<GridColumn>(0);
                    columns.AddComponentParameter(1, "Field", "Timestamp");
                    columns.AddComponentParameter(2, "HeaderText", "Time");
                    columns.AddComponentParameter(3, "Width", "200");
                    // "g" shows the timestamp as short date plus short time.
                    columns.AddComponentParameter(4, "Format", "g");
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(5);
                    columns.AddComponentParameter(6, "Field", "Message");
                    columns.AddComponentParameter(7, "HeaderText", "Message");
                    columns.AddComponentParameter(8, "Width", "100");
                    columns.AddComponentParameter(9, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Justify);
                    columns.CloseComponent();

                    columns.OpenComponent<GridColumn>(10);
                    columns.AddComponentParameter(11, "Field", "Level");
                    columns.AddComponentParameter(12, "HeaderText", "Level");
                    columns.AddComponentParameter(13, "Width", "400");
                    columns.CloseComponent();
                }));
                gridContent.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Fills logEntries before the first render so earlier runs show in the Logs tab.
        /// </summary>
        protected override void OnInitialized()
        {
            LoadLogFromFile();
            StateHasChanged();
            
        }

        [Inject] NavigationManager Navigation { get; set; }
		[Inject] private AppState AppState { get; set; }
		[Inject] private ModuleContext ModuleContext { get; set; }

		/// <summary>
		/// Uploads listed files one at a time; a failure on one row is recorded on that row and
		/// does not stop the rest.
		/// </summary>
		private async Task UploadFiles()
        {
            for (int i = 0; i < csvItems.Count; i++)
            {
                var item = csvItems[i];
                try
                {
                    // A missing path marks the row failed and logs it, then moves on without
                    // calling the importer.
                    if (!File.Exists(item.FilePath))
                    {
                        var errorMsg = $"File not found: {item.FilePath}";
                        uploadProgress[i].Progress = 0;
                        uploadProgress[i].Status = "Failed";
                        uploadProgress[i].Message = errorMsg;
                        LoggerService.Log($"[ERROR] {errorMsg}");
                        continue;
                    }

                    // The using declaration disposes the stream at the end of each loop pass,
                    // after the awaited upload finishes.
                    using var stream = File.OpenRead(item.FilePath);
                    // Sends only the file name, not the full path, together with the row id, the
                    // employee id from AppState and the area field name; the endpoint can be an
                    // empty string if no area mapping matches.
                    await dynamicFileImporter.UploadFileAsync(
                        Path.GetFileName(item.FilePath),
                        stream,
                        GetUploadFileEndpoint(),
                        item.Id, AppState.EmpID, GetAreaFieldName()
                    );

                    uploadProgress[i].Progress = 100;
                    uploadProgress[i].Status = "Success";
                    uploadProgress[i].Message = "Uploaded successfully";
                    LoggerService.Log($"[SUCCESS] Uploaded: {item.FilePath}");
                }
                catch (Exception ex)
                {
                    // Progress is left at its prior value here, so a row that throws keeps 0.
                    uploadProgress[i].Status = "Failed";
                    uploadProgress[i].Message = ex.Message;
                    LoggerService.Log($"[EXCEPTION] {item.FilePath} - {ex.Message}");
                }
            }

            // Rereads the log file so the Logs tab reflects this run.
            LoadLogFromFile();
            // The toast text is the same whatever the per-row outcomes were.
            await JS.InvokeVoidAsync("showCustomToast", "The Import was successfully created.");
            await GridRef.Refresh();
            // Final update to trigger rerender
            StateHasChanged();
        }

        /// <summary>
        /// Rebuilds logEntries from a fixed path; a missing file leaves the list empty rather than
        /// failing.
        /// </summary>
        private void LoadLogFromFile()
        {
            var logPath = @"C:\Logs\fileImporterLogs\import-log.txt";
            logEntries.Clear();

            if (!File.Exists(logPath))
                return;

            var lines = File.ReadAllLines(logPath);
            foreach (var line in lines.Where(l => !string.IsNullOrWhiteSpace(l)))
            {
                // Match timestamp | [level] message
                var match = Regex.Match(line, @"(\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}) \| (\[.*?\]) (.+)");
                // Lines not shaped as a four-digit-year date and time, then " | ", then a
                // bracketed level, then a message are skipped silently.
                if (match.Success)
                {
                    var timestampStr = match.Groups[1].Value;
                    var level = match.Groups[2].Value;
                    var message = match.Groups[3].Value;

                    // A timestamp that matches the pattern but does not parse as a DateTime also
                    // drops the line.
                    if (DateTime.TryParse(timestampStr, out var timestamp))
                    {
                        logEntries.Add(new LogEntry
                        {
                            Timestamp = timestamp,
                            Level = level,
                            Message = message
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Parses the chosen CSV as one row per line with the id in the first column and the file
        /// path in the second, then resets the status grid to one pending row per parsed item.
        /// </summary>
        private async Task HandleCsvUpload(InputFileChangeEventArgs e)
        {
            var file = e.File;
            // A file over 512,000 bytes makes OpenReadStream throw, so larger CSVs are not read.
            using var stream = file.OpenReadStream(512_000);
            using var reader = new StreamReader(stream);
            var content = await reader.ReadToEndAsync();

            // Splitting on '\n' leaves any '\r' on each line; the Trim below removes it from the
            // second column.
            var lines = content.Split('\n');
            var items = new List<CsvUploadItem>();
            // The first line is taken as a header and skipped.
            foreach (var line in lines.Skip(1))
            {
                // Plain comma split: a row such as 42,"docs/a.pdf" gives Id 42 and FilePath
                // docs/a.pdf, extra columns are ignored, and a comma inside quotes would split the
                // value.
                var parts = line.Split(',');
                // Lines with fewer than two parts, such as a trailing empty line, are dropped.
                if (parts.Length >= 2)
                {
                    items.Add(new CsvUploadItem
                    {
                        Id = parts[0].Trim().Trim('"'),
                        FilePath = parts[1].Trim().Trim('"')
                    });
                }
            }

            csvItems = items;
            // Built in the same order as csvItems so UploadFiles can update row i for item i;
            // FileName keeps only the last path segment.
            uploadProgress = csvItems.Select(x => new UploadStatus
            {
                FileName = Path.GetFileName(x.FilePath),
                Status = "Pending",
                Message = "Waiting to upload",
                Progress = 0
            }).ToList();
        }
        /// <summary>
        /// Maps the display area to the field name sent with each upload and shown under the
        /// dropdown; null or unknown areas get "GenericID".
        /// </summary>
        private string GetAreaFieldName()
        {
            return selectedArea switch
            {
                "Request" => "RequestID",
                "Contracts" => "ContractID",
                "Solicitations" => "SolicitationID",
                "Purchase Orders" => "POID",
                "Vendor/Customers" => "VendorID",
                _ => "GenericID" // fallback
            };
        }
        /// <summary>
        /// Empties the import lists but leaves logEntries, so the Logs tab keeps its history.
        /// </summary>
        private void ClearAll()
        {
            csvItems.Clear();
            uploadProgress.Clear();
            StateHasChanged();
        }
        /// <summary>
        /// Looks the normalized area up in EndpointRegistry.Modules and returns that module's
        /// UploadFile endpoint, or an empty string when there is no match.
        /// </summary>
        private string GetUploadFileEndpoint()
        {
            var normalizedArea = NormalizeAreaKey(selectedArea);
            if (!EndpointRegistry.Modules.TryGetValue(normalizedArea, out var endpointSet))
                return string.Empty;

            return endpointSet.UploadFile;
        }

        /// <summary>
        /// Turns a display area into a registry key; "Vendor/Customers" maps to "employees", and
        /// null or unknown areas give an empty key.
        /// </summary>
        private string NormalizeAreaKey(string area)
        {
            return area switch
            {
                "Request" => "requests",
                "Contracts" => "contracts",
                "Solicitations" => "solicitations",
                "Purchase Orders" => "purchaseorders",
                "Vendor/Customers" => "employees",
                _ => ""
            };
        }
        /// <summary>
        /// Navigates to the page given as the first breadcrumb's link.
        /// </summary>
        private void OnReturnClicked()
        {
            Navigation.NavigateTo("/FileUpload");
        }
    }
}
