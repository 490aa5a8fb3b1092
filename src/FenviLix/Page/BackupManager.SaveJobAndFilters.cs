/*
 * Backs the backup scheduling screen. It loads the entity and view options from the API and
 * narrows them to the user's selection. It builds query builder columns from field metadata for
 * the chosen table or view, and stores each job as an indented JSON file under
 * Documents/FenviLix/Settings named backup_schedule_config-{jobId}-{timestamp}.json, so every
 * later lookup finds a job by globbing on its JobId. Filters live per entity in the job's Filters
 * map, keyed by the dropdown's API name or "global": SaveJob writes them, and
 * ApplySavedFiltersForCurrentAsync reads them back from _savedFilters into the query builder,
 * after OpenFilterPopup has built the columns.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using FenviLix.Components;
using FenviLix.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.QueryBuilder;
using DayOfWeekEnum = System.DayOfWeek;

namespace FenviLix.Page
{
    public partial class BackupManager : ComponentBase
    {
        private async Task SaveJob(bool filtersOnly = false)
        {
            // 0) validate and halt if needed
            var errors = ValidateJob();
            // Validation runs before anything touches disk, so a job with errors only opens the
            // validation dialog and no file is created or changed.
            if (errors.Any())
            {
                ValidationErrors = errors;
                ShowValidationDialog = true;
                await InvokeAsync(StateHasChanged);
                return;
            }

            // ClearFilters builds the same Documents/FenviLix/Settings path, so the two must
            // change together.
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "FenviLix", "Settings");

            // CreateDirectory returns without error when the folder already exists, which lets it
            // run on every save.
            Directory.CreateDirectory(folder);

            var selectedEntityObjects = SelectedEntityObjects;

            // >>> Determine if this is an update by checking for an existing timestamped file for SelectedRow.JobId
            var jobId = SelectedRow?.JobId ?? Guid.NewGuid().ToString("N");
            // A selected grid row makes this an update and supplies the jobId. Otherwise a new
            // Guid in "N" format, 32 hex digits without hyphens, becomes the id that goes into the
            // file name.
            var isUpdate = SelectedRow != null;

            string? existingPathForJob = null;
            BackupScheduleSettings settings;
            if (isUpdate)
            {
                // Matches every file written for this job whatever its timestamp suffix, only in
                // the top folder.
                var pattern = $"backup_schedule_config-{jobId}-*.json";
                var matches = Directory.GetFiles(folder, pattern, SearchOption.TopDirectoryOnly);
                // When several files share the JobId, the one with the latest creation time is
                // taken.
                if (matches.Length > 0)
                {
                    // pick the most recently created if multiple exist
                    existingPathForJob = matches.OrderByDescending(File.GetCreationTimeUtc).First();
                }
            }

            // <<< UPDATE PATH: if updating and existing file found, load it and update in place
            if (isUpdate && existingPathForJob is not null && File.Exists(existingPathForJob))
            {
                var oldText = await File.ReadAllTextAsync(existingPathForJob);
                // The deserialized settings keep JobId and CreateDate from the file, and only the
                // UI-driven fields below are overwritten. A JSON literal null yields a fresh
                // object.
                settings = System.Text.Json.JsonSerializer.Deserialize<BackupScheduleSettings>(oldText)
                              ?? new BackupScheduleSettings();

                // Update fields coming from your UI
                settings.Entities = selectedEntityObjects;
                // UpdateDate is set only on this path; new jobs get CreateDate instead.
                settings.UpdateDate = DateTime.Now;
                settings.IsAutomatic = IsAutomaticToggle;
                settings.Name = JobName;   // keep the same JobId
                settings.Frequency = SelectedFrequencies;
                settings.Time = SelectedTime;
                settings.Days = selectedDays;
                settings.RepeatEvery = RepeatEvery;
                settings.Months = selectedMonths;
                settings.StartDate = SelectedStartDate;
                settings.IsExpire = IsExpire;
                settings.ExpireDate = ExpireDate;
                settings.Outputfolder = selectedBackupFolder;
                settings.SelectBackupType = selectedBackUpIds;
                settings.Filters = new Dictionary<string, string>(settings.Filters ?? new(), StringComparer.OrdinalIgnoreCase);

                // IMPORTANT: filters UI handles updating per-entity key later.
            }
            else
            {
                // SAVE PATH: create a new timestamped file
                settings = new BackupScheduleSettings
                {
                    JobId = jobId,
                    Entities = selectedEntityObjects,
                    IsAutomatic = IsAutomaticToggle,
                    Name = JobName,
                    Frequency = SelectedFrequencies,
                    Time = SelectedTime,
                    Days = selectedDays,
                    RepeatEvery = RepeatEvery,
                    Months = selectedMonths,
                    StartDate = SelectedStartDate,
                    IsExpire = IsExpire,
                    ExpireDate = ExpireDate,
                    Outputfolder = selectedBackupFolder,
                    SelectBackupType = selectedBackUpIds,
                    Filters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase),
                    CreateDate = DateTime.Now
                };
            }

            // This check runs after ValidateJob and returns before any write. filtersOnly skips
            // it, so saving filters does not require a table selection.
            if (!filtersOnly && selectedEntityObjects.Count == 0)
            {
                statusMessage = "Selecciona al menos una tabla para programar el backup.";
                await InvokeAsync(StateHasChanged);
                return;
            }

            if (QueryBuilderRef is not null)
            {
                // GetRules returns the builder's current rule tree, which is serialized and stored
                // under the dropdown entity's key, or "global" when nothing is chosen.
                // ApplySavedFiltersForCurrentAsync derives the key the same way when reading it
                // back.
                var rules = QueryBuilderRef.GetRules();
                var key = string.IsNullOrWhiteSpace(selectedEntityIDropdown) ? "global" : selectedEntityIDropdown;
                var json = JsonSerializer.Serialize(rules);

                // Make sure the settings dictionary exists (new constructor already does, but be safe)
                settings.Filters ??= new(StringComparer.OrdinalIgnoreCase);
                // Assignment replaces an earlier value for the same key. Keys compare ignoring
                // case, so "abc" and "ABC" share one slot.
                settings.Filters[key] = json;
            }

            // Write/update JSON to disk
            var opts = new JsonSerializerOptions { WriteIndented = true };
            // Updates write back over the file located above, keeping its original name and
            // timestamp; an update whose file is gone is written as a new file of the same JobId.
            if (existingPathForJob is not null)
            {
                // overwrite existing timestamped file (same filename as before)
                await File.WriteAllTextAsync(existingPathForJob!, JsonSerializer.Serialize(settings, opts));
            }
            else
            {
                // new save path
                var ts = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                // New jobs get a file stamped with the local time to the second in yyyyMMdd_HHmmss
                // form.
                await File.WriteAllTextAsync(
                    Path.Combine(folder, $"backup_schedule_config-{jobId}-{ts}.json"),
                    JsonSerializer.Serialize(settings, opts));
            }

            // filtersOnly takes precedence, so a filters save always reports "Filters saved
            // successfully." whether the job is new or existing.
            SuccessMessage = filtersOnly
                ? "Filters saved successfully."
                : (isUpdate ? "Job updated successfully." : "Job created successfully.");
            ShowSuccessDialog = true;

            await InvokeAsync(StateHasChanged);

            // Both branches reset the form fields and selection lists, hide the schedule panel,
            // reload the jobs grid from disk through LoadBackupGridview, and refresh the grid when
            // it is bound.
            if (!filtersOnly)
            {
                JobName = string.Empty;
                selectedEntities = new List<EntityItem>();
                selectedIds = new List<string>();
                selectedDays = new List<string>();
                selectedMonths = new List<string>();
                SelectedFrequencies = string.Empty;
                SelectedTime = null;
                SelectedStartDate = null;
                ExpireDate = null;
                selectedBackupFolder = string.Empty;
                selectedBackUpIds = Array.Empty<string>();
                isManual = false;
                IsAutomaticToggle = false;
                ShowSchedulePanel = false;

                await LoadBackupGridview();
                await InvokeAsync(StateHasChanged);
                if (JobsGrid is not null)
                    await JobsGrid.Refresh(false);
            }
            else
            {
                JobName = string.Empty;
                selectedEntities = new List<EntityItem>();
                selectedIds = new List<string>();
                selectedDays = new List<string>();
                selectedMonths = new List<string>();
                SelectedFrequencies = string.Empty;
                SelectedTime = null;
                SelectedStartDate = null;
                ExpireDate = null;
                selectedBackupFolder = string.Empty;
                selectedBackUpIds = Array.Empty<string>();
                isManual = false;
                IsAutomaticToggle = false;
                ShowSchedulePanel = false;

                await LoadBackupGridview();
                await InvokeAsync(StateHasChanged);
                if (JobsGrid is not null)
                    await JobsGrid.Refresh(false);
            }

            // After the reset, Id holds the saved job's id for ApplyFilters, and isManual is set
            // to true, overriding the false assigned above.
            Id = jobId;
            isManual = true;

            // Switches the view back to the first tab.
            activeTabIndex = 0;
            await InvokeAsync(StateHasChanged);
        }

        private void UpdateFilteredEntities()
        {
            // Yields an empty list when nothing is selected or no options have been loaded.
            if (selectedIds == null || selectedIds.Count == 0 || (selectItems?.Count ?? 0) == 0)
            {
                Filtered = new List<EntityItem>();
                return;
            }

            // Matching ignores case, and the output follows selectItems order rather than
            // selection order. Each item stores Display as EntityName and Api as EntityNameForAPI,
            // the two fields ResolveApiOrTblName reads.
            var set = new HashSet<string>(selectedIds, StringComparer.OrdinalIgnoreCase);
            Filtered = selectItems!
                .Where(p => !string.IsNullOrWhiteSpace(p.Api) && set.Contains(p.Api))
                .Select(p => new EntityItem
                {
                    EntityName = p.Display,
                    EntityNameForAPI = p.Api
                })
                .ToList();
        }

        /// <summary>
        /// Names starting with "vw" are returned unchanged. Other items yield the text after the
        /// first dash of EntityName, falling back to the API name when EntityName is null.
        /// </summary>
        private static string ResolveApiOrTblName(EntityItem e)
        {
            // views are used by their API name as is
            if (!string.IsNullOrWhiteSpace(e.EntityNameForAPI) && e.EntityNameForAPI.StartsWith("vw", StringComparison.OrdinalIgnoreCase))
                return e.EntityNameForAPI;

            var name = e.EntityName ?? e.EntityNameForAPI ?? string.Empty;
            // For example, " abc-Abc Label" gives "Abc Label". A name with no dash, or whose only
            // dash is its last character, is just trimmed.
            var dash = name.IndexOf('-');
            if (dash >= 0 && dash + 1 < name.Length)
                return name[(dash + 1)..].Trim();

            return name.Trim();
        }

        private async Task OpenFilterPopup()
        {
            // With nothing selected, the first loaded option becomes the selection so the dialog
            // has an entity to work on.
            if (selectedIds == null || selectedIds.Count == 0)
            {
                if (selectItems?.Count > 0)
                    selectedIds = new List<string> { selectItems.First().Api };
            }

            UpdateFilteredEntities();

            if (Filtered?.Count > 0)
            {
                // Keeps the dropdown value only if it still matches a filtered entity ignoring
                // case; otherwise it moves to the first one.
                if (string.IsNullOrWhiteSpace(selectedEntityIDropdown) ||
                    !Filtered.Any(f => string.Equals(f.EntityNameForAPI, selectedEntityIDropdown, StringComparison.OrdinalIgnoreCase)))
                {
                    selectedEntityIDropdown = Filtered.First().EntityNameForAPI;
                }

                if (!string.IsNullOrWhiteSpace(selectedEntityIDropdown))
                {
                    var entity = Filtered.FirstOrDefault(f => string.Equals(f.EntityNameForAPI, selectedEntityIDropdown, StringComparison.OrdinalIgnoreCase))
                                 ?? Filtered.First();
                    var tableName = ResolveApiOrTblName(entity);
                    // Columns are rebuilt for the resolved table or view before saved rules are
                    // reapplied, so the builder holds the fields those rules refer to.
                    await BuildQueryBuilderColumnsAsync(tableName);
                }

                await ApplySavedFiltersForCurrentAsync();
            }
            else
            {
                // With no entity available, the dropdown and columns are cleared so the dialog
                // opens empty.
                selectedEntityIDropdown = null;
                Columns = new List<ColumnDef>();
            }

            // The popup flag is set before OnFilterDialogOpened runs.
            ShowFilterPopup = true;
            await OnFilterDialogOpened();
            await InvokeAsync(StateHasChanged);
        }

        public async Task LoadEntitiesAndViews()
        {
            // Both requests start before either is awaited, so they run concurrently. After
            // WhenAll, Result returns at once without blocking.
            var entitiesTask = dynamicBackup.GetEntityItemsAsync("/CSSAPI/v2/EntityList");
            var viewsTask = dynamicBackup.GetEntityViewsAsync("/CSSAPI/v2/Views/ViewList");

            await Task.WhenAll(entitiesTask, viewsTask);

            // A null response from either call is treated as an empty list.
            var entities = entitiesTask.Result ?? new List<EntityItem>();
            var views = viewsTask.Result ?? new List<EntityViews>();

            // Entity labels get a leading space and join the API name and name with "-". For
            // example, API "abc" with a blank EntityNameDisplay gives " abc-abc"; otherwise
            // EntityName follows the dash.
            var entityOptions = entities
                .Where(e => !string.IsNullOrWhiteSpace(e?.EntityNameForAPI))
                .Select(e => new EntitiesModels
                {
                    Display = " " + e!.EntityNameForAPI + "-" + (string.IsNullOrWhiteSpace(e.EntityNameDisplay) ? e.EntityNameForAPI : e.EntityName),
                    Api = e.EntityNameForAPI,
                    Group = "Entities"
                });

            // Views with blank names are dropped and labelled "name - display". Because views are
            // appended after entities, an entity wins over a view with the same API name in the
            // grouping below.
            var viewOptions = views
                .Where(v => !string.IsNullOrWhiteSpace(v?.ViewName))
                .Select(v => new EntitiesModels
                {
                    Display = v!.ViewName + " - " + (string.IsNullOrWhiteSpace(v.ViewNameDisplay) ? v.ViewName : v.ViewNameDisplay),
                    Api = v.ViewName,
                    Group = "Views"
                });

            // de-duplicate by API name, then sort by group and display text
            selectItems = entityOptions
                .Concat(viewOptions)
                .GroupBy(x => x.Api, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .OrderBy(x => x.Group)
                .ThenBy(x => x.Display, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        private void EnsureSelectionInData()
        {
            // Does nothing when no options are loaded, so an empty load leaves the current
            // selection as it was.
            if (selectItems == null || selectItems.Count == 0 || selectedIds == null)
                return;

            // Drops selected ids that no longer appear among the loaded options, comparing without
            // case.
            var available = new HashSet<string>(selectItems.Select(i => i.Api), StringComparer.OrdinalIgnoreCase);
            selectedIds = selectedIds.Where(v => available.Contains(v)).ToList();
        }

        private void CloseValidationDialog()
        {
            ShowValidationDialog = false;
        }

        private async Task BuildQueryBuilderColumnsAsync(string entityApiName)
        {
            // Columns is reset first, so a blank name leaves the builder with no columns.
            Columns = new List<ColumnDef>();
            if (string.IsNullOrWhiteSpace(entityApiName))
                return;

            // contractType is "1" when IsContractEntity reports true, otherwise "0". It is sent
            // only with the table request.
            var contractType = IsContractEntity(entityApiName) ? "1" : "0";
            // Views are detected by the same "vw" prefix ResolveApiOrTblName uses.
            var isView = entityApiName.StartsWith("vw", StringComparison.OrdinalIgnoreCase);

            if (isView)
            {
                // A view label keeps only the text before the first dash, e.g. "vwAbc - Abc"
                // becomes "vwAbc".
                if (!string.IsNullOrWhiteSpace(entityApiName) && entityApiName.Contains("-"))
                    entityApiName = entityApiName.Split('-')[0].Trim();

                // A null metadata response is treated as no fields.
                var viewMeta = await dynamicBackup.FetchFieldMetaAsyncView(GlobalEndpoints.MetaDataFieldsViews(entityApiName))
                               ?? new List<DynamicBackup.MetaViewDto>();

                var viewColumns = new List<ColumnDef>();
                foreach (var meta in viewMeta)
                {
                    // View fields use their name as both field and label, with the type mapped
                    // from DBType.
                    viewColumns.Add(new ColumnDef
                    {
                        Field = meta.Name,
                        Label = meta.Name,
                        Type = MapToQBType(meta.DBType, null),
                        Values = null
                    });
                }

                Columns = viewColumns;
                // Requests a re-render once the view columns are set.
                StateHasChanged();
            }
            else
            {
                // Every page request reuses this same parameter list instance and changes only
                // StartIndex and length.
                var baseBody = new ApiRequestBody
                {
                    Parameters = new List<ApiParameter>
                    {
                        new ApiParameter { Name = "tableName", Value = entityApiName },
                        new ApiParameter { Name = "contractType", Value = contractType }
                    },
                    ReturnResult = true
                };

                // Paging starts at index 0 in steps of 500, and each call returns the fields from its
                // StartIndex on (FetchFieldMetaAsync pages the rest itself). For example, 1200
                // fields come back as 1200, 700 and 200, and the loop stops after the third call.
                var startIndex = 0;
                var pageSize = 500;
                var all = new Dictionary<string, DynamicBackup.MetaFieldDto>(StringComparer.OrdinalIgnoreCase);

                // page through the field metadata until a short page comes back
                while (true)
                {
                    var body = new ApiRequestBody
                    {
                        Parameters = baseBody.Parameters,
                        ReturnResult = true,
                        StartIndex = startIndex,
                        length = pageSize
                    };

                    // Every page calls the same stored-procedure endpoint. A null response counts
                    // as an empty page and ends the loop.
                    var page = await dynamicBackup.FetchFieldMetaAsync("/CSSAPI/v2/SP/971D6089-828F-46D3-951F-7BF1387C5728/Exec", body)
                               ?? new List<DynamicBackup.MetaFieldDto>();

                    if (page.Count == 0)
                        break;

                    foreach (var meta in page)
                    {
                        // Fields are merged by FieldKey, so a later page overwrites an earlier
                        // entry with the same key ignoring case, and empty keys are dropped.
                        var key = FieldKey(meta);
                        if (!string.IsNullOrEmpty(key))
                            all[key] = meta;
                    }

                    // A short page ends the loop. When the total is an exact multiple of 500, e.g.
                    // 1000, a third request returns 0 and the check above stops it.
                    if (page.Count < pageSize)
                        break;

                    startIndex += pageSize;
                }

                // Fields keeps the merged metadata, and the columns below are built from it.
                Fields = all.Values.ToList();

                foreach (var field in Fields)
                {
                    // The field name falls back from FieldName to DataKey to an empty string. The
                    // label tries DisplayName first, and Options become the value list.
                    Columns.Add(new ColumnDef
                    {
                        Field = field.FieldName ?? field.DataKey ?? string.Empty,
                        Label = field.DisplayName ?? field.FieldName ?? field.DataKey ?? string.Empty,
                        Type = MapToQBType(field.DataType, field.FieldType),
                        Values = field.Options
                    });
                }
            }
        }

        private static Syncfusion.Blazor.QueryBuilder.ColumnType MapToQBType(string? dataType, string? fieldType)
        {
            // Blank or null data types map to String.
            if (string.IsNullOrWhiteSpace(dataType))
                return Syncfusion.Blazor.QueryBuilder.ColumnType.String;

            // Lower-casing makes "INT" and "Int" match. Any type not listed, such as "nvarchar" or
            // "picklist", maps to String.
            switch (dataType.ToLowerInvariant())
            {
                case "int":
                case "bigint":
                case "number":
                case "double":
                case "smallint":
                case "currency":
                case "tinyint":
                case "decimal":
                case "float":
                    return Syncfusion.Blazor.QueryBuilder.ColumnType.Number;
                case "bit":
                case "boolean":
                case "bool":
                    return Syncfusion.Blazor.QueryBuilder.ColumnType.Boolean;
                case "datetime":
                case "date":
                case "timestamp":
                    return Syncfusion.Blazor.QueryBuilder.ColumnType.Date;
                default:
                    return Syncfusion.Blazor.QueryBuilder.ColumnType.String;
            }
        }

        private async Task ClearFilters()
        {
            // 1) Tell the QB to THROW OUT the current state (not just clear)
            if (QueryBuilderRef is not null)
            {
                // This actually blows away the internal QB state
                QueryBuilderRef.SetRules(new List<RuleModel>(), "and", false, false);
            }

            // 2) Drop the in-memory copy you have for saved filters
            _savedFilters?.Clear();

            // 3) Persist the cleared state to disk so the next open is clean
            if (SelectedRow != null && !string.IsNullOrWhiteSpace(SelectedRow.JobId))
            {
                var folder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    "FenviLix",
                    "Settings"
                );

                // Uses the same file pattern as SaveJob for the selected row's JobId; a missing
                // folder has no files.
                var files = !Directory.Exists(folder) ? Array.Empty<string>() : Directory.GetFiles(
                    folder,
                    $"backup_schedule_config-{SelectedRow.JobId}-*.json"
                );

                if (files.Length > 0)
                {
                    // Picks the file with the latest write time when several match.
                    var path = files.OrderByDescending(File.GetLastWriteTime).First();
                    var json = await File.ReadAllTextAsync(path);
                    var settings = System.Text.Json.JsonSerializer.Deserialize<BackupScheduleSettings>(json)
                                  ?? new BackupScheduleSettings();
                    // Only the Filters map is emptied; every other setting is written back as it
                    // was read.
                    settings.Filters?.Clear();

                    var opts = new JsonSerializerOptions { WriteIndented = true };
                    await File.WriteAllTextAsync(path, JsonSerializer.Serialize(settings, opts));
                    Console.WriteLine("Filters cleared for job " + SelectedRow.JobId);
                }

            }

            // UI housekeeping
            ShowFilterPopup = false;
            // The popup is closed before the toast is shown through the page's showCustomToast
            // JavaScript function.
            await InvokeAsync(StateHasChanged);
            await JS.InvokeVoidAsync("showCustomToast", "Filters cleared for job");
        }
        private async Task ApplyFilters()
        {
            // Does nothing without a bound query builder. Otherwise it loads the saved settings of
            // Id, the job id stored by the last SaveJob.
            if (QueryBuilderRef is null) return;

            // Load the saved settings of the selected job
            await LoadJobSettings(Id);
        }

        private async Task SaveAndApplyFilters()
        {
            if (QueryBuilderRef is null) return;

            // filtersOnly skips the empty-table check, but SaveJob still validates, resets the
            // form and reloads the grid; the toast shows only when validation let it save.
            await SaveJob(filtersOnly: true);

            if (!ShowValidationDialog)
                await JS.InvokeVoidAsync("showCustomToast", "Filters saved.");
        }

        private Task<List<FieldMeta>?> GetFieldsMockAsync(string entity)
        {

            // Returns the same five fixed fields for any entity argument, without a request.
            var fields = new List<FieldMeta>
            {
                new() { FieldName = "ID",        DisplayName = "ID",        DataType = "int" },
                new() { FieldName = "Title",     DisplayName = "Title",     DataType = "string" },
                new() { FieldName = "Status",    DisplayName = "Status",    DataType = "picklist", PicklistValues = new List<string> {"Open", "Closed", "Pending"} },
                new() { FieldName = "CreatedOn", DisplayName = "Created On", DataType = "datetime" },
                new() { FieldName = "IsActive",  DisplayName = "Is Active", DataType = "boolean" }
            };
            // Wrapped in an already completed task, so callers can await it like the metadata
            // calls.
            return Task.FromResult<List<FieldMeta>?>(fields);
        }

        private async Task ApplySavedFiltersForCurrentAsync()
        {
            // Nothing is applied when no saved filters are loaded.
            if (_savedFilters is null)
                return;

            // Wait until the QB exists
            if (QueryBuilderRef is null)
            {
                // A re-render followed by a yield gives the component one chance to bind
                // QueryBuilderRef. If it is still unbound, the method gives up.
                await InvokeAsync(StateHasChanged);
                await Task.Yield();
                if (QueryBuilderRef is null)
                    return; // QB still not ready
            }

            // Same key rule SaveJob uses when storing rules: the dropdown value, or "global" when
            // blank.
            var key = string.IsNullOrWhiteSpace(selectedEntityIDropdown) ? "global" : selectedEntityIDropdown;

            // A missing or blank entry leaves the builder's current rules untouched.
            if (!_savedFilters.TryGetValue(key, out var savedJson) || string.IsNullOrWhiteSpace(savedJson))
                return;

            // --- Deserialize into a ROOT with Condition + Rules ---
            var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            // The rules are first read as a root object with Condition and Rules, matching
            // property names without case; a shape that does not fit reads as null.
            QueryBuilderRule? rootRule = null;
            try { rootRule = JsonSerializer.Deserialize<QueryBuilderRule>(savedJson, opts); } catch (JsonException) { }

            // Support a JSON that is JUST an array (legacy shape)
            if (rootRule is null)
            {
                // If that yields null, the text is read as a bare rule array and wrapped in an
                // "and" root when non-empty.
                List<RuleModel>? maybeArray = null;
                try { maybeArray = JsonSerializer.Deserialize<List<RuleModel>>(savedJson, opts); } catch (JsonException) { }
                if (maybeArray is { Count: > 0 })
                {
                    rootRule = new QueryBuilderRule { Condition = "and", Rules = maybeArray };
                }
            }

            // Fallback (tolerates shape differences)
            if (rootRule is null)
            {
                // As a last attempt ToQueryBuilderRule walks the raw JSON. Any exception there returns
                // without changing the builder.
                try
                {
                    using var doc = JsonDocument.Parse(savedJson);
                    var root = doc.RootElement;
                    rootRule = ToQueryBuilderRule(root);
                }
                catch
                {
                    return;
                }
            }

            // Normalize any stray strings across the rule tree
            NormalizeRuleTree(rootRule);

            // Apply to the root of the builder rather than replacing the whole instance
            string effectiveCondition = string.IsNullOrWhiteSpace(rootRule.Condition) ? "and" : rootRule.Condition!;
            // A blank condition becomes "and" and null rules become an empty list before they
            // reach SetRules.
            var effectiveRules = rootRule.Rules ?? new List<RuleModel>();

            // Sets the rules and condition on the existing builder instance.
            QueryBuilderRef.SetRules(effectiveRules, effectiveCondition, default, false);
            await InvokeAsync(StateHasChanged);
        }

        // ---- hydration/normalization helpers ----

        private static void NormalizeRuleTree(QueryBuilderRule? root)
        {
            // Fix runs on each rule and recurses into nested groups, so every level of the tree is
            // normalized.
            void Fix(RuleModel r)
            {
                var field = AnyToString(r.Field);
                // Field and Type are replaced whenever AnyToString returns non-null. Operator is
                // replaced only when non-blank, so an empty operator string keeps the original
                // value.
                if (field != null)
                    r.Field = field;

                var type = AnyToString(r.Type);
                if (type != null)
                    r.Type = type;

                var op = AnyToString(r.Operator);
                if (!string.IsNullOrWhiteSpace(op))
                    r.Operator = op;

                // Value may come as string/primitive/array; coerce it gently:
                r.Value = NormalizeValue(r.Value);

                // Recurse into nested groups
                if (r.Rules is not null)
                    foreach (var c in r.Rules) Fix(c);
            }

            // A null root or an empty rule list leaves nothing to normalize.
            if (root?.Rules is null || root.Rules.Count == 0) return;

            foreach (var r in root.Rules)
                Fix(r);
        }
    }
}
