using LanreVik.Backend;
using LanreVik.Phone;
using LanreVik.ServiceModel;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

// The app's state (MAUI's, the app's statics) is one per process, as on a phone: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tides.Tests;

/// <summary>
/// The backend on a free port of 127.0.0.1 and the phone stand-in running the app against it,
/// with a diver signed in; the phone can be restarted on the same storage.
/// </summary>
public sealed class Phone : IAsyncLifetime
{
    private readonly string data = Path.Combine(Path.GetTempPath(), "lanrevik-tides-tests-" + Guid.NewGuid().ToString("N"));
    private WebApplication backend;
    private Handset handset;

    /// <summary>
    /// Where the phone is when it starts (none: no location).
    /// </summary>
    public (double latitude, double longitude)? Location { get; set; }

    public PhoneApp App { get; private set; }
    public Commands Commands { get; private set; }

    public async Task InitializeAsync()
    {
        backend = await BackendHost.StartAsync("http://127.0.0.1:0");
        var email = "diver" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@lanrevik.test";
        new JsonServiceClient(BackendHost.Url(backend)).Post(new AccountRegister { Email = email, Password = "Zeeland2024", FirstName = "Tia", LastName = "Diver", Language = "en" });
        Start();
        Do("type E-mail " + email);
        Do("type Password Zeeland2024");
        Do("tap Continue");
    }

    /// <summary>
    /// Starts the app as the launcher does.
    /// </summary>
    public void Start()
    {
        handset = Handset.WithApp(data);
        if (Location is { } location)
        {
            handset.SetLocation(location.latitude, location.longitude);
        }
        App = new PhoneApp(handset, BackendHost.Url(backend));
        Commands = new Commands(App);
        App.Start();
    }

    /// <summary>
    /// Closes the app and starts it again.
    /// </summary>
    public void Restart()
    {
        Stop();
        Start();
    }

    /// <summary>
    /// Does the command and gives the screen after it; an error line fails the test.
    /// </summary>
    public string Do(string command)
    {
        var screen = Commands.Run(command);
        Assert.False(screen.StartsWith("error:"), command + ": " + screen);
        return screen;
    }

    public async Task DisposeAsync()
    {
        Stop();
        await backend.DisposeAsync();
        Directory.Delete(data, true);
    }

    private void Stop()
    {
        App.Quit();
        // Only the backend calls of jobs still to come may fail (DGBackendService names their issue).
        Assert.All(App.TakeFaults(), e => Assert.StartsWith("This backend call comes with", e.GetBaseException().Message));
        App.Dispose();
        handset.Dispose();
    }
}
