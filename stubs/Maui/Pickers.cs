// Stand-in for the Windows App SDK's WinRT file pickers (a device): they answer from environment variables instead
// of a dialog. FENVILIX_PICK_FILES: paths separated by ':'; FENVILIX_PICK_FOLDER: a folder; FENVILIX_SAVE_FOLDER: the
// folder a save picker saves into under the suggested name. Unset means the user cancelled.
using Windows.Storage;

namespace Windows.Storage
{
    public class StorageFile
    {
        public string Path { get; init; }
    }

    public class StorageFolder
    {
        public string Path { get; init; }
    }
}

namespace Windows.Storage.Pickers
{
    public enum PickerViewMode { List, Thumbnail }

    public enum PickerLocationId { DocumentsLibrary, Desktop }

    public class FileOpenPicker
    {
        public PickerViewMode ViewMode { get; set; }
        public PickerLocationId SuggestedStartLocation { get; set; }
        /// <summary>
        /// The filter is ignored: every path in FENVILIX_PICK_FILES is returned whatever its
        /// extension, while the real picker lists only files of the given types.
        /// </summary>
        public IList<string> FileTypeFilter { get; } = new List<string>();

        public Task<IReadOnlyList<StorageFile>> PickMultipleFilesAsync() => Task.FromResult<IReadOnlyList<StorageFile>>(
            (Environment.GetEnvironmentVariable("FENVILIX_PICK_FILES") ?? "").Split(':', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => new StorageFile { Path = System.IO.Path.GetFullPath(p) }).ToList());
    }

    public class FolderPicker
    {
        public PickerLocationId SuggestedStartLocation { get; set; }
        public IList<string> FileTypeFilter { get; } = new List<string>();

        public Task<StorageFolder> PickSingleFolderAsync()
        {
            var folder = Environment.GetEnvironmentVariable("FENVILIX_PICK_FOLDER");
            return Task.FromResult(string.IsNullOrEmpty(folder) ? null : new StorageFolder { Path = System.IO.Path.GetFullPath(folder) });
        }
    }

    public class FileSavePicker
    {
        public PickerLocationId SuggestedStartLocation { get; set; }
        public string SuggestedFileName { get; set; }
        public IDictionary<string, IList<string>> FileTypeChoices { get; } = new Dictionary<string, IList<string>>();

        public Task<StorageFile> PickSaveFileAsync()
        {
            var folder = Environment.GetEnvironmentVariable("FENVILIX_SAVE_FOLDER");
            return Task.FromResult(string.IsNullOrEmpty(folder) ? null : new StorageFile { Path = System.IO.Path.Combine(System.IO.Path.GetFullPath(folder), SuggestedFileName) });
        }
    }
}

namespace WinRT.Interop
{
    public static class InitializeWithWindow
    {
        /// <summary>
        /// Does nothing in this stub; the real call ties the picker to the window with this handle,
        /// which a desktop WinUI app needs before showing a picker.
        /// </summary>
        public static void Initialize(object picker, IntPtr windowHandle) { }
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStorageExtensions
    {
        public static Task<Stream> OpenStreamForReadAsync(this StorageFile file) => Task.FromResult<Stream>(File.OpenRead(file.Path));

        public static Task<Stream> OpenStreamForWriteAsync(this StorageFile file) => Task.FromResult<Stream>(new FileStream(file.Path, FileMode.OpenOrCreate, FileAccess.Write));
    }
}
