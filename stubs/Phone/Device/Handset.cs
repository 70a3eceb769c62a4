// Stand-in for the phone the app runs on: its UI thread, its storage folder, what the user gives
// it (a GPS fix, the photo the next pick returns) and what the app hands outside itself (browser,
// e-mail, share, store, map, dialer), kept for the screen to print.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Dispatching;

namespace LanreVik.Phone;

public sealed class Handset : IDisposable
{
    /// <param name="dataFolder">Where the phone keeps the app's preferences and files.</param>
    /// <param name="version">The installed app's version name; its build number is the last part.</param>
    public Handset(string dataFolder, string version, string build = "1")
    {
        DataFolder = Path.GetFullPath(dataFolder);
        Version = version;
        Build = build;
        Ui = new UiThread();
    }

    /// <summary>
    /// The phone with the app installed as its project gives the version (the phone's
    /// AppVersion and AppBuild, from the app project's ApplicationDisplayVersion and
    /// ApplicationVersion).
    /// </summary>
    public static Handset WithApp(string dataFolder)
    {
        string Metadata(string key, string otherwise) =>
            typeof(Handset).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(x => x.Key == key)?.Value is { Length: > 0 } value ? value : otherwise;
        return new Handset(dataFolder, Metadata("AppVersion", "1.0"), Metadata("AppBuild", "1"));
    }

    public string DataFolder { get; }
    public string Version { get; }
    public string Build { get; }
    public UiThread Ui { get; }

    /// <summary>
    /// The last GPS fix; null until one is given.
    /// </summary>
    public Location Location { get; private set; }

    public event Action<Location> LocationChanged;

    /// <summary>
    /// The file the next photo or file pick returns; null when the user would cancel the pick.
    /// </summary>
    public string NextPick { get; set; }

    /// <summary>
    /// What the app opened outside itself since it was last read, oldest first.
    /// </summary>
    public ConcurrentQueue<string> Opened { get; } = new();

    public void SetLocation(double latitude, double longitude)
    {
        Location = new Location(latitude, longitude) { Timestamp = DateTimeOffset.UtcNow };
        LocationChanged?.Invoke(Location);
    }

    internal void Open(string what) => Opened.Enqueue(what);

    /// <summary>
    /// Hands MAUI the UI thread's dispatcher, the Essentials, the font sizes and the platform
    /// parts plain net10.0 leaves out, as a phone's platform does at start-up.
    /// </summary>
    public void Install()
    {
        DispatcherProvider.SetCurrent(new UiDispatcher(Ui));
        Essentials.Install(this);
        FontSizes.Install();
        Platform.Install();
    }

    public void Dispose() => Ui.Dispose();
}
