namespace FenviLix.Models
{
    /// <summary>
    /// Helper class for download/save file operations
    /// </summary>
    public class DownloadHelper
    {
    }
}
