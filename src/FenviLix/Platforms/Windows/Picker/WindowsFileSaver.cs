/*
 * Saves a byte array through a Windows save dialog owned by the app's first window and returns the
 * chosen path, or null. The dialog offers a single file type taken from the name's extension. Once
 * a target is picked, an empty payload is only noted in a warning log on the desktop. Otherwise an
 * info line is logged and the bytes replace the file's content.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Windows.Storage.Pickers;
using WinRT.Interop;
using FenviLix.Service;

namespace FenviLix.Platforms.Windows.Picker
{
    public class WindowsFileSaver : IFileSaver
    {
        public async Task<string?> SaveFile(string fileName, byte[] fileBytes)
        {
            // Assumes at least one window with a handler exists; unlike FilePickerService there is
            // no empty-result path here.
            var hwnd = ((Microsoft.Maui.MauiWinUIWindow)Microsoft.Maui.Controls.Application.Current.Windows[0].Handler.PlatformView).WindowHandle;

            var savePicker = new FileSavePicker
            {
                SuggestedStartLocation = PickerLocationId.Desktop,
                SuggestedFileName = fileName
            };

            // For example, "report.CSV" gives ".csv", while "notes" has no extension, so ".txt" is
            // offered instead.
            string extension = Path.GetExtension(fileName)?.ToLower();
            if (string.IsNullOrEmpty(extension))
                extension = ".txt";

            savePicker.FileTypeChoices.Add("Archivo", new System.Collections.Generic.List<string>() { extension });

            InitializeWithWindow.Initialize(savePicker, hwnd);

            var file = await savePicker.PickSaveFileAsync();

            if (file != null)
            {
                string logPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "download_debug_log.txt");
                // The content is checked only after the dialog closes, so an empty payload returns
                // null just as a cancel does.
                if (fileBytes == null || fileBytes.Length == 0)
                {
                    string warnLog = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "download_warning_log.txt");
                    File.AppendAllText(warnLog, $"[WARN] File content was null or empty at {DateTime.Now} for {fileName}\n");

                    return null;
                }
                File.AppendAllText(logPath, $"[INFO] Saving {fileName} at {DateTime.Now} to {file.Path}\n");

                using var stream = await file.OpenStreamForWriteAsync();
                // The stream opens on the file's old content: cut it, so a longer old file leaves no bytes behind.
                stream.SetLength(0);
                await stream.WriteAsync(fileBytes, 0, fileBytes.Length);
                return file.Path;
            }

            return null;
        }

    }
}
