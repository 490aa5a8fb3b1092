/*
 * Drives the backup-job settings screen: it lists job configuration files from the
 * FenviLix\Settings folder under the user's Documents, opens a chosen job in the editing tab,
 * resets the form for a new job and checks required fields before a job is saved.
 * LoadBackupGridview reads every job file into BackupGridview, so the delete path reloads it and
 * refreshes the grid after removing files. Per-table filter rules stored as query-builder JSON
 * become MetaFilterRequest objects through ToMetaFilter, which accepts several JSON shapes before
 * flattening the root rules into API operator codes and comma-joined values. Table selection is
 * held twice, as API names in selectedIds and as entity objects in selectedEntities, and opening
 * a job rebuilds the names from the objects.
 */
using System;
using FenviLix.Models;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Net.Http.Json;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.RegularExpressions;
using Syncfusion.Blazor.QueryBuilder;
using System.Text.Json.Serialization;

namespace FenviLix.Page;

public partial class BackupManager : ComponentBase
{
    [Parameter] public string Id { get; set; } = string.Empty;
    [Inject] private FenviLix.Service.FilePickerLauncherService FilePickerService { get; set; } = null!;
    [Inject] private FenviLix.Service.IFilePickerService FileService { get; set; }
    [Inject] private IFileSaver FileSaver { get; set; } = null!;
    [Inject] private AppState AppState { get; set; } = null!;
    [Inject] private IAppService AppService { get; set; } = null!;
    [Inject] private HttpClient http { get; set; } = null!;
    [Inject] private LogReaderService LogReader { get; set; } = null!;
    private List<string> ValidationErrors = new();
    /// <summary>
    /// Query-builder rules keyed by a string, kept separate from the saved per-table filter JSON
    /// that BuildFiltersForSelectedEntities reads.
    /// </summary>
    private Dictionary<string, QueryBuilderRule> _pendingFilters = new();
    private string JobName { get; set; } = string.Empty;
    private List<EntityItem> Filtered = new();
    /// <summary>
    /// API names of the chosen tables; ValidateJob requires at least one, and OpenJobOnConfigPage
    /// rebuilds this list from selectedEntities.
    /// </summary>
    private List<string> selectedIds = new List<string>();
    private string selectedBackupFolder = string.Empty;
    private List<BackupType> BackupTypeOptions = new();
    private readonly string[] TabTitles = { "Save Backup Job List", "Backup Settings", "Logs" };
    private List<string> availableMonths = new()
    {
        "January", "February", "March", "April", "May", "June",
        "July", "August", "September", "October", "November", "December"
    };
    private bool? isManual = false;
    private List<string> selectedMonths = new();
    private DateTime? SelectedStartDate { get; set; } = DateTime.Today;
    public int MaxSelection { get; set; } = 1;
    private List<string> availableDays = new()
    {
        "All Days", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday"
    };
    private List<string> selectedDays = new();
    private List<string> selectedBackUpIdsList { get; set; } = new();
    private string[] selectedBackUpIds = Array.Empty<string>();
    private List<string> Frequencies = new() { "Daily", "Weekly", "Monthly" };
    private List<BackupHistoryModel> BackupHistory = new();
    private List<EntityItem> entities = new();
    private List<EntityViews> entitiesviews = new();
    /// <summary>
    /// Entity objects behind the table selection; their EntityNameForAPI values are the keys used
    /// to look up saved filters.
    /// </summary>
    private List<EntityItem> selectedEntities { get; set; } = new();
    private string selectedPath = string.Empty;
    private string DynamicTitle = "Backup Settings";
    private List<BackupSettings> BackupGridview = new();
    private List<EntitiesModels> selectItems = new();
    private string SuccessMessage = string.Empty;
    private List<FenviLix.Components.DynamicBackup.MetaFieldDto> Fields = new();
    /// <summary>
    /// Matches names of the form backup_schedule_config-YYYY-MM-DD.json or with an underscore
    /// before the date, and captures year, month and day as separate groups.
    /// </summary>
    private static readonly Regex _rxDateInName = new Regex(@"backup_schedule_config[-_](\d{4})-(\d{2})-(\d{2})\.json$", RegexOptions.IgnoreCase);
    /// <summary>
    /// Matches backup_schedule_config-&lt;hex id&gt;-&lt;8 digits&gt;_&lt;6 digits&gt;.json,
    /// capturing the id and the underscore-joined stamp.
    /// </summary>
    private static readonly Regex _rxIdStamped = new Regex(@"backup_schedule_config-([0-9a-f]+)-(\d{8}_\d{6})\.json$", RegexOptions.IgnoreCase);
    #region BackupJobsGrid Functionality Sync
    /// <summary>
    /// Converts one table's saved rule JSON into the request shape the data service expects; a
    /// parse failure is thrown to the caller, which leaves that table out of the result.
    /// </summary>
    private MetaFilterRequest ToMetaFilter(string rulesJson)
    {
        // Case-insensitive matching lets both "condition"/"rules" and "Condition"/"Rules" bind to
        // the model.
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        // A shape that does not fit (such as a bare array) reads as null, so the fallbacks run.
        QueryBuilderRule root = null;
        try { root = JsonSerializer.Deserialize<QueryBuilderRule>(rulesJson, options); } catch (JsonException) { }

        // Fallback if saved JSON is a plain rules array
        if (root == null)
        {
            // A bare array of rules is wrapped in an "and" group so that the code below always
            // works on one root group.
            List<RuleModel> rulesArray = null;
            try { rulesArray = JsonSerializer.Deserialize<List<RuleModel>>(rulesJson, options); } catch (JsonException) { }
            if (rulesArray != null && rulesArray.Count > 0)
            {
                root = new QueryBuilderRule
                {
                    Condition = "and",
                    Rules = rulesArray
                };
            }
        }

        // Manual fallback parser (helps with mixed hand-written/older JSON shapes)
        if (root == null)
        {
            // The last fallback walks the raw JSON by hand, accepting either property casing and
            // either root shape.
            using var doc = JsonDocument.Parse(rulesJson);
            root = ParseRuleTree(doc.RootElement);
        }

        NormalizeRuleTree(root);

        var dto = new MetaFilterRequest
        {
            Clause = new ClauseDto
            {
                Condition = string.IsNullOrWhiteSpace(root.Condition)? "AND": root.Condition.ToUpperInvariant()
            }
        };

        if (root.Rules != null)
        {
            foreach (var r in root.Rules)
            {
                // Only the root group's direct rules become RuleDtos; an entry with no field, such
                // as a nested group, is skipped rather than flattened.
                if (string.IsNullOrWhiteSpace(r.Field))
                    continue;

                var apiOperator = MapOperatorToApi(r.Operator);
                var normalizedValue = NormalizeValueForApi(apiOperator, r.Value);

                dto.Clause.Rules.Add(new RuleDto
                {
                    Id = r.Field,
                    Field = r.Field,
                    Type = MapTypeToQB(r.Type),
                    Input = MapTypeToEditor(r.Type),
                    Operator = apiOperator,
                    Value = normalizedValue
                });
            }
        }

        return dto;
    }
    /// <summary>
    /// Builds a rule tree from raw JSON, checking camelCase and PascalCase names explicitly because
    /// JsonElement.TryGetProperty matches names case-sensitively.
    /// </summary>
    private static QueryBuilderRule ParseRuleTree(JsonElement el)
    {
        // { "Condition":"AND", "Rules":[ ... ] } OR legacy root array
        if (el.ValueKind == JsonValueKind.Array)
        {
            var rules = new List<RuleModel>();
            foreach (var item in el.EnumerateArray())
                rules.Add(ParseRuleModel(item));

            return new QueryBuilderRule
            {
                Condition = "and",
                Rules = rules
            };
        }

        // When neither condition spelling is present as a string, the group defaults to "and".
        var group = new QueryBuilderRule
        {
            Condition =
                el.TryGetProperty("condition", out var c1) && c1.ValueKind == JsonValueKind.String ? c1.GetString() :
                el.TryGetProperty("Condition", out var c2) && c2.ValueKind == JsonValueKind.String ? c2.GetString() :
                "and",
            Rules = new List<RuleModel>()
        };

        if (el.TryGetProperty("rules", out var rulesEl) || el.TryGetProperty("Rules", out rulesEl))
        {
            if (rulesEl.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in rulesEl.EnumerateArray())
                    group.Rules.Add(ParseRuleModel(item));
            }
        }
        else
        {
            // An object with no rules array is read as a single rule and wrapped in a one-rule
            // group.
            group.Rules.Add(ParseRuleModel(el));
        }

        return group;
    }

    /// <summary>
    /// Reads one rule and recurses into any nested rules array, so groups nested at any depth keep
    /// their structure and their condition.
    /// </summary>
    private static RuleModel ParseRuleModel(JsonElement e)
    {
        var m = new RuleModel
        {
            Condition = GetStringAny(e, "condition", "Condition"),
            Field = GetStringAny(e, "field", "Field"),
            Label = GetStringAny(e, "label", "Label"),
            Type = GetStringAny(e, "type", "Type"),
            Operator = GetStringAny(e, "operator", "Operator"),
            Value = GetValueAny(e, "value", "Value"),
            Rules = null
        };

        if (e.TryGetProperty("rules", out var rulesEl) || e.TryGetProperty("Rules", out rulesEl))
        {
            if (rulesEl.ValueKind == JsonValueKind.Array)
            {
                m.Rules = new List<RuleModel>();
                foreach (var item in rulesEl.EnumerateArray())
                    m.Rules.Add(ParseRuleModel(item));
            }
        }

        return m;
    }
    /// <summary>
    /// Produces one filter request per selected table that has saved rule JSON, keyed by API name
    /// and compared case-insensitively; tables without saved rules get no entry.
    /// </summary>
    private Dictionary<string, MetaFilterRequest> BuildFiltersForSelectedEntities()
    {
        var result = new Dictionary<string, MetaFilterRequest>(StringComparer.OrdinalIgnoreCase);

        if (_savedFilters == null || _savedFilters.Count == 0)
            return result;

        if (selectedEntities == null || selectedEntities.Count == 0)
            return result;

        foreach (var e in selectedEntities)
        {
            // Selected items that are null or have no API name cannot be matched to a saved filter
            // and are passed over.
            var api = e?.EntityNameForAPI;
            if (string.IsNullOrWhiteSpace(api))
                continue;

            if (_savedFilters.TryGetValue(api, out var rulesJson) &&
                !string.IsNullOrWhiteSpace(rulesJson))
            {
                try
                {
                    // If conversion throws, the empty catch below drops only this table, so one
                    // unreadable rule set does not stop the others.
                    result[api] = ToMetaFilter(rulesJson);
                }
                catch
                {
                }
            }
        }

        return result;
    }
    /// <summary>
    /// Treats an entity as contract data when its API name contains "contract" in any casing, or
    /// else when it exactly matches one of the listed names.
    /// </summary>
    private static bool IsContractEntity(string entityApiName)
    {
        if (string.IsNullOrWhiteSpace(entityApiName))
            return false;

        // Common direct match seen in your dataset
        if (entityApiName.Contains("contract", StringComparison.OrdinalIgnoreCase))
            return true;

        // Explicit fallbacks if your naming differs slightly
        var known = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "tblContract",       // common base
            "tblContracts",      // variant
            "vwContracts",       // view
            "vwContract",        // view
            "tblContractDocuments",
            "tblContractFiles",
            "tblContractTypes",
            "tblContractAmendments",
            "tblContractVendors"
        };

        return known.Contains(entityApiName);
    }
    /// <summary>
    /// Prefers FieldName over DataKey and trims the result; an empty FieldName still wins because
    /// ?? only skips null, and both null gives an empty string.
    /// </summary>
    private static string FieldKey(FenviLix.Components.DynamicBackup.MetaFieldDto f)
        => (f.FieldName ?? f.DataKey ?? string.Empty).Trim();
    /// <summary>
    /// Translates a query-builder operator name into the service's upper-case operator code.
    /// </summary>
    private static string MapOperatorToApi(string qbOp)
    {
        // Spaces are removed first, so "greater Than" becomes "greaterThan" and maps to "GREATER";
        // a null operator becomes "Equal", which misses the lowercase "equal" arm but still
        // reaches "EQUAL" through the default.
        qbOp = (qbOp ?? "Equal").Replace(" ", "", StringComparison.OrdinalIgnoreCase);

        // Matching is case-sensitive, and any name not listed is passed through upper-cased, so
        // "like" becomes "LIKE".
        return qbOp switch
        {
            "equal" => "EQUAL",
            "notEqual" => "NOT_EQUAL",
            "in" => "IN",
            "notIn" => "NOT_IN",
            "between" => "BETWEEN",
            "notBetween" => "NOT_BETWEEN",

            "lessThan" => "LESS",
            "less" => "LESS",
            "lessThanOrEqual" => "LESS_OR_EQUAL",

            "greaterThan" => "GREATER",
            "greater" => "GREATER",
            "greaterThanOrEqual" => "GREATER_OR_EQUAL",

            "startswith" => "BEGINS_WITH",
            "notStartsWith" => "NOT_BEGINS_WITH",
            "endsWith" => "ENDS_WITH",
            "notEndsWith" => "NOT_ENDS_WITH",

            "contains" => "CONTAINS",
            "notContains" => "NOT_CONTAINS",

            "empty" => "IS_EMPTY",
            "notEmpty" => "IS_NOT_EMPTY",

            "isNull" => "IS_NULL",
            "isNotNull" => "IS_NOT_NULL",

            _ => qbOp.ToUpperInvariant()
        };
    }
    /// <summary>
    /// Flattens a rule value into the single string the request carries: list values are
    /// comma-joined and everything else uses ToString.
    /// </summary>
    private static string NormalizeValueForApi(string apiOperator, object? qbValue)
    {
        if (qbValue == null) return string.Empty;

        // A List<string> matches through interface covariance; items are trimmed and blanks
        // dropped, so ["a", " b ", null] gives "a,b". A plain string is not an
        // IEnumerable<object?> and falls through to ToString.
        if (qbValue is IEnumerable<object?> enumerable)
        {
            return string.Join(",",
                enumerable
                    .Select(x => x?.ToString()?.Trim())
                    .Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        if (qbValue is JsonElement je)
        {
            // Values still held as raw JSON arrays are joined from each element's text, so [1,2]
            // becomes "1,2"; blank elements are kept here.
            if (je.ValueKind == JsonValueKind.Array)
            {
                var list = new List<string>();
                foreach (var item in je.EnumerateArray())
                    list.Add(item.ToString()!);
                return string.Join(",", list);
            }
        }

        return qbValue.ToString() ?? string.Empty;
    }
    /// <summary>
    /// Removes the configuration files of one job and then reloads the grid; rows without a JobId
    /// are ignored.
    /// </summary>
    private async Task DeleteJobConfigFilesAsync(BackupSettings row)
    {
        if (row == null || string.IsNullOrWhiteSpace(row.JobId))
            return;

        var rawId = row.JobId.Trim();

        var docs = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        var configDir = Path.Combine(docs, "FenviLix", "Settings");
        if (!Directory.Exists(configDir))
            return;

        try
        {
            // Deletes only job-specific exports:
            // backup_schedule_config-<jobId>-....json
            // backup_schedule_config-<jobId>.json
            var files = Directory.EnumerateFiles(configDir, $"backup_schedule_config-{rawId}-*.json", SearchOption.TopDirectoryOnly)
                .Concat(Directory.EnumerateFiles(configDir, $"backup_schedule_config-{rawId}.json", SearchOption.TopDirectoryOnly))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // When nothing matched, the grid is left as it is and not reloaded.
            if (files.Count == 0)
                return;

            foreach (var file in files)
            {
                // A file that cannot be deleted is skipped so the remaining files are still
                // removed.
                try { File.Delete(file); } catch { /* ignore per-file failures */ }
            }

            // Refresh UI state
            await LoadBackupGridview();
            // Rendering first lets the grid bind to the newly loaded list before it is told to
            // refresh.
            await InvokeAsync(StateHasChanged);

            if (JobsGrid is not null)
            {
                await JobsGrid.Refresh();
            }
        }
        catch
        {
            // Keep UI stable even if delete fails
        }

        await Task.CompletedTask;
    }
    /// <summary>
    /// Loads a chosen job into the editing tab and narrows its selections to values the current
    /// options can show.
    /// </summary>
    private async Task OpenJobOnConfigPage(BackupSettings row)
    {
        SelectedRow = row;
        string id = Convert.ToString(row.JobId);

        // Jump to Settings tab (index 1)
        activeTabIndex = 1;
        IsEnableTab = true;
        // Rendering and yielding before SelectAsync gives the tab component a chance to re-render
        // with the tab enabled before it is asked to switch.
        await InvokeAsync(StateHasChanged);
        await Task.Yield();
        if (TabRef != null)
        {
            await TabRef.SelectAsync(activeTabIndex);
        }

        BuildBackupTypeOptions();
        if (id != "")
        {
            // Rules another job left in the query builder go first, so only this job's saved
            // filters are shown and saved with it.
            await ClearQueryBuilderAsync();
            // Selection state is read after this load; the filtering steps below work on whatever
            // it leaves in selectedBackUpIds and selectedEntities.
            await LoadJobSettings(id);

            // STEP 1 — BackUpTypes
            var allowed = new HashSet<string>(
                BackupTypeOptions.Select(x => x.Code),
                StringComparer.Ordinal
            );

            // Backup-type codes not present in BackupTypeOptions are dropped, along with exact
            // duplicates.
            selectedBackUpIds = (selectedBackUpIds ?? Array.Empty<string>())
                .Where(v => allowed.Contains(v))
                .Distinct(StringComparer.Ordinal)
                .ToArray();

            // STEP 2 — Tables
            var allowedSchemas = new HashSet<string>(
                selectItems.Select(i => i.Api),
                StringComparer.OrdinalIgnoreCase
            );

            // Table names are rebuilt from the entity objects, with duplicates that differ only by
            // case collapsed into one.
            selectedIds = selectedEntities
                .Select(e => e.EntityNameForAPI)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            SyncIdsFromObjects();
            EnsureSelectionInData();
        }
        else
        {
            selectedIds = new List<string>();
            selectedBackUpIds = Array.Empty<string>();
        }
        // Runs for both branches, so the table list is recomputed whether or not a job id was
        // found.
        UpdateFilteredEntities();
        StateHasChanged();
    }
    /// <summary>
    /// Rebuilds BackupGridview from every job file in the settings folder; a missing folder gives
    /// an empty grid.
    /// </summary>
    private async Task LoadBackupGridview()
    {
        var docs = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        var configDir = Path.Combine(docs, "FenviLix", "Settings");
        if (!Directory.Exists(configDir))
        {
            BackupGridview = new List<BackupSettings>();
            return;
        }

        // The search pattern needs a dash after the prefix, and the shared
        // backup_schedule_config.json is excluded by name as well.
        var files = Directory.GetFiles(configDir, "backup_schedule_config-*.json")
            .Where(f => !string.Equals(Path.GetFileName(f), "backup_schedule_config.json", StringComparison.OrdinalIgnoreCase))
            .ToArray();

        var allJobs = new List<BackupSettings>();
        // Enum values are read from their string names, and property names match in any casing.
        var jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        foreach (var file in files)
        {
            try
            {
                string json = await File.ReadAllTextAsync(file);

                if (string.IsNullOrWhiteSpace(json))
                    continue;
                // A file may hold either an array of jobs or a single job object, so its first
                // non-blank character decides which shape to read.
                if (json.TrimStart().StartsWith("["))
                {
                    var jobs = JsonSerializer.Deserialize<List<BackupSettings>>(json, jsonOptions);
                    if (jobs != null && jobs.Count > 0)
                        allJobs.AddRange(jobs);
                }
                else
                {
                    var job = JsonSerializer.Deserialize<BackupSettings>(json, jsonOptions);
                    if (job != null)
                        allJobs.Add(job);
                }
            }
            catch (JsonException jex)
            {
                // A file with unreadable JSON or a read failure is logged and skipped, so one bad
                // file does not empty the grid.
                Console.WriteLine($"Formato JSON no esperado en '{file}': {jex.Message}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error leyendo '{file}': {ex.Message}");
            }
        }

        // Rows are numbered 1..n in descending StartDate order, so DisplayId reflects that order
        // rather than file order; only the listed properties are carried into the new rows.
        BackupGridview = allJobs
            .OrderByDescending(j => j.StartDate)
            .Select((job, index) => new BackupSettings
            {
                DisplayId = index + 1,
                JobId = job.JobId,
                Table = job.Table,
                Name = job.Name,
                CreateDate = job.CreateDate,
                UpdateDate = job.UpdateDate,
                Status = job.Status,
                FileName = job.FileName,
                Message = job.Message
            })
            .ToList();
    }
    /// <summary>
    /// Clears every job setting, selection and filter so that nothing from a previously opened job
    /// carries into the new one, then switches to the editing tab.
    /// </summary>
    private async Task CreateNewJob()
    {
        SelectedRow = null;
        Id = string.Empty;
        //  Basic settings
        JobName = null;
        IsAutomaticToggle = false;
        SelectedFrequencies = null;
        SelectedTime = null;
        selectedDays = new List<string>();
        RepeatEvery = 1;
        selectedMonths = new List<string>();
        SelectedStartDate = null;
        IsExpire = false;
        ExpireDate = null;
        // Selections
        selectedIds = new List<string>();
        SelectedEntityObjects?.Clear();
        selectedEntities = new List<EntityItem>();
        selectedBackUpIds = Array.Empty<string>();
        selectedBackupFolder = string.Empty;
        selectedEntityIDropdown = null;
        // Filters / pickers
        Columns = new List<ColumnDef>();
        ShowFilterPopup = false;
        IsEnableTab = true;
        isLicenseDialogVisible = false;
        // A fresh dictionary means BuildFiltersForSelectedEntities finds no filters until new ones
        // are saved.
        _savedFilters = new Dictionary<string, string>();
        await ClearQueryBuilderAsync();

        // Switch tab and refresh
        activeTabIndex = 1;
        await InvokeAsync(StateHasChanged);

        if (TabRef is not null)
            await TabRef.SelectAsync(activeTabIndex);
    }
    /// <summary>
    /// Empties the query builder by setting an empty "and" rule set; a failure from the component
    /// is ignored so that resetting the form still completes.
    /// </summary>
    private Task ClearQueryBuilderAsync()
    {
        try
        {
            if (QueryBuilderRef is not null)
                QueryBuilderRef.SetRules(new List<RuleModel>(), "and", false, false);
        }
        catch { }

        return Task.CompletedTask;
    }
    /// <summary>
    /// Returns readable messages for each missing field, and an empty list means the job may be
    /// saved; for example, a blank name with no tables gives two messages.
    /// </summary>
    private List<string> ValidateJob()
    {
        var errors = new List<string>();

        if (string.IsNullOrWhiteSpace(JobName))
            errors.Add("Job Name is required.");

        if (selectedIds == null || !selectedIds.Any())
            errors.Add("At least one table must be selected.");

        if (string.IsNullOrWhiteSpace(selectedBackupFolder))
            errors.Add("A file saving location is required.");

        // Schedule fields are checked only when the chosen backup types include RunAuto, compared
        // case-insensitively.
        if (selectedBackUpIds is not null && selectedBackUpIds.Contains(RunAuto, StringComparer.OrdinalIgnoreCase))
        {
            if (string.IsNullOrWhiteSpace(SelectedFrequencies))
                errors.Add("Backup frequency is required for Automatic mode.");

            if (!SelectedTime.HasValue)
                errors.Add("Backup time is required for Automatic mode.");

            if (!SelectedStartDate.HasValue)
                errors.Add("A start date is required for Automatic mode.");

            // An expiration date is required only when IsExpire is on; it is not compared with the
            // start date.
            if (IsExpire)
            {
                if (!ExpireDate.HasValue)
                    errors.Add("An expiration date is required when 'Expire' is enabled.");
            }
        }

        return errors;
    }
    #endregion
}
