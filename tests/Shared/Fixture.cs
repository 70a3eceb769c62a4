using System.Reflection;
using LanreVik.Backend;
using LanreVik.Backend.BackOffice;
using LanreVik.Backend.Data;
using LanreVik.Phone;
using LanreVik.ServiceModel;
using LanreVik.Services;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

// The app's state (MAUI's, the app's statics) is one per process, as on a phone: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanreVik.Tests;

/// <summary>
/// The backend stand-in on a free port of 127.0.0.1, in the test process (its container is the
/// host's one), with new divers and clients that send it 004's requests.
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

    public static string NewEmail() => "diver" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@lanrevik.test";

    /// <summary>
    /// What the password reset mail would carry, read from the back office's store.
    /// </summary>
    public static string ResetKey(string email) =>
        HostContext.Resolve<BackOfficeStore>().Locked(customers => customers.Single(c => c.Customer.Email == email).Customer.PasswordResetKey);

    public JsonServiceClient Client(string bearerToken = null) => new JsonServiceClient(Url) { BearerToken = bearerToken };

    public AccountRegisterResponse Register(string email, string password, string firstName = "New", string lastName = "Diver") =>
        Client().Post(new AccountRegister { Email = email, Password = password, FirstName = firstName, LastName = lastName, DisplayName = firstName + " " + lastName, Language = "en" });

    /// <summary>
    /// Signs up a diver (signed in once, so the diver has a profile); the address.
    /// </summary>
    public string SignUp(string firstName = "Anna", string lastName = "de Vries")
    {
        var email = NewEmail();
        Register(email, Phone.Password, firstName, lastName);
        SignIn(email);
        return email;
    }

    /// <summary>
    /// A client signed in as the diver.
    /// </summary>
    public JsonServiceClient SignIn(string email, string password = Phone.Password) =>
        Client(Client().Post(new LoginRequest { UserName = email, Password = password }).BearerToken);

    public AccountProfileResponse Profile(string email) => SignIn(email).Get(new AccountProfileRequest());
}

/// <summary>
/// One backend for all the test classes that name this collection.
/// </summary>
[CollectionDefinition(nameof(BackendCollection))]
public class BackendCollection : ICollectionFixture<Backend>
{
}

/// <summary>
/// The phone stand-in with the app started on it, as `dotnet run --project stubs/Phone` starts it,
/// its storage in a folder of its own, worked through the phone's commands; each answers with the
/// screen as the phone prints it.
/// </summary>
public sealed class Phone : IDisposable
{
    public const string Password = "Zeeland2024";

    private readonly string folder = Path.Combine(Path.GetTempPath(), "lanrevik-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Backend backend;
    private Handset handset;
    private Commands commands;

    /// <summary>
    /// Starts the app; signed in as the diver when an address is given.
    /// </summary>
    public Phone(Backend backend, string email = null)
    {
        this.backend = backend;
        Start();
        if (email != null)
        {
            Assert.StartsWith("== HomePage", SignIn(email));
        }
    }

    /// <summary>
    /// Where the phone is when the app starts (none: no location).
    /// </summary>
    public (double latitude, double longitude)? Location { get; set; }

    public PhoneApp App { get; private set; }

    /// <summary>
    /// The screen after the last command, or after the start.
    /// </summary>
    public string Screen { get; private set; }

    public IBackendService Backend => DependencyService.Get<IBackendService>();

    /// <summary>
    /// A photo file on the phone, for "photo FILE" (a PNG unless given other bytes); its path.
    /// </summary>
    public string Photo(string name, byte[] bytes = null)
    {
        var path = Path.Combine(folder, "DCIM", name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes ?? Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgaPgPAAMCAYDR0b2LAAAAAElFTkSuQmCC"));
        return path;
    }

    /// <summary>
    /// Does the commands, one a line; the screen after the last. A refused command, or a fault the
    /// app did not catch, fails the test.
    /// </summary>
    public string Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            Screen = commands.Run(line);
            Assert.False(Screen.StartsWith("error:"), line + ": " + Screen);
            Assert.False(Screen.Contains("\napp fault:"), line + ": " + Screen);
        }
        return Screen;
    }

    /// <summary>
    /// Signs the user in from the sign-in page.
    /// </summary>
    public string SignIn(string email, string password = Password) =>
        Do("type E-mail address " + email, "type Password " + password, "tap Continue");

    public T OnUi<T>(Func<T> read) => App.OnUi(read);

    /// <summary>
    /// Leaves the app and starts it again, with what the phone stored.
    /// </summary>
    public void Restart()
    {
        Stop();
        Start();
    }

    public void Dispose()
    {
        Stop();
        Directory.Delete(folder, true);
    }

    private void Start()
    {
        handset = Handset.WithApp(folder);
        if (Location is { } location)
        {
            handset.SetLocation(location.latitude, location.longitude);
        }
        // The app makes its database on first use, in the data folder of that time: a started app
        // has none yet, as in a new process on a phone.
        typeof(LanreVik.App).GetField("database", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        App = new PhoneApp(handset, backend.Url);
        commands = new Commands(App);
        App.Start();
        Screen = commands.Show();
    }

    private void Stop()
    {
        App.Quit();
        var faults = App.TakeFaults().ToList();
        App.Dispose();
        handset.Dispose();
        Assert.Empty(faults);
    }
}
