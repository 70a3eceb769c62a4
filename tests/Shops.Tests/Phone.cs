using LanreVik.Backend;
using LanreVik.Phone;
using LanreVik.ServiceModel;
using LanreVik.Services;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

// The app's state (MAUI's, the app's statics) is one per process, as on a phone: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanreVik.Tests;

/// <summary>
/// The backend stand-in on a free port of 127.0.0.1, in this process, with a diver's account.
/// </summary>
public sealed class BackendFixture : IAsyncLifetime
{
    public const string Email = "anna@lanrevik.test";
    public const string Password = "Zeeland2024";

    private WebApplication app;

    public string Url { get; private set; }

    public async Task InitializeAsync()
    {
        app = await BackendHost.StartAsync("http://127.0.0.1:0");
        Url = BackendHost.Url(app);
        new JsonServiceClient(Url).Post(new AccountRegister { Email = Email, Password = Password, FirstName = "Anna", LastName = "Duiker", Language = "en" });
    }

    public Task DisposeAsync() => app.DisposeAsync().AsTask();
}

/// <summary>
/// The app started by the phone stand-in as `dotnet run --project stubs/Phone` starts it, signed
/// in as the diver, and driven by the phone's commands.
/// </summary>
public sealed class Phone : IDisposable
{
    private readonly string data = Path.Combine(Path.GetTempPath(), "lanrevik-shops-tests-" + Guid.NewGuid().ToString("N"));
    private readonly Handset handset;
    private readonly PhoneApp app;
    private readonly Commands commands;

    public Phone(string backendUrl)
    {
        handset = Handset.WithApp(data);
        app = new PhoneApp(handset, backendUrl);
        commands = new Commands(app);
        app.Start();
        Run($"type E-mail address {BackendFixture.Email}");
        Run($"type Password {BackendFixture.Password}");
        Run("tap Continue");
    }

    public IBackendService Backend => DependencyService.Get<IBackendService>();

    /// <summary>
    /// One command, as a user gives it; what the phone shows afterwards. A fault the app did not
    /// catch fails the test.
    /// </summary>
    public string Run(string command)
    {
        var screen = commands.Run(command);
        Assert.DoesNotContain(screen.Split('\n'), l => l.StartsWith("app fault:"));
        return screen;
    }

    public void Dispose()
    {
        app.Quit();
        app.Dispose();
        handset.Dispose();
        Directory.Delete(data, true);
    }
}
