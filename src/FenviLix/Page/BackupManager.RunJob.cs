/*
 * Code-behind for the backup settings page: it tracks which tables are selected, loads filter
 * columns into a query builder, and turns the current job into a schedule request. Entities, saved
 * jobs and history load once, after the first render. Running a job first looks for a saved
 * settings file for the selected grid row and falls back to building settings from the form. The
 * result then goes through BuildEntitiesPayload and optional cron generation before it is posted
 * as JSON, and history is reloaded afterwards. Selection exists in two shapes, API-name strings
 * and EntityItem objects, which the two Sync methods keep aligned.
 */
using FenviLix.Models;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.QueryBuilder;
using Syncfusion.Blazor.SplitButtons;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using static System.Net.WebRequestMethods;
using Button = Microsoft.Maui.Controls.Button;
using DateTime = System.DateTime;
using File = System.IO.File;
using Path = System.IO.Path;

namespace FenviLix.Page
{
    public partial class BackupManager : ComponentBase
    {
        /// <summary>
        /// Set to true on the first render, just before the initial loading starts.
        /// </summary>
        public bool IsEnableTab { get; set; } = false;
        /// <summary>
        /// True when either selection shape holds at least one item; a null list counts as empty
        /// because a lifted comparison with null yields false.
        /// </summary>
        private bool HasSelection => (selectedIds?.Count > 0) || (selectedEntities?.Count > 0);

        // Cierra el modal de éxito
        private void CloseSuccessDialog()
        {
            ShowSuccessDialog = false;
        }
        private BackupSettings CurrentJob { get; set; }
        /// <summary>
        /// True only for a job with no Id while the licence flag is anything other than "No"; a
        /// missing manifest or flag is not "No", so a new job is then locked too.
        /// </summary>
        private bool AutoLocked =>
            string.IsNullOrWhiteSpace(Id) &&
            !string.Equals(AppState?.Manifest?.BackupManagerComponent, "No", StringComparison.OrdinalIgnoreCase);
        private bool ShowFilterPopup { get; set; } = false;
        /// <summary>
        /// Only an explicit "No" (any case) makes this false, so a null manifest counts as valid;
        /// HasLicense is stricter and needs an explicit "Yes".
        /// </summary>
        private bool IsLicenseValid =>
            !string.Equals(AppState?.Manifest?.BackupManagerComponent, "No", StringComparison.OrdinalIgnoreCase);
        /// <summary>
        /// True if the backup-type selection holds RunAuto in any case, or the current job is
        /// flagged automatic; a null selection or a null job adds false instead of throwing.
        /// </summary>
        private bool IsAutomaticSelected =>
            (selectedBackUpIds?.Any(s => s.Equals(RunAuto, StringComparison.OrdinalIgnoreCase)) ?? false)
            || (CurrentJob?.isAutomatic ?? false);

        /// <summary>
        /// Entering the second tab (index 1) starts a fresh job unless an existing one is being
        /// edited; every tab change then retitles the page and the third breadcrumb.
        /// </summary>
        private void OnTabChanged(SelectEventArgs args)
        {
            activeTabIndex = args.SelectedIndex;

            // Cuando el usuario entra al segundo tab
            if (args.SelectedIndex == 1 && !IsEditingExistingJob)
            {
                CreateNewJob();
            }

            // An index outside TabTitles falls back to a one-based label, so index 4 with three
            // titles gives "Tab 5".
            DynamicTitle = activeTabIndex >= 0 && activeTabIndex < TabTitles.Length
                ? TabTitles[activeTabIndex]
                : $"Tab {activeTabIndex + 1}";

            // Slots 0 and 1 hold the fixed breadcrumbs, so slot 2 is the tab title: it is appended
            // the first time and replaced after that, which keeps the list at three items.
            if (Breadcrumbs.Count >= 3)
                Breadcrumbs[2] = new BreadcrumbItem { Text = DynamicTitle, Url = string.Empty };
            else
                Breadcrumbs.Add(new BreadcrumbItem { Text = DynamicTitle, Url = string.Empty });

            StateHasChanged();
        }

        private async Task OnTableChanged(ChangeEventArgs<string, EntityItem> args)
        {
            // Keeps the previous dropdown value when the event or its value is null.
            selectedEntityIDropdown = args?.Value ?? selectedEntityIDropdown;

            // Prefers the name resolved from the chosen item; without item data the dropdown value
            // itself is used as the table name.
            var apiName = args?.ItemData is not null
                ? ResolveApiOrTblName(args.ItemData)
                : selectedEntityIDropdown;          // fallback

            if (string.IsNullOrWhiteSpace(apiName)) return;

            // versión primero (aísla race conditions)
            var version = ++_qbVersion;

            // Columns and rules are cleared before the fetch so rules from the previous table are
            // not left standing against a different column set.
            Columns = new List<ColumnDef>();
            QueryBuilderRef?.SetRules(new List<RuleModel>(), "and", false, false);

            // espera a traer las columnas
            await BuildQueryBuilderColumnsAsync(apiName);

            // Each call takes its own number from the counter; if another table is picked while
            // columns load, the later call holds the newer number, so the earlier one returns
            // without rendering.
            if (version != _qbVersion) return;          // cambio de tabla durante el fetch

            StateHasChanged();
        }

        /// <summary>
        /// Runs once the query builder reports it was created, so saved filters are applied to a
        /// component that already exists.
        /// </summary>
        private async Task OnQueryBuilderCreated()
        {
            await ApplySavedFiltersForCurrentAsync();
        }


        /// <summary>
        /// Rebuilt on every read: items of the "Entities" group whose Api is in selectedIds
        /// (case-insensitive), mapped to EntityItem. Each access reruns the query and returns a new
        /// list.
        /// </summary>
        private List<EntityItem> SelectedEntityObjects =>
        selectItems
            .Where(p => selectedIds.Contains(p.Api, StringComparer.OrdinalIgnoreCase)
                     && p.Group == "Entities")
            .Select(p => new EntityItem
            {
                EntityName = p.Display,
                EntityNameForAPI = p.Api
            })
            .ToList();

        private void ShowLicenseDialog()
        {
            isLicenseDialogVisible = true;
        }

        private void CloseLicenseDialog()
        {
            isLicenseDialogVisible = false;
        }
        /// <summary>
        /// Only records the row and opens the confirmation; files are removed in
        /// ConfirmDeleteAsync.
        /// </summary>
        private void ConfirmDeleteJob(BackupSettings row)
        {
            JobToDelete = row;
            ShowDeleteConfirmation = true;
        }
        /// <summary>
        /// Files are deleted only when a row is pending, but the dialog always closes and the jobs
        /// grid always reloads.
        /// </summary>
        private async Task ConfirmDeleteAsync()
        {
            if (JobToDelete != null)
            {
                await DeleteJobConfigFilesAsync(JobToDelete);
                JobToDelete = null;
            }
            ShowDeleteConfirmation = false;
            await LoadBackupGridview();
            await InvokeAsync(StateHasChanged);
        }
        private void OpenDeleteConfirmation(BackupSettings row)
        {
            JobToDelete = row;
            ShowDeleteConfirmation = true;
        }
        /// <summary>
        /// Clearing the pending row means a later ConfirmDeleteAsync deletes nothing.
        /// </summary>
        private void CancelDelete()
        {
            ShowDeleteConfirmation = false;
            JobToDelete = null;
        }
        /// <summary>
        /// With no table chosen yet, the first filtered entity becomes the selection, and its
        /// columns load before saved filters are applied.
        /// </summary>
        private async Task OnFilterDialogOpened()
        {
            // ⬇️ Si AÚN no hay tabla seleccionada, toma la primera disponible
            // y repite la misma aplicación de filtros que OnTableChanged
            if (string.IsNullOrWhiteSpace(selectedEntityIDropdown))
            {
                if (Filtered?.Count > 0)
                {
                    // Escoge la primera entidad
                    selectedEntityIDropdown = Filtered.First().EntityNameForAPI;
                }
            }

            if (!string.IsNullOrWhiteSpace(selectedEntityIDropdown))
            {
                // Matches the selection by API name or display name, then loads that entry's
                // EntityName; a grouped name such as "Sales - Orders" becomes "Orders" after the
                // split on '-' and the trim. A view's label ("vwAbc - Abc") stays whole, and
                // BuildQueryBuilderColumnsAsync keeps its view name.
                var apiName = Filtered?.FirstOrDefault(f => f.EntityNameForAPI == selectedEntityIDropdown
                                                         || f.EntityNameDisplay == selectedEntityIDropdown)?.EntityName;

                // Normaliza si venía como "Group-Tabla"
                if (!string.IsNullOrWhiteSpace(apiName) && apiName.Contains('-') && !apiName.StartsWith("vw", StringComparison.OrdinalIgnoreCase))
                    apiName = apiName.Split('-').Last().Trim();

                if (!string.IsNullOrWhiteSpace(apiName))
                {
                    await BuildQueryBuilderColumnsAsync(apiName);
                }
            }

            // Yields once before applying saved filters, so pending UI work can run first.
            await Task.Yield();
            await ApplySavedFiltersForCurrentAsync();
        }
        /// <summary>
        /// Starts with two fixed entries; OnTabChanged adds and maintains the third.
        /// </summary>
        private List<BreadcrumbItem> Breadcrumbs { get; } = new()
        {
            new BreadcrumbItem { Text = "Backup Jobs", Url = "/Settings" },
            new BreadcrumbItem { Text = "Settings", Url = "/Settings" }
        };

        /// <summary>
        /// Flattens only the top-level properties of the log JSON into name and display-text pairs.
        /// A parse error, a root that is not an object, or a repeated property name (ToDictionary
        /// throws on duplicates) leaves parsedLog null.
        /// </summary>
        private void ParseSelectedLog()
        {
            try
            {
                using var doc = JsonDocument.Parse(selectedLogContent);
                parsedLog = doc.RootElement.EnumerateObject()
                               .ToDictionary(prop => prop.Name, prop => FormatValue(prop.Value));
            }
            catch
            {
                parsedLog = null;
            }
        }
        /// <summary>
        /// Booleans become "Yes"/"No" and null becomes a dash; numbers keep their raw JSON text, so
        /// 1.50 stays "1.50", and objects or arrays show as JSON.
        /// </summary>
        private string FormatValue(JsonElement value)
        {
            return value.ValueKind switch
            {
                JsonValueKind.String => value.GetString(),
                JsonValueKind.Number => value.ToString(),
                JsonValueKind.True => "Yes",
                JsonValueKind.False => "No",
                JsonValueKind.Null => "—",
                _ => value.ToString() // Para objetos, arrays, etc.
            };
        }

        // selected folder
        public string OutputFolder { get; set; }
        [Inject] private IJSRuntime JS { get; set; }
        private bool IsNewJob => string.IsNullOrWhiteSpace(Id);
        /// <summary>
        /// A null manifest or flag gives false here, while IsLicenseValid gives true for the same
        /// state.
        /// </summary>
        private bool HasLicense =>
                (string.Equals(AppState?.Manifest?.BackupManagerComponent,
                        "Yes",
                        StringComparison.OrdinalIgnoreCase));
        private void ToggleSchedulePanel()
    => ShowSchedulePanel = !ShowSchedulePanel;

        private DateTime? ExpireDate { get; set; }
        private bool IsExpire { get; set; }
        private string SelectedTable { get; set; }
        private TimeSpan? SelectedTime { get; set; }
        public bool IsAutomaticToggle { get; set; }
        private string SelectedFrequencies { get; set; }
        private int RepeatEvery { get; set; } = 1;
        /// <summary>
        /// A null toggle state maps to false. Clearing selectedBackUpIds removes any RunAuto
        /// choice, so IsAutomaticSelected then depends only on CurrentJob.
        /// </summary>
        private async Task Change(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            IsAutomatic = args.Checked ?? false;
            IsAutomaticToggle = args.Checked ?? false;
            // Limpia selección manual para que la UI quede coherente
            selectedBackUpIds = Array.Empty<string>();
        }
        /// <summary>
        /// Inverse mapping: checked means run now, so IsAutomatic becomes false; unchecked or null
        /// gives true.
        /// </summary>
        private async Task ChangeManually(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            // true  -> ejecutar ahora (manual)
            // false -> dejarlo “programado”
            IsAutomatic = !(args.Checked == true);
            IsAutomaticToggle = !(args.Checked == true);
        }
        /// <summary>
        /// Derives the string selection from the objects, dropping blank API names and
        /// case-insensitive duplicates; the first spelling wins, so "ACCT" and "acct" yield just
        /// "ACCT".
        /// </summary>
        private void SyncIdsFromObjects()
        {
            selectedIds = (selectedEntities ?? new())
                .Where(e => !string.IsNullOrWhiteSpace(e?.EntityNameForAPI))
                .Select(e => e.EntityNameForAPI)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList() ?? new();
        }

        /// <summary>
        /// Rebuilds the objects in the order of the loaded entity list, not of selectedIds. Ids
        /// absent from entities are dropped, and with no entities loaded the selection is emptied.
        /// </summary>
        private void SyncObjectsFromIds()
        {
            if (entities is null || entities.Count == 0)
            {
                selectedEntities = new();
                return;
            }

            var set = new HashSet<string>(selectedIds ?? new(), StringComparer.OrdinalIgnoreCase);

            selectedEntities = entities
                .Where(e => !string.IsNullOrWhiteSpace(e.EntityNameForAPI)
                         && set.Contains(e.EntityNameForAPI))
                .Select(e => new EntityItem
                {
                    EntityName = e.EntityName,
                    EntityNameForAPI = e.EntityNameForAPI
                })
                .ToList();
        }
        /// <summary>
        /// hasInitialized keeps the loading sequence from running more than once, even if
        /// firstRender were reported again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && !hasInitialized)
            {
                hasInitialized = true;
                IsEnableTab = true;
                await LoadEntitiesAndViews();
                await LoadBackupGridview();
                await LoadBackupHistory();
                BackupTypeOptions = new List<BackupType>
                {
                    new BackupType { Text = RunAuto, Code = RunAuto },
                    new BackupType { Text = RunManual, Code = RunManual }
                };
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Resolves settings, runs them through RunBackupJob, then reloads history and refreshes
        /// the history grid only if it has been rendered.
        /// </summary>
        private async Task ScheduleJob()
        {
            var cfg = await ResolveActiveConfigOrNullAsync();

            // Null means no saved file was found for the selected row and no table is picked in
            // the form.
            if (cfg is null)
            {
                statusMessage = "No hay configuración para ejecutar (ni guardada ni en el formulario).";
                await JS.InvokeVoidAsync("showCustomToast", statusMessage);
                return;
            }

            // Ejecutar con la misma lógica
            await RunBackupJob(cfg);
            await LoadBackupHistory();
            if (BackupGridHistory != null)
                await BackupGridHistory.Refresh();
            StateHasChanged();
        }

        private async Task<BackupScheduleSettings?> ResolveActiveConfigOrNullAsync()
        {
            // Settings files sit in a fixed subfolder of the user's Documents; CreateDirectory
            // does nothing when the folder exists, so the lookup below always has a folder to
            // search.
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FenviLix", "Settings");
            Directory.CreateDirectory(folder);

            // 1) Intentar leer del disco si ya existe para el Id seleccionado
            BackupScheduleSettings? savedCfg = null;

            if (SelectedRow is not null)
            {
                // The settings file is found by the row's JobId as text.
                var fileBaseName = Convert.ToString(SelectedRow.JobId);
                var latestPath = GetLatestPathForJob(folder, fileBaseName);

                if (!string.IsNullOrWhiteSpace(latestPath) && File.Exists(latestPath))
                {
                    var json = await File.ReadAllTextAsync(latestPath);
                    // A file holding the JSON literal null deserializes to null and falls through
                    // to the form path.
                    savedCfg = JsonSerializer.Deserialize<BackupScheduleSettings>(json);
                }
            }

            // A saved file always wins over what the form currently shows.
            if (savedCfg is not null)
                return savedCfg;

            // 2) No hay archivo (o no hay seleccionado): construir desde el formulario
            if (SelectedEntityObjects is null || SelectedEntityObjects.Count == 0)
            {
                // No hay al menos una tabla => no podemos ejecutar
                return null;
            }

            // JobId reuses the selected row's Id or gets a new GUID as 32 hex digits; a blank
            // JobName becomes "AdHoc-" plus the local time as yyyyMMdd_HHmmss.
            var cfg = new BackupScheduleSettings
            {
                JobId = SelectedRow?.JobId ?? Guid.NewGuid().ToString("N"),
                Entities = SelectedEntityObjects,
                IsAutomatic = this.IsAutomaticToggle,
                Name = string.IsNullOrWhiteSpace(JobName)
                    ? $"AdHoc-{DateTime.Now:yyyyMMdd_HHmmss}"
                    : JobName,
                Frequency = SelectedFrequencies,
                Time = SelectedTime,
                Days = selectedDays ?? new(),
                Months = selectedMonths ?? new(),
                StartDate = this.SelectedStartDate,
                IsExpire = IsExpire,
                ExpireDate = ExpireDate,
                Outputfolder = selectedBackupFolder,
                SelectBackupType = selectedBackUpIds ?? Array.Empty<string>(),
                Filters = new(StringComparer.OrdinalIgnoreCase)
            };

            // Incluir el filtro visible actualmente (si hay QueryBuilderRef)
            if (QueryBuilderRef is not null)
            {
                // Only the filter on screen is captured, as serialized rules, keyed by the
                // dropdown's table name, or by "global" when no table is chosen.
                var key = string.IsNullOrWhiteSpace(selectedEntityIDropdown)
                    ? "global"
                    : selectedEntityIDropdown;

                var rules = QueryBuilderRef.GetRules();
                cfg.Filters[key] = JsonSerializer.Serialize(rules);
            }

            return cfg;
        }

        private async Task RunBackupJob(BackupScheduleSettings cfg)
        {
            // The request always goes to a fixed port on the local machine; AppState's base URL
            // and token travel inside the body.
            const string endpoint = "http://localhost:5133/api/schedule-job";

            // --- 1) valida que hay al menos una tabla en la config
            if (cfg?.Entities is null || cfg.Entities.Count == 0)
            {
                statusMessage = "Selecciona al menos una tabla para ejecutar el backup.";
                await JS.InvokeVoidAsync("showCustomToast", statusMessage);
                return;
            }

            try
            {
                var baseUrl = AppState.BaseUrl;
                var token = AppState.Token;

                // --- 2) arma el payload de entidades con sus filtros
                var entitiesPayload = BuildEntitiesPayload(cfg);

                // Manual jobs send a null cron expression. Automatic ones derive it from
                // frequency, time and days only; months are sent but take no part in the cron.
                string? cronExpression = null;
                if (cfg.IsAutomatic)
                {
                    cronExpression = GenerateCronExpression(cfg.Frequency, cfg.Time, cfg.Days);
                }

                // --- 3) request usando SOLO datos de la config (sin UI)
                var request = new JobRequest
                {
                    jobName = "BackUpMetadataJob",
                    jobGroup = "DynamicJobs",
                    triggerName = $"BackUpTrigger-{cfg.JobId}",
                    triggerGroup = "TriggerGroup1",
                    cronExpression = cronExpression,
                    Baseurl = baseUrl,
                    token = token,
                    entities = entitiesPayload,
                    isAutomatic = cfg.IsAutomatic,
                    time = cfg.Time,
                    days = cfg.Days ?? new(),
                    months = cfg.Months ?? new(),
                    startDate = cfg.StartDate,
                    expireDate = cfg.ExpireDate,
                    outputFolder = cfg.Outputfolder
                };


                using var client = new HttpClient();
                var json = JsonSerializer.Serialize(request, new JsonSerializerOptions { WriteIndented = true });
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await client.PostAsync(endpoint, content);
                if (response.IsSuccessStatusCode)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    statusMessage = $"Job successfully scheduled: {result}";
                    // The toast shows fixed text, while the service's reply is kept only in
                    // statusMessage.
                    await JS.InvokeVoidAsync("showCustomToast", $"Job successfully scheduled: Job scheduled (replaced if existed)");
                }
                else
                {
                    statusMessage = $"Error: {response.StatusCode}";
                    await JS.InvokeVoidAsync("showCustomToast", statusMessage);
                }
            }
            catch (Exception ex)
            {
                // Detecta error de conexión (cualquiera de estos mensajes en inglés y español)
                string message;
                // Connection failures are detected by phrases in the exception message; any other
                // error is shown with an "Exception:" prefix.
                if (ex.Message.Contains("Connection refused", StringComparison.OrdinalIgnoreCase) ||
                    ex.Message.Contains("No connection", StringComparison.OrdinalIgnoreCase) ||
                    ex.Message.Contains("Unable to connect", StringComparison.OrdinalIgnoreCase))
                {
                    message = "You need to install and start the BackupManager Service before execute jobs.";
                }
                else
                {
                    message = $"Exception: {ex.Message}";
                }
                statusMessage = message;
                await JS.InvokeVoidAsync("showCustomToast", message);
            }
        }
        /// <summary>
        /// Tables come from the first non-empty source: the config, then the form's selection
        /// objects, then selectedEntities. A source is used even if all its API names are blank,
        /// which leaves the payload empty.
        /// </summary>
        private List<object> BuildEntitiesPayload(BackupScheduleSettings cfg)
        {
            // 1) Base desde config; si Entities viene vacío intenta con UI; si también vacío, usa ids
            List<(string Display, string Api)> baseItems = new();

            if (cfg?.Entities is not null && cfg.Entities.Count > 0)
            {
                baseItems.AddRange(
                    cfg.Entities
                       .Where(e => !string.IsNullOrWhiteSpace(e?.EntityNameForAPI))
                       .Select(e => (e.EntityName, e.EntityNameForAPI))
                );
            }
            else if (SelectedEntityObjects is not null && SelectedEntityObjects.Count > 0)
            {
                baseItems.AddRange(
                    SelectedEntityObjects
                       .Where(e => !string.IsNullOrWhiteSpace(e?.EntityNameForAPI))
                       .Select(e => (e.EntityName, e.EntityNameForAPI))
                );
            }
            else if (selectedEntities is not null && selectedEntities.Count > 0)
            {
                baseItems.AddRange(
                    selectedEntities
                       .Where(e => !string.IsNullOrWhiteSpace(e?.EntityNameForAPI))
                       .Select(e => (e.EntityName, e.EntityNameForAPI))
                );
            }

            // 2) Dedup por API, preservando el Display
            var entities = baseItems
                .GroupBy(t => t.Api, StringComparer.OrdinalIgnoreCase)
                .Select(g => new { EntityName = g.First().Display, EntityNameForAPI = g.Key })
                .ToList();

            // Duplicates by API name in any case collapse to the first display name and key, e.g.
            // ("Orders","ord") and ("Pedidos","ORD") give one entry named Orders with key "ord".
            // With no tables left, filters are never built.
            if (entities.Count == 0)
                return new List<object>();

            // 3) Filtros por entidad
            var filtersPayloadMap = BuildFiltersForSelectedEntities();

            // Filters come from BuildFiltersForSelectedEntities, not from cfg.Filters. Each table
            // takes its own filter, else the "global" one, else null.
            var payload = entities
                .Select(e =>
                {
                    MetaFilterRequest filter = null;
                    if (!filtersPayloadMap.TryGetValue(e.EntityNameForAPI, out filter))
                    {
                        filtersPayloadMap.TryGetValue("global", out filter);
                    }

                    // Mantener orden posicional lógico (EntityName primero)
                    return (object)new
                    {
                        EntityName = e.EntityName,
                        EntityNameForAPI = e.EntityNameForAPI,
                        Filter = filter // null si no hay filtros
                    };
                })
                .ToList();

            return payload;
        }

        /// <summary>
        /// Replaces the whole entity list that SyncObjectsFromIds matches against.
        /// </summary>
        public async Task LoadEntities()
        {
            entities = await dynamicBackup.GetEntityItemsAsync("/CSSAPI/v2/EntityList");
        }

        /// <summary>
        /// Loads the view list from its own endpoint, separately from the entity list.
        /// </summary>
        public async Task LoadEntitiesViews()
        {
            entitiesviews = await dynamicBackup.GetEntityViewsAsync("/CSSAPI/v2/Views/ViewList");
        }

        private async Task RunBackupNow()
        {
        }
    }
}
