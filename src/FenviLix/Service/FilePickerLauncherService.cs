/*
 * Opens the platform's pickers for the pages: the chosen files' paths, or a folder that is kept
 * until the page reads it back.
 */
namespace FenviLix.Service
{
    public class FilePickerLauncherService
    {
        private readonly IFilePickerService _filePickerService;
        private string? _selectedFolder;

        public FilePickerLauncherService(IFilePickerService filePickerService)
        {
            _filePickerService = filePickerService;
        }

        public async Task<List<string>> LaunchOpenPickerAsync(string? initialFolder, bool multiple)
        {
            var files = await _filePickerService.PickMultipleFilesAsync();
            return files.Select(f => f.FileName).Take(multiple ? files.Count : 1).ToList();
        }

        public async Task<string> LaunchFolderPickerAsync()
        {
            _selectedFolder = await _filePickerService.PickBackupFolderAsync();
            return _selectedFolder;
        }

        public Task<string?> ReadSelectedFolderAsync()
        {
            return Task.FromResult(_selectedFolder);
        }
    }
}
