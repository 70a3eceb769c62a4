// Stand-in for the MAUI Essentials a phone supplies and plain net10.0 does not (their defaults
// throw there): preferences and files kept in the phone's data folder, the app's name and
// version, the device (an Android phone), its GPS, the photo and file pickers, the clipboard, and
// what opens outside the app (browser, launcher, e-mail, share, map, dialer), which is only
// recorded on the Handset for the screen to print.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace LanreVik.Phone;


/// <summary>
/// Sets up file-backed MAUI Essentials for a Handset. Install builds each one and hands it to its
/// Essentials class through a static setter found by reflection, so Install has to run before the
/// app first uses Preferences, Geolocation and the rest. Preferences are kept as JSON in the data
/// folder. GPS answers and picked files come from what the Handset was given. Clipboard text and
/// every outside request are queued on the Handset's Opened list rather than reaching the system.
/// </summary>
public static class Essentials
{
    /// <summary>
    /// Hands MAUI the phone's Essentials. MAUI only takes them through its internal setters,
    /// which a platform calls at start-up.
    /// </summary>
    public static void Install(Handset device)
    {
        var dataFolder = device.DataFolder;
        Directory.CreateDirectory(dataFolder);
        SetInternal(typeof(Preferences), "SetDefault", new FilePreferences(Path.Combine(dataFolder, "preferences.json")));
        SetInternal(typeof(FileSystem), "SetCurrent", new FolderFileSystem(dataFolder));
        SetInternal(typeof(AppInfo), "SetCurrent", new PhoneAppInfo(device.Version, device.Build));
        SetInternal(typeof(DeviceInfo), "SetCurrent", new AndroidDeviceInfo());
        SetInternal(typeof(Geolocation), "SetDefault", new Gps(device));
        SetInternal(typeof(MediaPicker), "SetDefault", new Picker(device));
        SetInternal(typeof(FilePicker), "SetDefault", new Picker(device));
        SetInternal(typeof(Clipboard), "SetDefault", new PhoneClipboard(device));
        var outside = new Outside(device);
        SetInternal(typeof(Browser), "SetDefault", outside);
        SetInternal(typeof(Launcher), "SetDefault", outside);
        SetInternal(typeof(Email), "SetDefault", outside);
        SetInternal(typeof(Share), "SetDefault", outside);
        SetInternal(typeof(Map), "SetDefault", outside);
        SetInternal(typeof(PhoneDialer), "SetDefault", outside);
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

        /// <summary>
        /// This always gives false, whereas MAUI on a phone reports the files bundled with the app.
        /// </summary>
        public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);
    }

    private sealed class PhoneAppInfo : IAppInfo
    {
        public PhoneAppInfo(string version, string build)
        {
            VersionString = version;
            BuildString = build;
        }

        public string PackageName => "com.example.app";
        public string Name => "LanreVik";
        public string VersionString { get; }
        public Version Version => Version.Parse(VersionString);
        public string BuildString { get; }
        /// <summary>
        /// This does nothing, whereas MAUI on a phone opens the app's settings page.
        /// </summary>
        public void ShowSettingsUI() { }
        /// <summary>
        /// This is always Light, whereas MAUI on a phone follows the system theme.
        /// </summary>
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }

    private sealed class AndroidDeviceInfo : IDeviceInfo
    {
        public string Model => "Phone";
        public string Manufacturer => "LanreVik";
        public string Name => "phone";
        public string VersionString => "14";
        public Version Version => new Version(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    /// <summary>
    /// The GPS answers with the last fix the user gave (`gps LAT LON`); before any, it has no fix.
    /// </summary>
    private sealed class Gps : IGeolocation
    {
        private readonly Handset device;

        public Gps(Handset device)
        {
            this.device = device;
            device.LocationChanged += location =>
            {
                if (IsListeningForeground)
                {
                    LocationChanged?.Invoke(this, new GeolocationLocationChangedEventArgs(location));
                }
            };
        }

        public bool IsListeningForeground { get; private set; }
        public bool IsEnabled => true;

        public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged;
        public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed;

        public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(device.Location);

        /// <summary>
        /// The request and the token are ignored and the last fix is returned, which is null before
        /// any fix is given, whereas MAUI asks the location service for a fresh fix.
        /// </summary>
        public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(device.Location);

        public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request)
        {
            // Listening starts at once without asking for permission, and ListeningFailed is never
            // raised.
            IsListeningForeground = true;
            return Task.FromResult(true);
        }

        public void StopListeningForeground() => IsListeningForeground = false;
    }

    /// <summary>
    /// Photo, video and file picks all return the file the user chose last (`photo FILE`), once;
    /// with none chosen the user cancels and the pick returns null.
    /// </summary>
    private sealed class Picker : IMediaPicker, IFilePicker
    {
        private readonly Handset device;

        public Picker(Handset device) => this.device = device;

        public bool IsCaptureSupported => true;

        private FileResult Take()
        {
            var file = device.NextPick;
            device.NextPick = null;
            return file == null ? null : new FileResult(file, ContentType(file));
        }

        private Task<List<FileResult>> TakeAll() => Task.FromResult(Take() is { } file ? new List<FileResult> { file } : new List<FileResult>());

        public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Task.FromResult(Take());
        public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) => TakeAll();
        public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Task.FromResult(Take());
        public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Task.FromResult(Take());
        public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => TakeAll();
        public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Task.FromResult(Take());
        public Task<FileResult> PickAsync(PickOptions options = null) => Task.FromResult(Take());
        public async Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null) => await TakeAll();

        private static string ContentType(string file) => Path.GetExtension(file).ToLowerInvariant() switch
        {
            ".jpg" or ".jpeg" => "image/jpeg",
            ".png" => "image/png",
            ".gif" => "image/gif",
            ".webp" => "image/webp",
            ".heic" => "image/heic",
            ".mp4" => "video/mp4",
            _ => "application/octet-stream",
        };
    }

    private sealed class PhoneClipboard : IClipboard
    {
        private readonly Handset device;
        private string text;

        public PhoneClipboard(Handset device) => this.device = device;

        public bool HasText => !string.IsNullOrEmpty(text);

        public event EventHandler<EventArgs> ClipboardContentChanged;

        public Task SetTextAsync(string text)
        {
            // The text is kept only in this object and is recorded on the Handset; the system
            // clipboard is never touched.
            this.text = text;
            device.Open($"clipboard: {text}");
            ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }

        public Task<string> GetTextAsync() => Task.FromResult(text);
    }

    /// <summary>
    /// What the app opens outside itself. Nothing is opened: each request is recorded on the
    /// Handset, and the phone can open any address.
    /// </summary>
    private sealed class Outside : IBrowser, ILauncher, IEmail, IShare, IMap, IPhoneDialer
    {
        private readonly Handset device;

        public Outside(Handset device) => this.device = device;

        private Task<bool> Opened(string what)
        {
            device.Open(what);
            return Task.FromResult(true);
        }

        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Opened($"browser: {uri}");

        /// <summary>
        /// Every address counts as openable here, whereas MAUI on a phone asks the system whether
        /// an app handles it.
        /// </summary>
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
        public Task<bool> OpenAsync(Uri uri) => Opened($"link: {uri}");
        public Task<bool> OpenAsync(OpenFileRequest request) => Opened($"file: {request.File?.FullPath}");
        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);

        public bool IsComposeSupported => true;

        public Task ComposeAsync(EmailMessage message) => Opened(
            $"e-mail to {string.Join(", ", message?.To ?? new List<string>())}: {message?.Subject} | {message?.Body}"
            + (message?.Attachments?.Count > 0 ? $" | attached: {string.Join(", ", message.Attachments.Select(x => x.FileName))}" : ""));

        public Task RequestAsync(ShareTextRequest request) => Opened($"share: {request.Title} {request.Text} {request.Uri}".TrimEnd());
        public Task RequestAsync(ShareFileRequest request) => Opened($"share file: {request.File?.FileName}");
        public Task RequestAsync(ShareMultipleFilesRequest request) => Opened($"share files: {string.Join(", ", request.Files.Select(x => x.FileName))}");

        public Task OpenAsync(double latitude, double longitude, MapLaunchOptions options) => Opened($"map: {latitude}, {longitude} {options?.Name}".TrimEnd());
        public Task OpenAsync(Placemark placemark, MapLaunchOptions options) => Opened($"map: {placemark?.Thoroughfare} {placemark?.Locality} {options?.Name}".TrimEnd());
        public Task<bool> TryOpenAsync(double latitude, double longitude, MapLaunchOptions options) => Opened($"map: {latitude}, {longitude} {options?.Name}".TrimEnd());
        public Task<bool> TryOpenAsync(Placemark placemark, MapLaunchOptions options) => Opened($"map: {placemark?.Thoroughfare} {placemark?.Locality} {options?.Name}".TrimEnd());

        public bool IsSupported => true;
        /// <summary>
        /// The number is only recorded, whereas MAUI on a phone opens the dialer.
        /// </summary>
        public void Open(string number) => device.Open($"dialer: {number}");
    }
}
