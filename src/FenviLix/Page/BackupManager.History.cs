/*
 * Handles the page's two toggle switches and builds the backup history list. OnChangeSchedule
 * shows or hides the schedule panel, and clears isChecked when it hides it. OnChange sets
 * isChecked to the opposite of its switch. LoadBackupHistory reads every backup_log_*.json file
 * under Documents/FenviLixBackup/Logs and takes a status and a date from each, with several
 * fallbacks. It then sorts newest first, numbers the rows from 1, stores them in BackupHistory and
 * requests a re-render.
 */
using FenviLix.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.QueryBuilder;

namespace FenviLix.Page
{
    public partial class BackupManager : ComponentBase
    {
        /// <summary>
        /// Turning the switch on leaves isChecked untouched. An unchecked or null event also resets
        /// isChecked.
        /// </summary>
        private async Task OnChangeSchedule(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if (args?.Checked == true)
            {
                ShowSchedulePanel = true;
            }
            else
            {
                isChecked = false;
                ShowSchedulePanel = false;
            }
        }
        /// <summary>
        /// isChecked ends as the inverse of the switch: checked gives false, and unchecked or null
        /// gives true.
        /// </summary>
        private async Task OnChange(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            if (args?.Checked == true)
            {
                isChecked = false;
            }
            else
            {
                isChecked = true;
            }
        }

        /// <summary>
        /// Each file is parsed on its own, and the inner catch skips one that fails to read or
        /// parse. A failure outside that loop leaves an empty list.
        /// </summary>
        public async Task LoadBackupHistory()
        {
            try
            {
                var logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FenviLixBackup", "Logs");
                var history = new List<BackupHistoryModel>();

                // When the folder is missing, an empty list is stored and the method returns
                // without calling StateHasChanged.
                if (Directory.Exists(logFolder))
                {
                    // Only the top folder is searched, not subfolders.
                    var files = Directory.GetFiles(logFolder, "backup_log_*.json", SearchOption.TopDirectoryOnly);
                    foreach (var file in files)
                    {
                        try
                        {
                            string json = await File.ReadAllTextAsync(file);
                            if (string.IsNullOrWhiteSpace(json)) continue;

                            DateTime? dt = null;
                            string status = null;

                            using var doc = JsonDocument.Parse(json);
                            JsonElement root = doc.RootElement;
                            // A non-empty array root is replaced by its first element. An empty
                            // array stays an array, so no status or date is read from the JSON.
                            if (root.ValueKind == JsonValueKind.Array && root.GetArrayLength() > 0)
                                root = root[0];

                            string rawStatus = null;
                            if (root.ValueKind == JsonValueKind.Object)
                            {
                                // The first property in document order whose lowercased name is a
                                // status key wins, so {"success":true,"error":"x"} yields "true".
                                // A boolean error flag reads the other way round: error true is a
                                // failure ("false") and error false a success ("true").
                                foreach (var p in root.EnumerateObject())
                                {
                                    var key = p.Name.ToLowerInvariant();
                                    if (key == "status" || key == "result" || key == "state" || key == "outcome" ||
                                        key == "success" || key == "completed" || key == "error")
                                    {
                                        var val = p.Value;
                                        rawStatus = val.ValueKind switch
                                        {
                                            JsonValueKind.True => key == "error" ? "false" : "true",
                                            JsonValueKind.False => key == "error" ? "true" : "false",
                                            _ => val.ToString()
                                        };
                                        break;
                                    }
                                }
                            }

                            // normaliza a Completed / Error / Unknown
                            var s = (rawStatus ?? "").Trim().ToLowerInvariant();
                            // Input is trimmed and lowercased, so "OK " gives Completed and
                            // "partial" gives Unknown. Empty text, including a JSON null, leaves
                            // status null for the file-name fallback.
                            if (string.IsNullOrEmpty(s) || s == "undefined" || s == "null")
                                status = null; // deja que el fallback por nombre decida
                            else if (s == "true" || s == "ok" || s == "completed" || s == "success")
                                status = "Completed";
                            else if (s == "false" || s == "error" || s == "failed" || s == "exception")
                                status = "Error";
                            else
                                status = "Unknown";


                            // Keys are tried in order, each as lowercase, all uppercase and
                            // first-letter capital, and the first date that parses stops the loop.
                            foreach (var key in new[] { "date", "timestamp", "created", "createdon", "time", "runat" })
                            {
                                if (root.TryGetProperty(key, out var d) ||
                                    root.TryGetProperty(key.ToUpperInvariant(), out d) ||
                                    root.TryGetProperty(char.ToUpper(key[0]) + key.Substring(1), out d))
                                {
                                    var text = d.ToString();

                                    // Text is first tried as a date in the current culture. If it
                                    // is a whole number, it is then tried as Unix seconds.
                                    // FromUnixTimeSeconds throws past year 9999, so 1700000000000
                                    // falls through to milliseconds. If both fail, the next key is
                                    // tried.
                                    if (DateTime.TryParse(text, out var parsed))
                                    {
                                        dt = parsed;
                                        break;
                                    }
                                    if (long.TryParse(text, out var epoch))
                                    {
                                        try
                                        {
                                            dt = DateTimeOffset.FromUnixTimeSeconds(epoch).LocalDateTime;
                                            break;
                                        }
                                        catch
                                        {
                                            try { dt = DateTimeOffset.FromUnixTimeMilliseconds(epoch).LocalDateTime; break; } catch { }
                                        }
                                    }
                                }
                            }

                            // Fallback: extraer de FileName si no se pudo leer del JSON
                            if (!dt.HasValue)
                            {
                                var fileBase = Path.GetFileNameWithoutExtension(file);
                                // The third and fourth underscore-separated parts, joined
                                // together, must match yyyyMMddHHmmss exactly.
                                var parts = fileBase.Split('_');
                                if (parts.Length >= 4 &&
                                    DateTime.TryParseExact(parts[2] + parts[3], "yyyyMMddHHmmss", null, DateTimeStyles.None, out var parsedFromName))
                                {
                                    dt = parsedFromName;
                                }
                            }

                            // Último fallback: fecha de modificación del archivo
                            if (!dt.HasValue)
                            {
                                // Uses the file's last write time in local time, so every row ends
                                // up with a date.
                                dt = File.GetLastWriteTime(file);
                            }

                            if (string.IsNullOrWhiteSpace(status))
                            {
                                // fallback por nombre de archivo (ej. backup_log_…)
                                var lowerName = Path.GetFileName(file).ToLowerInvariant();
                                // A file name containing "error" gives Error, and any other name
                                // gives Completed.
                                status = lowerName.Contains("error") ? "Error" : "Completed";
                            }
                            history.Add(new BackupHistoryModel

                            {
                                Date = dt,
                                Status = status,
                                FileName = Path.GetFileName(file)
                            });
                        }
                        catch
                        {
                            // Ignora archivos con formato inesperado
                        }
                    }
                }
                else
                {
                    BackupHistory = history;
                    return;
                }

                // Rows are sorted by Date, newest first. Ids are reassigned from 1 in that order,
                // so the newest row is 1.
                BackupHistory = history
                    .OrderByDescending(x => x.Date)
                    .Select((x, i) => new BackupHistoryModel
                    {
                        Id = i + 1,
                        Date = x.Date,
                        Status = x.Status,
                        FileName = x.FileName
                    })
                    .ToList();

                // InvokeAsync runs the re-render on the renderer's context, because the awaited
                // file reads may resume on another thread.
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception ex)
            {
                // The message goes to the console and the list is reset, with no re-render
                // requested.
                Console.WriteLine($"Error al cargar el historial de backups: {ex.Message}");
                BackupHistory = new List<BackupHistoryModel>();
            }
       

        }
    }
}
