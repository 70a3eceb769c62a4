using LanreVik.Backend;
using LanreVik.Backend.BackOffice;
using LanreVik.Backend.Data;
using LanreVik.Phone;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using LanreVik.Services;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

// The app's state (MAUI's, the app's statics) is one per process, as on a phone: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanreVik.Tests;

/// <summary>
/// The backend stand-in on a free port of 127.0.0.1, in this process.
/// </summary>
public sealed class BackendFixture : IAsyncLifetime
{
    private WebApplication app;

    public string Url { get; private set; }

    public async Task InitializeAsync()
    {
        app = await BackendHost.StartAsync("http://127.0.0.1:0");
        Url = BackendHost.Url(app);
    }

    public Task DisposeAsync() => app.DisposeAsync().AsTask();

    public void Register(string email, string password) =>
        new JsonServiceClient(Url).Post(new AccountRegister { Email = email, Password = password, FirstName = "Joost", LastName = "Visser", Language = "nl" });
}

/// <summary>
/// The jobs as a user does them on the phone: the app started by the phone stand-in as
/// `dotnet run --project stubs/Phone` starts it, driven by the phone's commands.
/// </summary>
public class PhoneTests : IClassFixture<BackendFixture>, IDisposable
{
    private readonly BackendFixture backend;
    private readonly string phoneData = Path.Combine(Path.GetTempPath(), "lanrevik-phone-tests-" + Guid.NewGuid().ToString("N"));

    public PhoneTests(BackendFixture backend) => this.backend = backend;

    public void Dispose() => Directory.Delete(phoneData, true);

    /// <summary>
    /// The app started on the phone; a second start on the same data is the app's next start.
    /// </summary>
    private sealed class Phone : IDisposable
    {
        private readonly Handset handset;
        private readonly PhoneApp app;
        private readonly Commands commands;

        public Phone(string data, string backendUrl)
        {
            handset = Handset.WithApp(data);
            app = new PhoneApp(handset, backendUrl);
            commands = new Commands(app);
            app.Start();
            Opening = app.Opening;
            Screen = commands.Show();
        }

        public string Opening { get; }
        public string Screen { get; private set; }
        public IBackendService Backend => DependencyService.Get<IBackendService>();
        public string DeviceId => App.IdService.GetDeviceId();

        public string Do(string command) => Screen = commands.Run(command);

        public void Dispose()
        {
            app.Quit();
            app.Dispose();
            handset.Dispose();
        }
    }

    private Phone Start() => new Phone(phoneData, backend.Url);

    private static string NewEmail() => "diver" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@lanrevik.test";

    private static void SignIn(Phone phone, string email, string password)
    {
        phone.Do($"type E-mail address {email}");
        phone.Do($"type Password {password}");
        phone.Do("tap Continue");
    }

    private const string Tabs = "tabs: [home] log tab 3 heart profile_menu";

    [Fact]
    public void First_start_shows_the_version_then_the_sign_in_page()
    {
        using var phone = Start();

        Assert.StartsWith("== PreStartPage ==", phone.Opening);
        Assert.Contains("label: 1.0 (Build 1)", phone.Opening);
        Assert.StartsWith("== SignInPage ==", phone.Screen);
    }

    [Fact]
    public void Trying_out_without_an_account_opens_the_tabs()
    {
        using var phone = Start();
        phone.Do("tap Create an account");

        var screen = phone.Do("tap Try the app without an account");

        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains(Tabs, screen);
    }

    [Fact]
    public void Sign_up_refuses_an_invalid_address_and_a_short_password()
    {
        using var phone = Start();
        phone.Do("tap Create an account");
        phone.Do("type E-mail address joost@lanrevik");
        phone.Do("type Password Zeeland2024");
        Assert.Contains("label: Invalid email address", phone.Do("tap Create my account"));

        phone.Do("type E-mail address joost@lanrevik.test");
        phone.Do("type Password Zee");
        var screen = phone.Do("tap Create my account");

        Assert.DoesNotContain("Invalid email address", screen);
        Assert.Contains("toast: Password should be at least 7 characters long", screen);
        Assert.StartsWith("== SignUpPage ==", screen);
    }

    [Fact]
    public async Task Sign_up_completes_the_profile_with_a_photo_then_opens_the_tabs()
    {
        var email = NewEmail();
        var photo = Path.Combine(phoneData, "joost.png");
        using var phone = Start();
        var bytes = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYPgPAAEDAQAIicLsAAAAAElFTkSuQmCC");
        File.WriteAllBytes(photo, bytes);

        phone.Do("tap Create an account");
        phone.Do($"type E-mail address {email}");
        phone.Do("type Password Zeeland2024");
        Assert.StartsWith("== CompleteProfilePage ==", phone.Do("tap Create my account"));
        phone.Do("type Full name Joost Visser");
        phone.Do("type Describe yourself Wreck diver in the North Sea");
        phone.Do("tap Add a certification");
        phone.Do("answer OK PADI Advanced Open Water");
        phone.Do("tap Add a certification");
        phone.Do("answer OK Nitrox");
        phone.Do($"photo {photo}");
        Assert.Contains("image (tap): (photo)", phone.Do("tap avatar_placeholder"));
        var screen = phone.Do("tap Continue");

        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains(Tabs, screen);
        var client = new JsonServiceClient(backend.Url);
        client.BearerToken = client.Post(new LoginRequest { UserName = email, Password = "Zeeland2024" }).BearerToken;
        var profile = client.Get(new AccountProfileRequest());
        Assert.Equal(("Joost", "Visser", "Wreck diver in the North Sea"), (profile.FirstName, profile.LastName, profile.Description));
        Assert.Equal(new[] { "PADI Advanced Open Water", "Nitrox" }, profile.Certifications);
        Assert.Equal(bytes, await new HttpClient().GetByteArrayAsync(new Uri(new Uri(backend.Url), profile.ProfileUrl)));
    }

    [Fact]
    public void Sign_up_with_an_address_already_taken_says_so()
    {
        var email = NewEmail();
        backend.Register(email, "Zeeland2024");
        using var phone = Start();
        phone.Do("tap Create an account");
        phone.Do($"type E-mail address {email}");
        phone.Do("type Password Oosterschelde1");

        var screen = phone.Do("tap Create my account");

        Assert.StartsWith("== SignUpPage ==", screen);
        Assert.Contains("label: Email address already exists", screen);
    }

    [Fact]
    public void Sign_in_opens_the_tabs_and_a_wrong_password_is_refused()
    {
        var email = NewEmail();
        backend.Register(email, "Zeeland2024");
        using var phone = Start();

        SignIn(phone, email, "Zeeland2025");
        Assert.StartsWith("== SignInPage ==", phone.Screen);
        Assert.Contains("toast: ERROR TRY AGAIN", phone.Screen);

        phone.Do("type Password Zeeland2024");
        var screen = phone.Do("tap Continue");
        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains(Tabs, screen);
    }

    [Fact]
    public void Forgotten_password_signs_in_with_the_reset_code_and_asks_for_a_new_password()
    {
        var email = NewEmail();
        backend.Register(email, "Zeeland2024");
        using var phone = Start();

        Assert.Contains("dialog prompt \"E-mail address\"", phone.Do("tap Forgot password?"));
        var screen = phone.Do($"answer OK {email}");
        Assert.Contains("toast: We sent you an e-mail with a reset code", screen);
        Assert.Contains("entry: [Reset code] \"\"", screen);

        var code = HostContext.Resolve<BackOfficeStore>().Locked(customers => customers.Single(x => x.Customer.Email == email).Customer.PasswordResetKey);
        phone.Do($"type Reset code {code}");
        Assert.Contains("dialog alert: You signed in with a reset code", phone.Do("tap Continue"));
        Assert.Contains("dialog prompt \"Enter a new password\"", phone.Do("answer OK"));
        Assert.Contains("dialog prompt \"Confirm your new password\"", phone.Do("answer Ok Grevelingen7"));
        screen = phone.Do("answer Ok Grevelingen7");

        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains("toast: Your password has been changed", screen);
        new JsonServiceClient(backend.Url).Post(new LoginRequest { UserName = email, Password = "Grevelingen7" });
    }

    [Fact]
    public void Next_start_signs_in_by_itself_and_is_premium_only_with_a_code_for_the_device()
    {
        var email = NewEmail();
        backend.Register(email, "Zeeland2024");
        string deviceId;
        using (var first = Start())
        {
            SignIn(first, email, "Zeeland2024");
            Assert.StartsWith("== HomePage ==", first.Screen);
            deviceId = first.DeviceId;
        }

        using (var second = Start())
        {
            Assert.StartsWith("== HomePage ==", second.Screen);
            Assert.False(second.Backend.IsPremium);
        }

        HostContext.Resolve<LanreVikStore>().AddPremiumCode(new PremiumCode
        {
            Code = "DIVE-" + deviceId,
            Email = email,
            Enddate = DateTime.Now.AddYears(1),
            Registrations = new List<PremiumCodeRegistration> { new PremiumCodeRegistration { DeviceTag = deviceId, Datetime = DateTime.Now } },
        });
        using var third = Start();
        Assert.StartsWith("== HomePage ==", third.Screen);
        Assert.True(third.Backend.IsPremium);
    }

    [Fact]
    public void Logging_out_from_settings_shows_the_sign_in_page_also_on_the_next_start()
    {
        var email = NewEmail();
        backend.Register(email, "Zeeland2024");
        using (var phone = Start())
        {
            SignIn(phone, email, "Zeeland2024");
            phone.Do("tap profile_menu");
            Assert.StartsWith("== SettingsPage", phone.Do("tap Settings"));

            Assert.StartsWith("== SignInPage ==", phone.Do("tap Sign out"));
        }

        using var next = Start();
        Assert.StartsWith("== SignInPage ==", next.Screen);
    }

    [Fact]
    public void Fourth_start_asks_for_a_review_and_the_store_version_needs_no_update()
    {
        for (var start = 1; start <= 3; start++)
        {
            using var phone = Start();
        }

        using var fourth = Start();
        // The review request, and an update prompt if the version were old, come 5 seconds in.
        var screen = fourth.Do("wait 5500");

        Assert.Contains("store: the app asks for a review", screen);
        Assert.DoesNotContain("dialog", screen);
        Assert.Equal(4, Microsoft.Maui.Storage.Preferences.Get("start_count", 0));
    }
}
