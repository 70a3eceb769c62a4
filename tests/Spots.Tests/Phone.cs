using LanreVik.Backend;
using LanreVik.Phone;
using LanreVik.ServiceModel;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

// One app at a time: the app and MAUI keep their state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanreVik.Tests;

/// <summary>
/// The backend stand-in on a free port of 127.0.0.1, in the test process.
/// </summary>
public sealed class Backend : IAsyncLifetime
{
    private WebApplication app;

    public string Url { get; private set; }

    public async Task InitializeAsync()
    {
        app = await BackendHost.StartAsync("http://127.0.0.1:0");
        Url = BackendHost.Url(app);
    }

    public async Task DisposeAsync() => await app.DisposeAsync();

    /// <summary>
    /// Signs up a diver (signed in once, so the diver has a profile); the address.
    /// </summary>
    public string SignUp(string firstName = "Anna", string lastName = "de Vries")
    {
        var email = "diver" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@lanrevik.test";
        var client = new JsonServiceClient(Url);
        client.Post(new AccountRegister { Email = email, Password = Phone.Password, FirstName = firstName, LastName = lastName, DisplayName = firstName + " " + lastName, Language = "en" });
        client.Post(new LoginRequest { UserName = email, Password = Phone.Password });
        return email;
    }
}

/// <summary>
/// The phone stand-in with the app started on it, as `dotnet run --project stubs/Phone` starts it,
/// and the user's commands.
/// </summary>
public sealed class Phone : IDisposable
{
    public const string Password = "Zeeland2024";

    private readonly string folder = Path.Combine(Path.GetTempPath(), "lanrevik-spots-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Handset handset;
    private readonly Commands commands;

    public Phone(Backend backend)
    {
        handset = Handset.WithApp(folder);
        App = new PhoneApp(handset, backend.Url);
        commands = new Commands(App);
        App.Start();
    }

    public PhoneApp App { get; }

    /// <summary>
    /// Signs the user in from the sign-in page.
    /// </summary>
    public string SignIn(string email) => Do($"type E-mail {email}", $"type Password {Password}", "tap Continue");

    /// <summary>
    /// Runs the commands; the screen after the last one. A refused command fails the test.
    /// </summary>
    public string Do(params string[] lines)
    {
        string screen = null;
        foreach (var line in lines)
        {
            screen = commands.Run(line);
            Assert.False(screen.StartsWith("error:"), line + ": " + screen);
        }
        return screen;
    }

    public T OnUi<T>(Func<T> read) => App.OnUi(read);

    public void Dispose()
    {
        App.Quit();
        App.Dispose();
        handset.Dispose();
        Directory.Delete(folder, true);
    }
}
