/*
 * Appends timestamped lines to a text file in a folder under the app data directory, and creates
 * that folder when it is missing.
 */
namespace FenviLix.Helpers
{
    using System;
    using System.IO;

    public static class Logger
    {
        private static readonly string FolderName = "FenviLixLog";
        /// <summary>
        /// Set once at type initialization, so a session that runs past midnight keeps writing to
        /// the earlier day's file.
        /// </summary>
        private static readonly string FileName = $"log_{DateTime.Now:yyyyMMdd}.txt";


        private static async Task<string> GetLogFilePathAsync()
        {
            string basePath = Path.Combine(FileSystem.AppDataDirectory, FolderName);
            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }

            string filePath = Path.Combine(basePath, FileName);
            return filePath;
        }

        public static async Task LogAsync(string message)
        {
            try
            {
                string filePath = await GetLogFilePathAsync();

                string content = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} - {message}{Environment.NewLine}";
                await System.IO.File.AppendAllTextAsync(filePath, content);
            }
            catch (Exception ex)
            {
                // Logging failures are swallowed and only echoed to the console, so LogAsync never
                // throws to its callers.
                Console.WriteLine("Failed to write log: " + ex.Message);
            }
        }
    }
}
