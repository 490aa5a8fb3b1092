/*
 * Shows Windows file and folder pickers owned by the app's first MAUI window and returns either
 * the content of the chosen files or the chosen folder path. Both methods look up the first window
 * and its native handle, and both return an empty result if that window or its platform view is
 * not ready yet. The handle is attached to each picker before it is shown, because a WinUI picker
 * in a desktop app needs an owner window. Each picked file is read fully, as its bytes, into a
 * FileContent entry.
 */
using FenviLix.Models;
using FenviLix.Service;

namespace FenviLix.Platforms.Windows;

public class FilePickerService : IFilePickerService
{
    /// <summary>
    /// Returns an empty list both when no window is available and when the user cancels, because
    /// selectedFiles is then empty.
    /// </summary>
    public async Task<List<FileContent>> PickMultipleFilesAsync()
    {
        var fileContents = new List<FileContent>();
        var window = Microsoft.Maui.Controls.Application.Current.Windows.FirstOrDefault();

        if (window == null || window.Handler?.PlatformView == null)
        {
            Console.WriteLine("❌ FilePicker: Window not initialized.");
            return fileContents;
        }

        var windowHandle = ((MauiWinUIWindow)window.Handler.PlatformView).WindowHandle;

        var picker = new global::Windows.Storage.Pickers.FileOpenPicker
        {
            ViewMode = global::Windows.Storage.Pickers.PickerViewMode.List,
            SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.DocumentsLibrary
        };

        picker.FileTypeFilter.Add(".txt");
        picker.FileTypeFilter.Add(".csv");
        picker.FileTypeFilter.Add(".pdf");
        picker.FileTypeFilter.Add(".json");
        picker.FileTypeFilter.Add(".xlsx"); // ✅ Now excel will show

        // This must happen before the pick call; without an owner handle the picker cannot be
        // shown from a desktop WinUI app.
        WinRT.Interop.InitializeWithWindow.Initialize(picker, windowHandle);

        var selectedFiles = await picker.PickMultipleFilesAsync();

        foreach (var file in selectedFiles)
        {
            // Each file is copied as its bytes, so a PDF or Excel file stays intact, and its
            // streams are disposed at the end of each loop pass, so only one file is open at a
            // time.
            using var stream = await file.OpenStreamForReadAsync();
            using var content = new MemoryStream();
            await stream.CopyToAsync(content);

            fileContents.Add(new FileContent
            {
                FileName = file.Path,
                Content = content.ToArray()
            });
        }

        return fileContents;
    }

    public async Task<string> PickBackupFolderAsync()
    {
        var window = Microsoft.Maui.Controls.Application.Current.Windows.FirstOrDefault();

        if (window == null || window.Handler?.PlatformView == null)
        {
            Console.WriteLine("❌ FolderPicker: Window not initialized.");
            return string.Empty;
        }

        var windowHandle = ((MauiWinUIWindow)window.Handler.PlatformView).WindowHandle;

        var picker = new global::Windows.Storage.Pickers.FolderPicker
        {
            SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.Desktop,
        };

       
        picker.FileTypeFilter.Add("*"); // 👈 CRITICAL to open folder

        WinRT.Interop.InitializeWithWindow.Initialize(picker, windowHandle);

        var folder = await picker.PickSingleFolderAsync();
        // A cancelled pick gives a null folder, which maps to the same empty string as the
        // missing-window case, so callers cannot tell the two apart.
        return folder?.Path ?? string.Empty;
    }
}
