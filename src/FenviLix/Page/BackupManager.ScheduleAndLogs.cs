/*
 * Loads a backup job's saved schedule settings from JSON files in the user's Documents folder and
 * fills the page's form fields, backup-type selection and entity filters from them. It also builds
 * cron schedule strings, schedules a job only when the automatic settings are complete, handles
 * the backup-type and entity multi-select changes, and opens backup log or log-detail files in a
 * dialog for a clicked date. Several methods pick one file among many by a date or timestamp taken
 * from the file name, or by last write time. Loading fills the entity list first, then the grid,
 * so the selected entity and saved filters can be applied.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using FenviLix.Models;
using FenviLix.Service;
using FenviLix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Maui.Controls;
using Syncfusion.Blazor.DropDowns;

namespace FenviLix.Page;

public partial class BackupManager : ComponentBase
{
    // PARA CARGAR EL BACKEP MANAGE CUANDO SE DA CLICK EN EL HISTORIAL
    private async Task LoadJobSettings(string jobId)
    {
        // Carpeta donde guardas los jsons (puede cambiar según tu flujo)
        var jsonDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FenviLix", "Settings");

        if (string.IsNullOrWhiteSpace(jobId) || !Directory.Exists(jsonDirPath))
            return;

        jobId = jobId.Trim();

        // 1) Preferido: match estricto por jobId en el filename
        //    Soporta tanto "...config-19.json" como "...config-19-YYYYMMDD_HHMMSS.json"
        string? latestPath = Directory.EnumerateFiles(jsonDirPath, $"backup_schedule_config-{jobId}-*.json", SearchOption.TopDirectoryOnly)
            .Concat(Directory.EnumerateFiles(jsonDirPath, $"backup_schedule_config-{jobId}.json", SearchOption.TopDirectoryOnly))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray()
            is { Length: > 0 } all
            ? all.OrderByDescending(p => File.GetLastWriteTimeUtc(p)).FirstOrDefault()
            : null;

        // 2) Fallback: si no existe un archivo por jobId, toma el más reciente general
        if (latestPath is null)
        {
            // This fallback takes the newest config of any job, so the form can be filled from
            // whichever job was saved last.
            var any = Directory.EnumerateFiles(jsonDirPath, "backup_schedule_config-*.json", SearchOption.TopDirectoryOnly)
                .ToArray();
            if (any.Length == 0)
                return;

            latestPath = any.OrderByDescending(p => File.GetLastWriteTimeUtc(p)).FirstOrDefault();
        }

        if (latestPath is null || !File.Exists(latestPath))
            return;

        var jsonText = await File.ReadAllTextAsync(latestPath);
        var settings = JsonSerializer.Deserialize<BackupScheduleSettings>(jsonText);
        if (settings is null)
            return;
        
        JobName = settings.Name;

        // Llenar propiedades de la UI
        selectedEntities = settings.Entities ?? new();
        SelectedFrequencies = settings.Frequency;
        SelectedTime = settings.Time;
        selectedDays = settings.Days ?? new();
        RepeatEvery = settings.RepeatEvery;
        selectedMonths = settings.Months ?? new();
        SelectedStartDate = settings.StartDate;
        ExpireDate = settings.ExpireDate;
        selectedBackupFolder = settings.Outputfolder;

        // Stored labels "run manually" and "run automatically", in any letter case, become
        // RunManual and RunAuto. Other non-blank values pass through trimmed. Duplicates are
        // removed only after this mapping.
        selectedBackUpIds = (settings.SelectBackupType ?? Array.Empty<string>())
            .Where(s => !string.IsNullOrWhiteSpace(s))
            .Select(s => s.Trim())
            .Select(s =>
                s.Equals("run manually", StringComparison.OrdinalIgnoreCase) ? RunManual :
                s.Equals("run automatically", StringComparison.OrdinalIgnoreCase) ? RunAuto :
                s)
            .Distinct(StringComparer.Ordinal)
            .ToArray();
        // _savedFilters is assigned here so it is already set when the filter step at the end of
        // this method runs.
        _savedFilters = settings.Filters;

        // Derivar Ids del multiSelectSource
        selectedIds = selectedEntities
            .Where(e => !string.IsNullOrWhiteSpace(e?.EntityNameForAPI))
            .Select(e => e.EntityNameForAPI)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        // Actualiza la grilla y selecciona el primer Entity para abrir el modal correctamente
        UpdateFilteredEntities();
        if (Filtered?.Count > 0)
        {
            // A dropdown value that is still in the filtered grid is kept, compared
            // case-insensitively; otherwise the first filtered entity is used.
            if (string.IsNullOrWhiteSpace(selectedEntityIDropdown) ||
                !Filtered.Any(f => f.EntityNameForAPI.Equals(selectedEntityIDropdown, StringComparison.OrdinalIgnoreCase)))
            {
                selectedEntityIDropdown = Filtered.First().EntityNameForAPI;
            }

            selectedEntityId = selectedEntityIDropdown;

            // Columns are built for the chosen entity before its saved filters are applied.
            await BuildQueryBuilderColumnsAsync(selectedEntityId);
            await ApplySavedFiltersForCurrentAsync();
        }

    }

    /// <summary>
    /// Builds a seconds-first cron string; frequency must match "Daily", "Weekly" or "Monthly"
    /// exactly, case included. For example, Weekly at 14:30 with Monday and Wednesday gives "0 30
    /// 14 ? * MON,WED".
    /// </summary>
    private string GenerateCronExpression(string frequency, TimeSpan? time, List<string>? selectedDays)
    {
        // With no time, the result is the fixed string "0 0 1 * * ?" whatever the frequency.
        if (time is null) return "0 0 1 * * ?"; // fallback

        var hour = time.Value.Hours;
        var minute = time.Value.Minutes;

        if (frequency == "Daily")
        {
            return $"0 {minute} {hour} ? * *";
        }
        else if (frequency == "Weekly" && selectedDays != null && selectedDays.Any())
        {
            // Each day name is cut to its first three letters and upper-cased, so every entry
            // needs at least three characters.
            var cronDays = string.Join(",", selectedDays.Select(d => d.Substring(0, 3).ToUpper()));
            return $"0 {minute} {hour} ? * {cronDays}";
        }
        else if (frequency == "Monthly")
        {
            // Monthly always runs on day 1 of the month at the chosen time.
            return $"0 {minute} {hour} 1 * ?";
        }

        // Reached for any other frequency and for Weekly with no days, giving a daily seconds-first
        // string such as "0 30 14 * * ?".
        return $"0 {minute} {hour} * * ?";
    }
    /// <summary>
    /// Does nothing unless the automatic switch is on and a frequency, a time and at least one
    /// entity are set. The status message is set only after ScheduleJob completes without throwing.
    /// </summary>
    private async Task TryScheduleJobIfReady()
    {
        // Validar que Automatic esté activo antes de programar
        if (isChecked == true && !string.IsNullOrEmpty(SelectedFrequencies))
        {
            if (SelectedTime is not null && selectedEntities is not null && selectedEntities.Any())
            {
                await ScheduleJob();
                StatusMessage = "Job successfully scheduled.";
            }
        }
    }

    private void ResetScheduleSettings()
    {
        // Clear empties the list in place, so any other reference to the same list, such as one
        // assigned from loaded settings, is emptied as well.
        selectedDays.Clear();
        SelectedFrequencies = "Weekly";
        selectedMonths.Clear();
        SelectedTime = null;
        SelectedStartDate = null;
        ExpireDate = null;
        isChecked = false;
    }

    /// <summary>
    /// Reads the single unsuffixed config file. Unlike LoadJobSettings, it keeps backup-type
    /// values as stored and leaves JobName and the filters unchanged.
    /// </summary>
    private async Task LoadScheduleConfig()
    {
        var baseFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        var outputDir = Path.Combine(baseFolder, "FenviLix", "Settings");
        var path = Path.Combine(outputDir, "backup_schedule_config.json");

        if (File.Exists(path))
        {
            var json = await File.ReadAllTextAsync(path);
            var settings = JsonSerializer.Deserialize<BackupScheduleSettings>(json);

            if (settings is not null)
            {
                selectedEntities = settings.Entities ?? new List<EntityItem>();
                SelectedFrequencies = settings.Frequency;
                SelectedTime = settings.Time;
                selectedDays = settings.Days ?? new List<string>();
                RepeatEvery = settings.RepeatEvery;
                selectedMonths = settings.Months ?? new List<string>();
                SelectedStartDate = settings.StartDate;
                ExpireDate = settings.ExpireDate;
                selectedBackupFolder = settings.Outputfolder;
                selectedBackUpIds = settings.SelectBackupType ?? Array.Empty<string>();
            }
        }
    }

    // Guardar por cada backup que se realice
    private async Task SaveArchive(string fileName, byte[] fileBytes)
    {
        // A null or empty path from FileSaver counts as failure and shows the error alert.
        string resultado = await FileSaver.SaveFile(fileName, fileBytes);

        if (!string.IsNullOrEmpty(resultado))
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Sucessful", $"File save in:\n{resultado}", "OK");
        else
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "The file was not saved.", "OK");
    }

    private async Task SaveArchiveBackup(string fileName, byte[] fileBytes)
    {
        // Behaves the same as SaveArchive: a non-empty path returned by FileSaver means the file
        // was saved.
        string resultado = await FileSaver.SaveFile(fileName, fileBytes);

        if (!string.IsNullOrEmpty(resultado))
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Sucessful", $"File save in:\n{resultado}", "OK");
        else
            await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", "The file was not saved.", "OK");
    }

    public void OnValueChange(MultiSelectChangeEventArgs<string[]> args)
    {
        // A null event or value gives an empty selection, and empty strings are dropped.
        selectedBackUpIds = (args?.Value ?? Array.Empty<string>())
            .Where(v => !string.IsNullOrEmpty(v))
            .ToArray();

        var hasAuto = selectedBackUpIds.Contains(RunAuto, StringComparer.OrdinalIgnoreCase);

        // Choosing Automatic, in any letter case, replaces the whole selection with RunAuto alone,
        // turns off the toggle and the schedule panel, and opens the license dialog.
        if (hasAuto)
        {
            // FORZAR solo Automatic
            selectedBackUpIds = new[] { RunAuto };
            IsAutomaticToggle = false;
            ShowSchedulePanel = false;

            ShowLicenseDialog();

            InvokeAsync(StateHasChanged);
            return;
        }

        // This point is reached only when Automatic is not selected.
        IsAutomaticToggle = hasAuto;
        ShowSchedulePanel = hasAuto && string.Equals(AppState.Manifest?.BackupManagerComponent, "yes", StringComparison.OrdinalIgnoreCase);

        InvokeAsync(StateHasChanged);
    }



    public void SelectIdsValueChange(MultiSelectChangeEventArgs<List<string>> args)
    {
        // A null value clears the selection, and the dropdown then gets the first selected id, or
        // null when none are selected.
        selectedIds = args?.Value?.ToList() ?? new List<string>();
        UpdateFilteredEntities();
        selectedEntityIDropdown = selectedIds.FirstOrDefault();
        StateHasChanged();
    }

    // Carpeta de backup
    private async Task SelectBackupFolder()
    {
        // The folder is read back in a second call after a 1.5-second wait. The selection changes
        // only when that read returns a non-blank path.
        var path = await FilePickerService.LaunchFolderPickerAsync();
        await Task.Delay(1500);
        string? folder = await FilePickerService.ReadSelectedFolderAsync();
        
        if (!string.IsNullOrWhiteSpace(folder))
        {
            selectedBackupFolder = folder;
        }
    }

    /// <summary>
    /// Only writes the contents of output_path.txt in Documents, or its missing path, to the
    /// console. The page state is not changed.
    /// </summary>
    private async Task TestReadOutputPathFile()
    {
        string basePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        string path = Path.Combine(basePath, "output_path.txt");

        if (File.Exists(path))
        {
            string contenidoDirecto = await File.ReadAllTextAsync(path);
            Console.WriteLine(" Contenido directo leído: " + contenidoDirecto);
        }
        else
        {
            Console.WriteLine(" Archivo no encontrado: " + path);
        }
    }



    private void OnDialogVisibleChanged(bool value)
    {
        isDialogVisible = value;
    }


    /// <summary>
    /// Opens the dialog with the log file from the clicked day whose time in the file name is
    /// nearest to the clicked time, or with a message when none is found or reading fails.
    /// </summary>
    private async Task ShowLog(DateTime date)
    {
        try
        {
            string logsFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "FenviLixBackup", "Logs"
                );

            // Buscar cualquier log del mismo día
            var files = Directory.GetFiles(logsFolder, $"backup_log_{date:yyyyMMdd}_*.json");

            if (files.Length == 0)
            {
                selectedLogContent = $" No log found for date: {date:yyyy-MM-dd}";
            }
            else
            {
                // Tomar el archivo con la hora más cercana al clic
                var closest = files
                    .Select(f => new
                    {
                        Path = f,
                        Name = Path.GetFileNameWithoutExtension(f),
                        Time = ParseLogTime(f)
                    })
                    .OrderBy(f => Math.Abs((f.Time - date).TotalSeconds))
                    .FirstOrDefault();

                if (closest != null)
                {
                    var content = await File.ReadAllTextAsync(closest.Path);
                    selectedLogContent = content;
                    // The raw text is stored before ParseSelectedLog runs.
                    ParseSelectedLog();
                }
                else
                {
                    selectedLogContent = $" No matching log found close to {date:yyyy-MM-dd HH:mm}";
                }
            }

            await InvokeAsync(StateHasChanged);
            isDialogVisible = true;
        }
        catch (Exception ex)
        {
            selectedLogContent = " Error reading log file: " + ex.Message;
            isDialogVisible = true;
        }
    }
    private async Task ShowLogDetail(DateTime date)
    {
        try
        {
            string logFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "FenviLixBackup", "Logs"
            );

            if (!Directory.Exists(logFolder))
            {
                selectedLogContent = "No se encontró la carpeta de logs: " + logFolder;
                isDialogVisible = true;
                await InvokeAsync(StateHasChanged);
                return;
            }

            // Formato exacto al del recorder
            // backup_log_detail_{yyyyMMdd_HHmm}.json
            var targetName = $"backup_log_detail_{date:yyyyMMdd_HHmm}.json";

            var files = Directory.GetFiles(logFolder, targetName, SearchOption.TopDirectoryOnly);

            if (files.Length == 0)
            {
                selectedLogContent = $"No hay log detail para {date:g}";
                isDialogVisible = true;
                await InvokeAsync(StateHasChanged);
                return;
            }

            // Por si llegaran a existir varios
            var pick = files.OrderByDescending(f => File.GetLastWriteTimeUtc(f)).First();

            var json = await File.ReadAllTextAsync(pick);

            selectedLogContent = json;
            isDialogVisible = true;
            await InvokeAsync(StateHasChanged);
        }
        catch (Exception ex)
        {
            selectedLogContent = "Error leyendo log detail: " + ex.Message;
            isDialogVisible = true;
            await InvokeAsync(StateHasChanged);
        }
    }

    // Utilidad para extraer la hora desde el nombre de archivo: backup_log_YYYYMMDD_HHmmss.json
   
    private DateTime ParseLogTime(string filePath)
    {
        // The name is split on underscores, and parts 2 and 3 joined must read as yyyyMMddHHmmss.
        // Any other shape returns DateTime.MinValue.
        var name = Path.GetFileNameWithoutExtension(filePath); 
        var parts = name.Split('_');
        if (parts.Length >= 4 &&
            DateTime.TryParseExact(parts[2] + parts[3], "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out var dt))
        {
            return dt;
        }
        return DateTime.MinValue;
    }

    /// <summary>
    /// Items are sorted newest first. The method returns an exact day match if one exists,
    /// otherwise the latest file on or before the target day, otherwise the newest file overall.
    /// That last case is used when there is no target date or the target is older than every file.
    /// </summary>
    private string? FindScheduleConfigPath(DateTime? targetDate)
    {
        var logsFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
            "ZendaviaStone", "BackupLogs"
        );
        if (!Directory.Exists(logsFolder)) return null;

        var items = Directory.EnumerateFiles(logsFolder, "backup_schedule_config*.json")
            .Select(p => new
            {
                Path = p,
                Date = TryGetDateFromName(p) ?? File.GetLastWriteTime(p).Date
            })
            .OrderByDescending(x => x.Date)
            .ToList();

        if (items.Count == 0) return null;

        if (targetDate.HasValue)
        {
            var d = targetDate.Value.Date;
            var exact = items.FirstOrDefault(x => x.Date == d);
            if (exact != null) return exact.Path;

            var prev = items.FirstOrDefault(x => x.Date <= d);
            if (prev != null) return prev.Path;
        }

        return items.First().Path; // el más reciente
    }

    private DateTime? TryGetDateFromName(string path)
    {
        var name = Path.GetFileName(path);     
        var m = _rxDateInName.Match(name);
        if (!m.Success) return null;

        // Groups 1 to 3 of _rxDateInName are read as year, month and day. If any group is not an
        // integer, the method returns null.
        if (int.TryParse(m.Groups[1].Value, out var y) &&
            int.TryParse(m.Groups[2].Value, out var mo) &&
            int.TryParse(m.Groups[3].Value, out var d))
        {
            return new DateTime(y, mo, d);
        }
        return null;
    }

    private void BuildBackupTypeOptions()
    {
        // Automatic is listed first; each option uses the same constant for its code and its text.
        BackupTypeOptions = new List<BackupType>
    {
        new() { Code = RunAuto,   Text = RunAuto },
        new() { Code = RunManual, Text = RunManual }
    };

        // When AutoLocked is set and nothing is selected, Manual becomes the default, so one
        // option is always selected.
        if (AutoLocked)
        {
            // asegúrate de que al menos uno esté seleccionado
            if (selectedBackUpIds is null || selectedBackUpIds.Length == 0)
                selectedBackUpIds = new[] { RunManual };
        }

        // Any Automatic entry, in any letter case, shows the schedule panel and clears isManual.
        // Otherwise the panel is hidden and the backup is manual.
        if (selectedBackUpIds?.Contains(RunAuto, StringComparer.OrdinalIgnoreCase) == true)
        {
            ShowSchedulePanel = true;
            isManual = false;
        }
        else
        {
            ShowSchedulePanel = false;
            isManual = true;
        }
    }

    private static string? GetLatestConfigPath(string folder)
    {
        // Only names matching _rxIdStamped are kept, so unstamped files such as "config-19.json"
        // are ignored. Group 2 is parsed as yyyyMMdd_HHmmss to order the files newest first.
        var all = Directory.GetFiles(folder, "backup_schedule_config-*.json");

        var items = all
            .Select(p => new { p, m = _rxIdStamped.Match(Path.GetFileName(p)) })
            .Where(x => x.m.Success)
            .OrderByDescending(x => DateTime.ParseExact(x.m.Groups[2].Value, "yyyyMMdd_HHmmss", null))
            .ToList();

        return items.FirstOrDefault()?.p;
    }

    private static int? TryGetJobIdFromFileName(string pathOrName)
    {
        // Group 1 of the same pattern is the numeric job id. A non-match or a non-integer returns
        // null.
        var m = _rxIdStamped.Match(Path.GetFileName(pathOrName));
        if (!m.Success) return null;
        if (!int.TryParse(m.Groups[1].Value, out var id)) return null;
        return id;
    }

    private static string? GetLatestPathForJob(string folder, string jobId)
    {
        // Works like GetLatestConfigPath but lists only stamped files for the given job id. It
        // returns null when that job has none.
        var all = Directory.GetFiles(folder, "backup_schedule_config-" + jobId + "-*.json");

        var items = all
            .Select(p => new { p, m = _rxIdStamped.Match(Path.GetFileName(p)) })
            .Where(x => x.m.Success)
            .OrderByDescending(x => DateTime.ParseExact(x.m.Groups[2].Value, "yyyyMMdd_HHmmss", null))
            .ToList();

        return items.FirstOrDefault()?.p;
    }

}
