using LanreVik.Backend;
using LanreVik.Backend.Data;
using LanreVik.Phone;
using LanreVik.ServiceModel;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

// The app is one per process (App.Current, the Essentials): one phone at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Profile.Tests;

/// <summary>
/// The backend stand-in on a free port of 127.0.0.1, in this process, for the phones of a test class.
/// </summary>
public sealed class Backend : IAsyncLifetime
{
    private WebApplication app;

    public string Url { get; private set; }

    public LanreVikStore Store => HostContext.Resolve<LanreVikStore>();

    public async Task InitializeAsync()
    {
        app = await BackendHost.StartAsync("http://127.0.0.1:0");
        Url = BackendHost.Url(app);
    }

    public async Task DisposeAsync() => await app.DisposeAsync();

    /// <summary>
    /// A new account with its names, as sign-up and the complete-profile page leave it; its e-mail.
    /// </summary>
    public string NewDiver(string firstName, string lastName)
    {
        var email = firstName.ToLowerInvariant() + Guid.NewGuid().ToString("N")[..8] + "@lanrevik.test";
        new JsonServiceClient(Url).Post(new AccountRegister { Email = email, Password = Phone.Password, FirstName = firstName, LastName = lastName, Language = "en" });
        Client(email).Post(new UpdatePersonalDataRequest { FirstName = firstName, LastName = lastName, DisplayName = firstName + " " + lastName });
        return email;
    }

    /// <summary>
    /// A client signed in as the diver.
    /// </summary>
    public JsonServiceClient Client(string email, string password = Phone.Password)
    {
        var client = new JsonServiceClient(Url);
        client.BearerToken = client.Post(new LoginRequest { UserName = email, Password = password }).BearerToken;
        return client;
    }

    public AccountProfileResponse Profile(string email) => Client(email).Get(new AccountProfileRequest());
}

/// <summary>
/// The phone stand-in with the app, its storage in a folder of its own, worked through the
/// phone's commands; each answers with the screen as the phone prints it.
/// </summary>
public sealed class Phone : IDisposable
{
    public const string Password = "Zeeland2024";

    private readonly Backend backend;
    private Handset handset;
    private PhoneApp app;
    private Commands commands;

    public Phone(Backend backend)
    {
        this.backend = backend;
        DataFolder = Path.Combine(Path.GetTempPath(), "lanrevik-profile-tests-" + Guid.NewGuid().ToString("N"));
        Start();
    }

    public string DataFolder { get; }

    /// <summary>
    /// A photo file on the phone, for "photo FILE"; its path.
    /// </summary>
    public string Photo(string name)
    {
        var path = Path.Combine(DataFolder, "DCIM", name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgaPgPAAMCAYDR0b2LAAAAAElFTkSuQmCC"));
        return path;
    }

    public string Screen => commands.Show();

    /// <summary>
    /// Does the commands, one a line; what the phone shows after the last.
    /// </summary>
    public string Do(params string[] lines)
    {
        string screen = null;
        foreach (var line in lines)
        {
            screen = commands.Run(line);
            Assert.False(screen.StartsWith("error:"), line + ": " + screen);
            Assert.False(screen.Contains("\napp fault:"), line + ": " + screen);
        }
        return screen;
    }

    public string SignIn(string email, string password = Password) =>
        Do("type E-mail address " + email, "type Password " + password, "tap Continue");

    /// <summary>
    /// Leaves the app and starts it again, with what the phone stored.
    /// </summary>
    public void Restart()
    {
        Stop();
        Start();
    }

    /// <summary>
    /// Runs the action on the app's UI thread, as the app's own code runs.
    /// </summary>
    public void OnUi(Func<Task> action) => handset.Ui.Run(action).GetAwaiter().GetResult();

    public void Dispose()
    {
        Stop();
        Directory.Delete(DataFolder, true);
    }

    private void Start()
    {
        handset = Handset.WithApp(DataFolder);
        app = new PhoneApp(handset, backend.Url);
        commands = new Commands(app);
        app.Start();
    }

    private void Stop()
    {
        app.Quit();
        app.Dispose();
        handset.Dispose();
    }
}
