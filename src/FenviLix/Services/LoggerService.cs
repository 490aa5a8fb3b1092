/*
 * The file importer's log: appends "yyyy-MM-dd HH:mm:ss | [LEVEL] message" lines to the file the
 * importers' Logs tab reads.
 */
using System.Globalization;

namespace FenviLix.Services
{
    public static class LoggerService
    {
        private const string LogPath = @"C:\Logs\fileImporterLogs\import-log.txt";

        public static void Log(string message)
        {
            var folder = Path.GetDirectoryName(LogPath);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.AppendAllText(LogPath, $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)} | {message}{Environment.NewLine}");
        }
    }
}
