/*
 * Exercises the CSV tool, the file picker and the two CSV importers by rendering them with bUnit
 * against the shared CssApiServer fixture. The constructor snapshots and deletes FileList.csv and
 * the import log. Dispose deletes whatever the tests wrote there and in the server's record
 * folders, then restores the snapshots, so each test starts without those files and leaves them as
 * it found them. A typical flow makes input files in the per-test temp folder, runs the tool
 * through RunTool to get FileList.csv, feeds CSV text to an importer through LoadCsv, and reads
 * the visible grid with Rows. Each server-side file a test checks goes through Stored so Dispose
 * can remove it.
 */
using AngleSharp.Dom;
using CssApi;
using FenviLix.Components;
using FenviLix.Page;
using FenviLix.Platforms.Windows;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace FenviLix.Tests;

// The CSV tool (/CSVForm2) and the file importers (/JobFileImporter, /CSVForm). The only class that sets FENVILIX_PICK_FILES.
public class CsvTests : IClassFixture<CssApiServer>, IDisposable
{
    /// <summary>
    /// Lives in the user's Documents folder, outside the temp folder, which is why its earlier
    /// contents are kept in saved and restored.
    /// </summary>
    static readonly string FileList = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FileList.csv");
    /// <summary>
    /// Fixed log path; the missing-file test reads its first line, which belongs to the current
    /// test only because the constructor deleted the old log.
    /// </summary>
    const string Log = @"C:\Logs\fileImporterLogs\import-log.txt";

    readonly CssApiServer server;
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own temp folder, removed
    /// recursively in Dispose.
    /// </summary>
    readonly string temp = Directory.CreateTempSubdirectory("csv").FullName;
    /// <summary>
    /// Holds the bytes of whichever of the two files existed before the test, keyed by path; a file
    /// absent at the start has no entry, so Dispose only deletes it.
    /// </summary>
    readonly Dictionary<string, byte[]> saved = new[] { FileList, Log }.Where(File.Exists).ToDictionary(f => f, File.ReadAllBytes);
    readonly List<string> uploaded = new();

    public CsvTests(CssApiServer server)
    {
        this.server = server;
        // Runs after saved has been filled, so the old contents are kept; the first tool test's
        // File.Exists check relies on this deletion.
        foreach (var f in saved.Keys) File.Delete(f);
    }

    // The files the pages write outside the temp folder are put back as they were.
    public void Dispose()
    {
        // Cleared so a later test does not see this test's picked files.
        Environment.SetEnvironmentVariable("FENVILIX_PICK_FILES", null);
        // Deleting before restoring keeps a file that was absent at the start absent, and removes
        // uploaded paths even when a test asserted they were never written.
        foreach (var f in new[] { FileList, Log }.Concat(uploaded).Where(File.Exists)) File.Delete(f);
        foreach (var (f, bytes) in saved) File.WriteAllBytes(f, bytes);
        Directory.Delete(temp, true);
    }

    /// <summary>
    /// The content names the file, so upload tests can tell which input ended up in which record
    /// folder, e.g. "content of a.pdf".
    /// </summary>
    string MakeFile(string name)
    {
        var path = Path.Combine(temp, name);
        File.WriteAllText(path, "content of " + name);
        return path;
    }

    /// <summary>
    /// Builds the path the server's Store gives the file for that module and record, and registers
    /// it for deletion in Dispose whether or not the file exists.
    /// </summary>
    string Stored(string module, string record, string file)
    {
        var path = Path.Combine(server.Services.GetRequiredService<Store>().Folder(module, record), Path.GetFileName(file));
        uploaded.Add(path);
        return path;
    }

    // The services the pages inject, registered as MauiProgram does.
    static BunitContext Context(AppState state = null, AppService api = null)
    {
        // Loose mode lets JS calls such as showCustomToast return defaults instead of throwing,
        // while still recording them for VerifyInvoke.
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        state ??= new AppState();
        ctx.Services.AddSingleton(state);
        // When no AppService is passed, the new one shares the AppState registered above, so
        // without a signed-in state the pages run with no token.
        ctx.Services.AddSingleton(api ?? new AppService(new HttpClient(), state));
        ctx.Services.AddSingleton<HttpClient>();
        ctx.Services.AddSingleton<IFilePickerService, FilePickerService>();
        ctx.Services.AddSingleton<FilePickerLauncherService>();
        ctx.Services.AddSingleton<ModuleContext>();
        ctx.Services.AddTransient<DynamicFileImporter>();
        return ctx;
    }

    /// <summary>
    /// Takes the first label whose text contains the given text, so a text that also occurs in an
    /// earlier label would select the wrong input.
    /// </summary>
    static IElement Input<T>(IRenderedComponent<T> cut, string label) where T : IComponent =>
        cut.FindAll("label").First(l => l.TextContent.Contains(label)).QuerySelector("input");

    /// <summary>
    /// Runs the click on the renderer's dispatcher and awaits the async handler, so the render it
    /// causes is done when the task completes.
    /// </summary>
    static Task Click<T>(IRenderedComponent<T> cut, string selector) where T : IComponent =>
        cut.InvokeAsync(() => cut.Find(selector).ClickAsync(new MouseEventArgs()));

    // Picks the files in the CSV tool, sets the options and presses Create CSV; returns FileList.csv's lines.
    async Task<string[]> RunTool(IRenderedComponent<CsvTool> tool, params string[] files)
    {
        // Must be set before the pick button is pressed; the tool's pick then returns these paths,
        // and only after that does Create CSV write the file.
        Environment.SetEnvironmentVariable("FENVILIX_PICK_FILES", string.Join(':', files));
        CssApiServer.StartApp();
        await Click(tool, "button.btn-primaryMassImport");
        await Click(tool, "button.e-primarymassive");
        // The first line is the quoted header, then one line per picked file in pick order.
        return File.ReadAllLines(FileList);
    }

    static void LoadCsv<T>(IRenderedComponent<T> page, string area, string csv) where T : class, IComponent
    {
        // The area is chosen before the upload; it decides the ID column label, e.g. ContractID
        // for Contracts.
        page.Find("select.e-dropdownlist").Change(area);
        page.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(csv, "FileList.csv"));
    }

    /// <summary>
    /// Reads only rows in the visible tab and joins their first three cells, e.g.
    /// "a.pdf|Success|Uploaded successfully".
    /// </summary>
    static string[] Rows<T>(IRenderedComponent<T> page) where T : IComponent =>
        page.FindAll(".e-item:not([hidden]) tr.e-row").Select(r => string.Join("|", r.QuerySelectorAll("td").Take(3).Select(c => c.TextContent.Trim()))).ToArray();

    [Fact]
    public async Task Csv_tool_writes_a_lookup_and_path_line_per_picked_file_and_shows_the_toast()
    {
        using var ctx = Context();
        var tool = ctx.Render<CsvTool>();
        // Create CSV with nothing picked writes no file.
        await Click(tool, "button.e-primarymassive");
        Assert.False(File.Exists(FileList));

        // Trace: text after "-" turns "R2-1001_v3.pdf" into "1001_v3.pdf", text before "_" leaves
        // "1001", and Make numeric keeps the digits.
        Input(tool, "Make numeric").Change(true);
        Input(tool, "Use Text Before").Change(true);
        tool.Find("input[placeholder=Before]").Change("_");
        Input(tool, "Use Text After").Change(true);
        tool.Find("input[placeholder=After]").Change("-");
        var files = new[] { MakeFile("R2-1001_v3.pdf"), MakeFile("R7-1002_final.pdf") };
        Assert.Equal(new[] { "\"Id\",\"FilePath\"", $"\"1001\",\"{files[0]}\"", $"\"1002\",\"{files[1]}\"" }, await RunTool(tool, files));
        // The first call's first argument is the toast text.
        Assert.Equal("The CSV was successfully created.", ctx.JSInterop.VerifyInvoke("showCustomToast").Arguments[0]);
    }

    [Fact]
    public async Task Csv_tool_lookup_radios_extensions_text_after_and_trim_reach_the_file_name_rules()
    {
        using var ctx = Context();
        var tool = ctx.Render<CsvTool>();
        var file = MakeFile("Inv 0042 - Final.pdf");
        // With no options the lookup is the whole file name with its extension, read from the
        // first cell of the second line.
        Assert.Equal("\"Inv 0042 - Final.pdf\"", (await RunTool(tool, file))[1].Split(',')[0]);
        Input(tool, "folder name").Change("on");
        // The folder name radio takes the name of the temp folder holding the file.
        Assert.Equal($"\"{Path.GetFileName(temp)}\"", (await RunTool(tool, file))[1].Split(',')[0]);
        Input(tool, "file name").Change("on");
        Input(tool, "Ignore File Extensions").Change(true);
        // Back on file name with the extension dropped, the lookup is "Inv 0042 - Final".
        Assert.Equal("\"Inv 0042 - Final\"", (await RunTool(tool, file))[1].Split(',')[0]);
        Input(tool, "Use Text After").Change(true);
        tool.Find("input[placeholder=After]").Change("Inv");
        // Text after "Inv" keeps the leading space, which Trim white space removes in the next
        // step.
        Assert.Equal("\" 0042 - Final\"", (await RunTool(tool, file))[1].Split(',')[0]);
        Input(tool, "Trim white space").Change(true);
        Assert.Equal("\"0042 - Final\"", (await RunTool(tool, file))[1].Split(',')[0]);
    }

    [Fact]
    public async Task Csv_tool_last_occurrence_make_numeric_and_padding_shape_the_lookup()
    {
        using var ctx = Context();
        var tool = ctx.Render<CsvTool>();
        var file = MakeFile("Inv_2024_00042.pdf");
        Input(tool, "Ignore File Extensions").Change(true);
        Input(tool, "Use Text After").Change(true);
        tool.Find("input[placeholder=After]").Change("_");
        // Last Occurrence cuts after the final "_" of "Inv_2024_00042", giving "00042" rather than
        // "2024_00042".
        Input(tool, "Last Occurrence").Change("on");
        Assert.Equal("\"00042\"", (await RunTool(tool, file))[1].Split(',')[0]);
        Input(tool, "Make numeric").Change(true);
        // Make numeric drops the leading zeros: "00042" becomes "42".
        Assert.Equal("\"42\"", (await RunTool(tool, file))[1].Split(',')[0]);
        Input(tool, "Add padding").Change(true);
        // Padding to length 6 with '0' adds four characters, at the start by default ("000042");
        // the End radio puts them after ("420000").
        tool.Find("input[placeholder=Length]").Change("6");
        tool.Find("input[placeholder=Character]").Change("0");
        Assert.Equal("\"000042\"", (await RunTool(tool, file))[1].Split(',')[0]);
        Input(tool, "End").Change("on");
        Assert.Equal("\"420000\"", (await RunTool(tool, file))[1].Split(',')[0]);
    }

    [Fact]
    public async Task File_picker_returns_a_picked_pdf_with_its_bytes()
    {
        var pdf = Path.Combine(temp, "scan.pdf");
        var bytes = "%PDF-1.4\n%"u8.ToArray().Concat(new byte[] { 0xE2, 0xE3, 0xCF, 0xD3, 0x0A, 0x00, 0xFF }).ToArray();
        File.WriteAllBytes(pdf, bytes);
        Environment.SetEnvironmentVariable("FENVILIX_PICK_FILES", pdf);
        CssApiServer.StartApp();
        using var ctx = Context();
        // Exactly one file comes back, with the full path as FileName and the exact bytes written
        // as Content.
        var picked = Assert.Single(await ctx.Services.GetRequiredService<IFilePickerService>().PickMultipleFilesAsync());
        Assert.Equal(pdf, picked.FileName);
        Assert.Equal(bytes, picked.Content);
    }

    [Fact]
    public async Task Job_importer_loads_the_tools_csv_with_every_file_and_uploads_each_to_its_record()
    {
        // Uploads need a signed-in state so the AppService sends a token.
        var (state, api) = await server.SignIn();
        using var ctx = Context(state, api);
        var tool = ctx.Render<CsvTool>();
        Input(tool, "Make numeric").Change(true);
        var files = new[] { MakeFile("Contract 1001.pdf"), MakeFile("Contract 1002.pdf") };
        await RunTool(tool, files);

        var importer = ctx.Render<JobFileImporter>();
        // The CSV the tool just wrote is loaded under the Contracts area.
        LoadCsv(importer, "Contracts", File.ReadAllText(FileList));
        Assert.Equal("ContractID", importer.Find(".import-card label:last-child").TextContent);
        // Rows appear only after the upload has been parsed, so the check is retried until they
        // show.
        importer.WaitForAssertion(() => Assert.Equal(new[] { "Contract 1001.pdf|Pending|Waiting to upload", "Contract 1002.pdf|Pending|Waiting to upload" }, Rows(importer)));

        await Click(importer, "button.btn-upload");
        Assert.Equal(new[] { "Contract 1001.pdf|Success|Uploaded successfully", "Contract 1002.pdf|Success|Uploaded successfully" }, Rows(importer));
        // Each file lands in the folder of the record named by its lookup, with its content
        // unchanged.
        Assert.Equal("content of Contract 1001.pdf", File.ReadAllText(Stored("Contracts", "1001", files[0])));
        Assert.Equal("content of Contract 1002.pdf", File.ReadAllText(Stored("Contracts", "1002", files[1])));
        // Exactly two toasts are expected, the tool's and the importer's; the second carries the
        // import message.
        Assert.Equal("The Import was successfully created.", ctx.JSInterop.VerifyInvoke("showCustomToast", 2)[1].Arguments[0]);

        // A fresh render's second tab lists the log; Skip(1) drops each row's first cell before
        // comparing.
        var logs = ctx.Render<JobFileImporter>();
        await Click(logs, ".e-tab-header button:nth-child(2)");
        Assert.Equal(new[] { $"Uploaded: {files[0]}|[SUCCESS]", $"Uploaded: {files[1]}|[SUCCESS]" },
            Rows(logs).Select(r => string.Join("|", r.Split('|').Skip(1))));
    }

    [Fact]
    public async Task Job_importer_marks_a_missing_file_failed_and_the_server_keeps_nothing_for_an_unknown_record()
    {
        var (state, api) = await server.SignIn();
        using var ctx = Context(state, api);
        var importer = ctx.Render<JobFileImporter>();
        var file = MakeFile("Contract 9999.pdf");
        var missing = Path.Combine(temp, "gone.pdf");
        // The first row names a file that does not exist; the second names record 9999, which the
        // server does not hold.
        LoadCsv(importer, "Contracts", $"\"Id\",\"FilePath\"\n\"1001\",\"{missing}\"\n\"9999\",\"{file}\"\n");
        importer.WaitForAssertion(() => Assert.Equal(2, Rows(importer).Length));

        await Click(importer, "button.btn-upload");
        var rows = Rows(importer);
        // The missing file's row fails with its full path, while the other row still goes to the
        // server.
        Assert.Equal($"gone.pdf|Failed|File not found: {missing}", rows[0]);
        Assert.False(File.Exists(Stored("Contracts", "9999", file)));
        var log = File.ReadAllLines(Log);
        // The log's first entry starts with a timestamp followed by "| [ERROR]".
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d \| \[ERROR\] File not found: ", log[0]);
    }

    [Fact]
    public async Task Csv_form_takes_the_area_loads_the_csv_into_pending_rows_and_lists_the_log()
    {
        // Written before rendering so the form's log tab has an entry to list; neither loading nor
        // the log needs a sign-in.
        LoggerService.Log("[ERROR] File not found: /x/old.pdf");
        using var ctx = Context();
        var form = ctx.Render<CSVForm>();
        LoadCsv(form, "Purchase Orders", "\"Id\",\"FilePath\"\n\"7\",\"/x/PO 7.pdf\"\n");
        // Purchase Orders takes POID as its ID label.
        Assert.Equal("POID", form.Find(".import-card label:last-child").TextContent.Trim());
        form.WaitForAssertion(() => Assert.Equal(new[] { "PO 7.pdf|Pending|Waiting to upload" }, Rows(form)));

        await Click(form, ".e-tab-header button:nth-child(2)");
        // EndsWith skips the first cell; the message and the level fill the last two.
        Assert.EndsWith("|File not found: /x/old.pdf|[ERROR]", Assert.Single(Rows(form)));
    }

    [Fact]
    public async Task Csv_form_uploads_each_listed_file_to_its_record_and_clears_the_list()
    {
        var (state, api) = await server.SignIn();
        using var ctx = Context(state, api);
        var form = ctx.Render<CSVForm>();
        var files = new[] { MakeFile("a.pdf"), MakeFile("b.pdf") };
        // Record 1003 comes before 1001, and the rows keep CSV order rather than record order.
        LoadCsv(form, "Contracts", $"\"Id\",\"FilePath\"\n\"1003\",\"{files[0]}\"\n\"1001\",\"{files[1]}\"\n");
        form.WaitForAssertion(() => Assert.Equal(2, Rows(form).Length));

        await Click(form, "button.btn-upload");
        Assert.Equal(new[] { "a.pdf|Success|Uploaded successfully", "b.pdf|Success|Uploaded successfully" }, Rows(form));
        Assert.Equal("content of a.pdf", File.ReadAllText(Stored("Contracts", "1003", files[0])));
        Assert.Equal("content of b.pdf", File.ReadAllText(Stored("Contracts", "1001", files[1])));

        // Clear empties the list after the upload.
        await Click(form, "button.btn-clear");
        Assert.Empty(Rows(form));
    }
}
