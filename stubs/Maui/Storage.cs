// Stand-in for MAUI Essentials storage: the app data folder is $XDG_DATA_HOME/FenviLix, else ~/.local/share/FenviLix.
namespace Microsoft.Maui.Storage
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(data))
                    data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                return Path.Combine(data, "FenviLix");
            }
        }
    }
}
