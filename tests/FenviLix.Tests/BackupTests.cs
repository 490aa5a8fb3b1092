/*
 * Drives the BackupManager page with bUnit against a running CssApiServer, signed in as a seeded
 * user, and checks the page's screens along with the job files, backup outputs and history it
 * reads and writes under a temporary HOME. xUnit builds a new instance of the class for each test,
 * so each test gets its own context, home folder and HOME setting, and Dispose undoes them. Open
 * must run first: it registers the services, renders the page and sets page, which every helper
 * reads. The helpers (Click, Pick, CreateJob, OpenJob, AddRule, SaveFilters) all act through Do,
 * so each step retries until the asynchronous renders have put its element in place.
 */
using System.Text.Json;
using FenviLix.Models;
using FenviLix.Page;
using FenviLix.Platforms.Windows;
using FenviLix.Platforms.Windows.Picker;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.Extensions.DependencyInjection;

namespace FenviLix.Tests;

// The backup page reads and writes under ~/Documents: these tests point HOME at a folder of their own, so they run
// alone, not beside the other test classes.
[CollectionDefinition("Backup", DisableParallelization = true)]
public class BackupCollection { }

[Collection("Backup")]
public class BackupTests : IClassFixture<CssApiServer>, IDisposable
{
    readonly CssApiServer server;
    readonly string home = Directory.CreateTempSubdirectory("fenvilix-backup-").FullName;
    /// <summary>
    /// Read while the fields are set up, before the constructor changes HOME, so this holds the
    /// outer value; Dispose sets it back, and a null here removes the variable again.
    /// </summary>
    readonly string oldHome = Environment.GetEnvironmentVariable("HOME");
    readonly BunitContext ctx = new();
    /// <summary>
    /// Null until Open renders the page.
    /// </summary>
    IRenderedComponent<BackupManager> page;

    public BackupTests(CssApiServer server)
    {
        this.server = server;
        // Only Documents is made here; the FenviLix/Settings folder beneath it is left to the
        // page, so JobFiles finds nothing until a job is saved.
        Directory.CreateDirectory(Path.Combine(home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", home);
    }

    public void Dispose()
    {
        ctx.Dispose();
        Environment.SetEnvironmentVariable("HOME", oldHome);
        // Recursive delete: it removes the job files, backup outputs and logs a test left under
        // home.
        Directory.Delete(home, true);
    }

    string Settings => Path.Combine(home, "Documents", "FenviLix", "Settings");
    string Output => Path.Combine(home, "out");
    /// <summary>
    /// Gives an empty array when the Settings folder is missing, so Assert.Empty holds both before
    /// the first save and after a test deletes the folder.
    /// </summary>
    string[] JobFiles => Directory.Exists(Settings) ? Directory.GetFiles(Settings) : Array.Empty<string>();
    /// <summary>
    /// Default JsonSerializer options, which match property names case-sensitively against
    /// BackupScheduleSettings.
    /// </summary>
    static BackupScheduleSettings Read(string file) => JsonSerializer.Deserialize<BackupScheduleSettings>(File.ReadAllText(file));

    // /Settings for a signed-in user, once the server's tables and views are in the picker.
    async Task Open()
    {
        // The state and api returned here are registered below as singletons, so the page works on
        // this signed-in session.
        var (state, api) = await server.SignIn("bkeller", "Backup#3");
        // Loose mode makes any JS interop call the page makes return a default value instead of
        // failing the render.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddSingleton(state).AddSingleton(api).AddSingleton<IAppService>(api).AddSingleton(new HttpClient())
            .AddSingleton<LogReaderService>().AddSingleton<IFilePickerService, FilePickerService>()
            .AddSingleton<IFileSaver, WindowsFileSaver>().AddSingleton<FilePickerLauncherService>();
        page = ctx.Render<BackupManager>();
        // Opens the first picker, waits for its seven entries (four tables and three views) and
        // closes it again, so the server's lists have loaded before any step runs.
        Do(() => page.FindAll(".e-multi-select-wrapper")[0].Click());
        Do(() => Assert.Equal(7, page.FindAll(".e-list-item").Count));
        Do(() => page.FindAll(".e-multi-select-wrapper")[0].Click());
    }

    // Runs a step once what it finds is there, and again when a render replaced it before it acted.
    void Do(Action step) => page.WaitForAssertion(step);

    /// <summary>
    /// The scope is put before the selector, as in ".success-dialog button:not([disabled])";
    /// disabled buttons are skipped and the last match is taken, so a disabled Save Job is retried
    /// rather than clicked.
    /// </summary>
    void Click(string text, string scope = "") =>
        Do(() => page.FindAll(scope + " button:not([disabled])").Last(b => b.TextContent.Contains(text)).Click());

    /// <summary>
    /// Picker 0 holds the tables and views, picker 1 the backup type; each label is matched by
    /// substring and its checkbox is ticked through a change event.
    /// </summary>
    void Pick(int picker, params string[] labels)
    {
        Do(() => page.FindAll(".e-multi-select-wrapper")[picker].Click());
        foreach (var label in labels)
            Do(() => page.FindAll(".e-list-item").First(l => l.TextContent.Contains(label)).QuerySelector("input").Change(true));
        Do(() => page.FindAll(".e-multi-select-wrapper")[picker].Click());
    }

    // A new job named name, Run Manually, on the Contracts and Customers tables, saved to Output.
    void CreateJob(string name)
    {
        Click("Create New Backup Job");
        Do(() => page.Find(".e-input-group input").Change(name));
        Pick(0, "Contracts-tblContracts", "Customers-tblCustomers");
        Pick(1, "Run Manually");
        Do(() => page.Find("input.custom-text-box").Change(Output));
        Click("Save Job");
        // Saving sends the page back to its first toolbar tab, and the success dialog is read once
        // that switch is seen.
        Do(() => Assert.Contains("e-active", page.FindAll(".e-toolbar-item")[0].ClassName));
        Assert.Contains("Job created successfully.", page.Find(".success-dialog").TextContent);
        Click("OK", ".success-dialog");
    }

    void OpenJob()
    {
        // Takes the last enabled "Run Job" button, so with several jobs listed this opens the last
        // row's; the wait on the output box shows the saved job has loaded.
        Click("Run Job");
        Do(() => Assert.Equal(Output, page.Find("input.custom-text-box").GetAttribute("value")));
    }

    // Adds a rule in the open filter dialog.
    void AddRule(string field, string op, string value)
    {
        Click("Add Condition");
        // A rule shows its field select and then its operator select, so the one before the last
        // belongs to the newest rule.
        Do(() => page.FindAll(".e-rule-container select").SkipLast(1).Last().Change(field));
        Do(() => page.FindAll(".e-rule-container select").Last().Change(op));
        Do(() => page.FindAll(".e-rule-container input").Last().Change(value));
    }

    void SaveFilters()
    {
        // Scoped to the dialog so that its button is pressed, not another enabled "Apply Filters"
        // button on the page.
        Click("Apply Filters", "[role=dialog]");
        Do(() => Assert.Contains("Filters saved successfully.", page.Find(".success-dialog").TextContent));
        Do(() => Assert.Contains("e-active", page.FindAll(".e-toolbar-item")[0].ClassName));
        Click("OK", ".success-dialog");
    }

    [Fact]
    public async Task Page_lists_the_servers_tables_and_views_and_titles_the_breadcrumb_by_tab()
    {
        await Open();
        // Open has closed the picker, so it is opened again to read its entries.
        Do(() => page.FindAll(".e-multi-select-wrapper")[0].Click());
        Assert.Equal(new[] { "ContractAttributes-tblContractAttributes", "Contracts-tblContracts", "Customers-tblCustomers", "Departments-tblDepartments",
            "vw_ContractAttributes - Contract attributes", "vw_Contracts_All - All contracts", "vw_VendorCustomers - Vendor customers" },
            page.FindAll(".e-list-item").Select(l => l.TextContent.Trim()));
        // Tables and views are listed under two group headers, in this order.
        Assert.Equal(new[] { "Entities", "Views" }, page.FindAll(".e-list-group-item").Select(g => g.TextContent));
        // The third toolbar tab; the breadcrumb's last link takes its title.
        Do(() => page.FindAll(".e-toolbar-item")[2].Click());
        Assert.Equal("Logs", page.FindAll(".section-breadcrumb a").Last().TextContent);
    }

    [Fact]
    public async Task Save_checks_the_form_then_creates_one_job_file_that_reopens_updates_and_deletes()
    {
        await Open();
        Click("Create New Backup Job");
        // Saving the empty form lists the three missing fields, in this order, and writes no file.
        Click("Save Job");
        Do(() => Assert.Equal(new[] { "Job Name is required.", "At least one table must be selected.", "A file saving location is required." },
            page.FindAll(".validation-dialog li").Select(l => l.TextContent)));
        Assert.Empty(JobFiles);
        Click("OK");

        CreateJob("Nightly");
        // Assert.Single proves the save made exactly one settings file.
        var job = Read(Assert.Single(JobFiles));
        Assert.Equal(new[] { "Contracts", "Customers" }, job.Entities.Select(e => e.EntityNameForAPI));
        Assert.Equal((Output, "Nightly"), (job.Outputfolder, job.Name));
        Assert.Equal(new[] { "Run Manually" }, job.SelectBackupType);
        // The file name carries the job id and a stamp of eight digits, an underscore and six
        // digits.
        Assert.Matches("^backup_schedule_config-" + job.JobId + @"-\d{8}_\d{6}\.json$", Path.GetFileName(JobFiles[0]));
        Do(() => Assert.Contains("Nightly", page.Find(".e-grid tbody").TextContent));

        OpenJob();
        Assert.Equal("Nightly", page.Find(".e-input-group input").GetAttribute("value"));
        Do(() => page.Find(".e-input-group input").Change("Nightly copy"));
        Click("Save Job");
        Do(() => Assert.Contains("Job updated successfully.", page.Find(".success-dialog").TextContent));
        // Still a single file after the update, with the same JobId and CreateDate, so the save
        // rewrote the job in place instead of adding a second file.
        var updated = Read(Assert.Single(JobFiles));
        Assert.Equal((job.JobId, "Nightly copy", job.CreateDate), (updated.JobId, updated.Name, updated.CreateDate));
        Assert.NotNull(updated.UpdateDate);

        Do(() => page.Find("button.btn-primary2:not([style])").Click());   // the row's Delete (its label is a button in it)
        Click("Yes, Delete");
        // Deleting removes the job's file and its grid row.
        Do(() => Assert.Empty(JobFiles));
        Do(() => Assert.Empty(page.Find(".e-grid tbody").Children));
    }

    [Fact]
    public async Task A_job_whose_settings_file_or_folder_was_removed_saves_anew_and_still_opens()
    {
        await Open();
        CreateJob("Kept");
        var job = Read(Assert.Single(JobFiles));
        OpenJob();
        // The settings file goes while the job is open; the next save still reports an update and
        // writes a new file under the same JobId.
        File.Delete(JobFiles[0]);
        Click("Save Job");
        Do(() => Assert.Contains("Job updated successfully.", page.Find(".success-dialog").TextContent));
        var saved = Read(Assert.Single(JobFiles));
        Assert.Equal((job.JobId, "Kept", Output), (saved.JobId, saved.Name, saved.Outputfolder));
        Click("OK", ".success-dialog");

        // With the whole Settings folder gone, Run Job opens a form with no name, so Save Job
        // stops at validation.
        Directory.Delete(Settings, true);
        Click("Run Job");
        Click("Save Job");   // the page still answers: the job opened on no settings folder
        Do(() => Assert.Contains("Job Name is required.", page.Find(".validation-dialog").TextContent));
    }

    [Fact]
    public async Task Filters_show_the_tables_fields_are_saved_with_the_job_restored_on_reopening_and_cleared()
    {
        await Open();
        CreateJob("Filtered");
        OpenJob();
        Click("Apply Filters");
        Click("Add Condition");
        // The field list is that of the job's first table, Contracts, in the table's column order.
        Assert.Equal(new[] { "Contract ID", "Contract Title", "Contract Type ID", "Status", "Vendor ID", "Contract Amount",
            "Contract Start Date", "Contract End Date", "Auto Renew" }, page.Find(".e-rule-container select").Children.Select(o => o.TextContent));
        // Removes the rule just added to read the fields, so the saved filter holds only the
        // Status rule.
        Do(() => page.Find(".e-removerule").Click());
        AddRule("Status", "equal", "Active");
        SaveFilters();
        var filters = Read(Assert.Single(JobFiles)).Filters;
        // Filters are keyed by the table's API name, and each value is a string of rule JSON.
        Assert.Equal("Contracts", Assert.Single(filters.Keys));
        Assert.Contains("\"Active\"", filters["Contracts"]);

        OpenJob();
        Click("Apply Filters");
        // Reopening the job restores the saved rule's value and field into the dialog.
        Do(() => Assert.Equal("Active", page.Find(".e-rule-container input").GetAttribute("value")));
        Assert.Equal("Status", page.Find(".e-rule-container select").GetAttribute("value"));
        Click("Clear Filters");
        // Clear Filters empties the job's Filters in its file and closes the dialog.
        Do(() => Assert.Empty(Read(Assert.Single(JobFiles)).Filters));
        Do(() => Assert.Empty(page.FindAll("[role=dialog]")));
    }

    [Fact]
    public async Task Filters_of_a_view_or_a_table_offer_all_its_columns_read_page_by_page()
    {
        await Open();
        foreach (var wide in new[] { "vw_ContractAttributes", "ContractAttributes-tblContractAttributes" })   // 520 columns each: two pages
        {
            Click("Create New Backup Job");
            Pick(0, wide);
            Click("Apply Filters");
            Click("Add Condition");
            // 520 options: all the columns, although they arrive over two pages.
            Do(() => Assert.Equal(520, page.Find(".e-rule-container select").Children.Length));
            Do(() => page.Find("[role=dialog] .e-dlg-closeicon-btn").Click());
        }
    }

    [Fact]
    public async Task A_filter_saved_as_a_bare_array_of_rules_filters_the_run_and_opens_in_the_dialog()
    {
        await Open();
        CreateJob("Legacy");
        var job = Read(JobFiles[0]);
        // Swaps in a filter written as a JSON array of rules, with no condition wrapper around it.
        job.Filters = new() { ["Contracts"] = "[{\"field\":\"Status\",\"operator\":\"notEqual\",\"value\":\"Pending\",\"type\":\"string\"}]" };
        File.WriteAllText(JobFiles[0], JsonSerializer.Serialize(job));

        OpenJob();
        Click("Run Backup Job");
        Do(() => Assert.Contains("2 tables backed up to " + Output, page.Find(".alert-info").TextContent));
        var contracts = JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(File.ReadAllText(Directory.GetFiles(Output, "Contracts_*.json").Single()));
        // Only the contracts whose Status is not Pending remain: 1001, 1003 and 1004.
        Assert.Equal(new[] { 1001, 1003, 1004 }, contracts.Select(r => r["Contract_ID"].GetInt32()));

        OpenJob();
        Click("Apply Filters");
        Do(() => Assert.Equal("Pending", page.Find(".e-rule-container input").GetAttribute("value")));
        // Both of the rule's selects come back, showing its field and its operator.
        Assert.Equal(new[] { "Status", "notEqual" }, page.FindAll(".e-rule-container select").Select(s => s.GetAttribute("value")));
    }

    [Fact]
    public async Task Filters_saved_for_each_table_of_a_job_are_all_kept_and_applied_by_the_run()
    {
        await Open();
        CreateJob("Both");
        OpenJob();
        Click("Apply Filters");
        AddRule("Status", "notEqual", "Pending");
        SaveFilters();

        OpenJob();
        Click("Apply Filters");
        // The dialog's table dropdown switches the rules to Customers; the Contracts rule saved
        // before has to survive this second save.
        Do(() => page.Find("[role=dialog] select.e-dropdownlist").Change("Customers"));
        AddRule("City", "equal", "Denver");
        SaveFilters();
        // Order() makes the check independent of the key order in the file.
        Assert.Equal(new[] { "Contracts", "Customers" }, Read(Assert.Single(JobFiles)).Filters.Keys.Order());

        OpenJob();
        Click("Run Backup Job");
        Do(() => Assert.Contains("2 tables backed up to " + Output, page.Find(".alert-info").TextContent));
        // 3 contracts pass "not Pending" and 2 customers are in Denver, so each table got its own
        // filter.
        Assert.Equal(3, JsonDocument.Parse(File.ReadAllText(Directory.GetFiles(Output, "Contracts_*.json").Single())).RootElement.GetArrayLength());
        Assert.Equal(2, JsonDocument.Parse(File.ReadAllText(Directory.GetFiles(Output, "Customers_*.json").Single())).RootElement.GetArrayLength());
    }

    [Fact]
    public async Task A_job_saved_after_another_jobs_filter_was_shown_takes_none_of_its_rules()
    {
        await Open();
        CreateJob("Alpha");
        CreateJob("Bravo");
        // Unlike OpenJob, which takes the last "Run Job" button, this picks the named job's row
        // and clicks the first button in it.
        void Edit(string name) => Do(() => page.FindAll("tr").Last(r => r.TextContent.Contains(name)).QuerySelector("button").Click());   // its Run Job
        Edit("Alpha");
        Click("Apply Filters");
        AddRule("Status", "notEqual", "Pending");
        SaveFilters();

        Edit("Bravo");
        Do(() => Assert.Equal("Bravo", page.Find(".e-input-group input").GetAttribute("value")));
        Click("Save Job");
        Do(() => Assert.Contains("Job updated successfully.", page.Find(".success-dialog").TextContent));
        Click("OK", ".success-dialog");
        Edit("Bravo");
        Click("Run Backup Job");
        Do(() => Assert.Contains("2 tables backed up to " + Output, page.Find(".alert-info").TextContent));
        // 4 rows is the unfiltered Contracts count (the "not Pending" rule leaves 3), so Bravo
        // kept none of Alpha's rule.
        Assert.Equal(4, JsonDocument.Parse(File.ReadAllText(Directory.GetFiles(Output, "Contracts_*.json").Single())).RootElement.GetArrayLength());
    }

    [Fact]
    public async Task Run_backs_up_the_saved_job_through_its_filter_and_History_shows_the_run_and_its_log()
    {
        await Open();
        CreateJob("Run me");
        OpenJob();
        Click("Apply Filters");
        AddRule("Contract_Amount", "greaterThan", "9000");
        // The two rules must both hold: 1003 passes "not Pending" alone but drops out here,
        // leaving 1001 and 1004.
        AddRule("Status", "notEqual", "Pending");
        SaveFilters();

        OpenJob();
        Pick(0, "Customers-tblCustomers");   // unticked and not saved: the saved job runs as saved
        Click("Run Backup Job");
        Do(() => Assert.Contains("2 tables backed up to " + Output, page.Find(".alert-info").TextContent));
        var contracts = JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(File.ReadAllText(Directory.GetFiles(Output, "Contracts_*.json").Single()));
        Assert.Equal(new[] { 1001, 1004 }, contracts.Select(r => r["Contract_ID"].GetInt32()));
        // Customers still has its 4 unfiltered rows, since the unsaved untick in the form does not
        // reach the run.
        Assert.Equal(4, JsonDocument.Parse(File.ReadAllText(Directory.GetFiles(Output, "Customers_*.json").Single())).RootElement.GetArrayLength());

        // The last grid on the page is the run history; View opens the run's log in a dialog.
        Do(() => Assert.Contains("Completed", page.FindAll(".e-grid").Last().QuerySelector("tbody").TextContent));
        Click("View");
        Do(() => Assert.Contains("Completed", page.Find("[role=dialog] table").TextContent));
    }

    [Fact]
    public async Task History_reads_status_and_date_from_each_log_or_else_from_its_file_name()
    {
        // Logs sit in FenviLixBackup/Logs under Documents, a different folder from the job
        // settings.
        var logs = Directory.CreateDirectory(Path.Combine(home, "Documents", "FenviLixBackup", "Logs")).FullName;
        File.WriteAllText(Path.Combine(logs, "backup_log_20250102_103000.json"), "{\"success\": false}");
        File.WriteAllText(Path.Combine(logs, "backup_log_20250103_080000.json"), "{\"Status\": \"Completed\", \"Date\": \"2025-01-03T09:15:00\"}");
        await Open();
        Do(() => Assert.Equal(2, page.FindAll(".e-grid").Last().QuerySelectorAll("tbody tr").Length));
        var rows = page.FindAll(".e-grid").Last().QuerySelectorAll("tbody tr").Select(r => r.TextContent).ToList();
        // Rows are newest first: the file stamped 080000 carries its own Status and Date, and its
        // Date's 09:15 is shown instead of the 08:00 in its name.
        Assert.Contains("Completed", rows[0]);
        Assert.Contains(new DateTime(2025, 1, 3, 9, 15, 0).ToString("g"), rows[0]);
        // A log with only "success": false reads as Error, and its time comes from its file name,
        // 103000 giving 10:30.
        Assert.Contains("Error", rows[1]);
        Assert.Contains(new DateTime(2025, 1, 2, 10, 30, 0).ToString("g"), rows[1]);
    }

    [Fact]
    public async Task History_reads_a_boolean_error_flag_as_Error_when_true_and_Completed_when_false()
    {
        var logs = Directory.CreateDirectory(Path.Combine(home, "Documents", "FenviLixBackup", "Logs")).FullName;
        File.WriteAllText(Path.Combine(logs, "backup_log_20250104_080000.json"), "{\"error\": false}");
        File.WriteAllText(Path.Combine(logs, "backup_log_20250105_080000.json"), "{\"error\": true}");
        await Open();
        Do(() => Assert.Equal(2, page.FindAll(".e-grid").Last().QuerySelectorAll("tbody tr").Length));
        var rows = page.FindAll(".e-grid").Last().QuerySelectorAll("tbody tr").Select(r => r.TextContent).ToList();
        // Newest first, so row 0 is the log with "error": true.
        Assert.Contains("Error", rows[0]);
        Assert.Contains("Completed", rows[1]);
    }

    [Fact]
    public async Task Run_Automatically_asks_for_the_licence_the_server_refuses_and_Save_Job_stays_off()
    {
        await Open();
        Click("Create New Backup Job");
        Pick(1, "Run Automatically");
        Do(() => Assert.Contains("you must have an active license", page.Find("[role=dialog]").TextContent));
        // Checked without Do: the wait on the licence dialog has already let this render finish.
        Assert.True(page.FindAll("button").Last(b => b.TextContent.Contains("Save Job")).HasAttribute("disabled"));
        // Click skips the disabled Save Job, so this finds the dialog's OK.
        Click("OK");
        Assert.Empty(page.FindAll("[role=dialog]"));
    }
}
