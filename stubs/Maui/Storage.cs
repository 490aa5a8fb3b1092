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

namespace Microsoft.Maui.Storage
{
    // Stand-in for MAUI Essentials SecureStorage: the values live in a JSON file in the app data folder.
    public static class SecureStorage
    {
        static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "securestorage.json");

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new();

        static void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
            // The values are kept as plain JSON text in this file, whereas MAUI's SecureStorage
            // encrypts each value.
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(values));
        }

        public static Task<string> GetAsync(string key) => Task.FromResult(Load().GetValueOrDefault(key));

        public static Task SetAsync(string key, string value)
        {
            var values = Load();
            values[key] = value;
            Save(values);
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            var values = Load();
            var removed = values.Remove(key);
            Save(values);
            return removed;
        }
    }
}
