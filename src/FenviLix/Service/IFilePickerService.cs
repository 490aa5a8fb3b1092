/*
 * Platform picker calls that return picked files as FileContent items and the chosen backup
 * folder's path.
 */
using FenviLix.Models;

namespace FenviLix.Service
{
    public interface IFilePickerService
    {
        Task<List<FileContent>> PickMultipleFilesAsync();
        Task<string> PickBackupFolderAsync();
    }
}
