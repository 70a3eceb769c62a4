// The MAUI Essentials a phone supplies and plain net10.0 does not (their defaults throw there):
// preferences and files kept in the phone's data folder, and the app's own name and version.
// Kept apart from the tests so the phone stand-in can take it over.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace LanreVik.Host;

public static class Essentials
{
    /// <summary>
    /// Hands MAUI the phone's preferences, files and app info. MAUI only takes them through its
    /// internal setters, which a platform calls at start-up.
    /// </summary>
    public static void Install(string dataFolder, string version)
    {
        Directory.CreateDirectory(dataFolder);
        SetInternal(typeof(Preferences), "SetDefault", new FilePreferences(Path.Combine(dataFolder, "preferences.json")));
        SetInternal(typeof(FileSystem), "SetCurrent", new FolderFileSystem(dataFolder));
        SetInternal(typeof(AppInfo), "SetCurrent", new PhoneAppInfo(version));
    }

    private static void SetInternal(Type essential, string setter, object implementation)
    {
        var method = essential.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            ?? throw new MissingMethodException(essential.Name, setter);
        method.Invoke(null, new[] { implementation });
    }

    /// <summary>
    /// Preferences kept as JSON in one file, per shared name, written on every change.
    /// </summary>
    private sealed class FilePreferences : IPreferences
    {
        private readonly string file;
        private readonly Dictionary<string, Dictionary<string, string>> stores;

        public FilePreferences(string file)
        {
            this.file = file;
            stores = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file))
                : new Dictionary<string, Dictionary<string, string>>();
        }

        private Dictionary<string, string> Store(string sharedName)
        {
            var name = sharedName ?? string.Empty;
            if (!stores.TryGetValue(name, out var store))
            {
                stores[name] = store = new Dictionary<string, string>();
            }
            return store;
        }

        private void Save() => File.WriteAllText(file, JsonSerializer.Serialize(stores));

        public bool ContainsKey(string key, string sharedName = null)
        {
            lock (stores) return Store(sharedName).ContainsKey(key);
        }

        public void Remove(string key, string sharedName = null)
        {
            lock (stores)
            {
                Store(sharedName).Remove(key);
                Save();
            }
        }

        public void Clear(string sharedName = null)
        {
            lock (stores)
            {
                Store(sharedName).Clear();
                Save();
            }
        }

        public void Set<T>(string key, T value, string sharedName = null)
        {
            lock (stores)
            {
                Store(sharedName)[key] = JsonSerializer.Serialize(value);
                Save();
            }
        }

        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            lock (stores)
            {
                return Store(sharedName).TryGetValue(key, out var json) ? JsonSerializer.Deserialize<T>(json) : defaultValue;
            }
        }
    }

    private sealed class FolderFileSystem : IFileSystem
    {
        private readonly string folder;

        public FolderFileSystem(string folder) => this.folder = folder;

        public string CacheDirectory => Directory.CreateDirectory(Path.Combine(folder, "cache")).FullName;

        public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(folder, "data")).FullName;

        // The app ships no package files here (no fonts or pictures are bundled).
        public Task<Stream> OpenAppPackageFileAsync(string filename) => throw new FileNotFoundException(filename);

        public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);
    }

    private sealed class PhoneAppInfo : IAppInfo
    {
        public PhoneAppInfo(string version) => VersionString = version;

        public string PackageName => "com.example.app";
        public string Name => "LanreVik";
        public string VersionString { get; }
        public Version Version => Version.Parse(VersionString);
        public string BuildString => Version.Build < 0 ? "0" : Version.Build.ToString();
        public void ShowSettingsUI() { }
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }
}
