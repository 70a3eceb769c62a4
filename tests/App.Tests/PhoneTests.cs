/*
 * Drives the app as a user would, through the Phone's text commands (tap, type, answer, photo,
 * wait), and checks the screen text each command returns, starting with its page header. Backend
 * is an xUnit class fixture shared by every test here, so accounts outlive a test and each test
 * uses its own address. Some checks read the backend's store directly. Restart starts the app
 * again on the same phone and keeps its stored preferences and sign-in.
 */
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Tests;

/// <summary>
/// The jobs as a user does them on the phone: the app started by the phone stand-in as
/// `dotnet run --project stubs/Phone` starts it, driven by the phone's commands.
/// </summary>
public class PhoneTests : IClassFixture<Backend>
{
    private readonly Backend backend;

    public PhoneTests(Backend backend) => this.backend = backend;

    /// <summary>
    /// The tab bar line of a screen showing the home tab.
    /// </summary>
    private const string Tabs = "tabs: [home] log tab 3 heart profile_menu";

    [Fact]
    public void First_start_shows_the_version_then_the_sign_in_page()
    {
        using var phone = new Phone(backend);

        // Opening holds the first screen the app showed, before it moved on to the sign-in page
        // now in Screen.
        Assert.StartsWith("== PreStartPage ==", phone.App.Opening);
        Assert.Contains("label: 1.0 (Build 1)", phone.App.Opening);
        Assert.StartsWith("== SignInPage ==", phone.Screen);
    }

    [Fact]
    public void Trying_out_without_an_account_opens_the_tabs()
    {
        using var phone = new Phone(backend);
        phone.Do("tap Create an account");

        // The way in without an account sits on the sign-up page.
        var screen = phone.Do("tap Try the app without an account");

        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains(Tabs, screen);
    }

    [Fact]
    public void Sign_up_refuses_an_invalid_address_and_a_short_password()
    {
        using var phone = new Phone(backend);
        phone.Do("tap Create an account");
        phone.Do("type E-mail address joost@lanrevik");
        phone.Do("type Password Zeeland2024");
        // This address differs from the one accepted below only by lacking a dot after the at
        // sign; the page refuses it with a label.
        Assert.Contains("label: Invalid email address", phone.Do("tap Create my account"));

        phone.Do("type E-mail address joost@lanrevik.test");
        phone.Do("type Password Zee");
        var screen = phone.Do("tap Create my account");

        Assert.DoesNotContain("Invalid email address", screen);
        // With a valid address the label is gone, the three-letter password is refused with a
        // toast, and the page stays.
        Assert.Contains("toast: Password should be at least 7 characters long", screen);
        Assert.StartsWith("== SignUpPage ==", screen);
    }

    [Fact]
    public async Task Sign_up_completes_the_profile_with_a_photo_then_opens_the_tabs()
    {
        // A fresh address that nobody on the shared backend has used.
        var email = Backend.NewEmail();
        using var phone = new Phone(backend);
        var photo = phone.Photo("joost.png");
        var bytes = File.ReadAllBytes(photo);

        phone.Do("tap Create an account");
        phone.Do($"type E-mail address {email}");
        phone.Do("type Password Zeeland2024");
        Assert.StartsWith("== CompleteProfilePage ==", phone.Do("tap Create my account"));
        phone.Do("type Full name Joost Visser");
        phone.Do("type Describe yourself Wreck diver in the North Sea");
        phone.Do("tap Add a certification");
        // Each tap opens a prompt that answer fills in and confirms with OK. The backend keeps the
        // certifications in this order.
        phone.Do("answer OK PADI Advanced Open Water");
        phone.Do("tap Add a certification");
        phone.Do("answer OK Nitrox");
        phone.Do($"photo {photo}");
        // After the photo command, tapping the avatar placeholder puts that picture on the screen.
        Assert.Contains("image (tap): (photo)", phone.Do("tap avatar_placeholder"));
        var screen = phone.Do("tap Continue");

        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains(Tabs, screen);
        var profile = backend.Profile(email);
        // The full name is stored split at the space into first and last name.
        Assert.Equal(("Joost", "Visser", "Wreck diver in the North Sea"), (profile.FirstName, profile.LastName, profile.Description));
        Assert.Equal(new[] { "PADI Advanced Open Water", "Nitrox" }, profile.Certifications);
        // ProfileUrl is relative to the backend's address, and the backend serves the photo's
        // bytes unchanged.
        Assert.Equal(bytes, await new HttpClient().GetByteArrayAsync(new Uri(new Uri(backend.Url), profile.ProfileUrl)));
    }

    [Fact]
    public void Sign_up_with_an_address_already_taken_says_so()
    {
        // SignUp makes an account on the backend and returns its address; the account's password
        // is Zeeland2024, as the sign-in test shows.
        var email = backend.SignUp();
        using var phone = new Phone(backend);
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
        var email = backend.SignUp();
        using var phone = new Phone(backend);

        // One digit off the account's password.
        phone.SignIn(email, "Zeeland2025");
        Assert.StartsWith("== SignInPage ==", phone.Screen);
        Assert.Contains("toast: ERROR TRY AGAIN", phone.Screen);

        // Only the password is typed again, because the address that SignIn entered stays in its
        // field.
        phone.Do("type Password Zeeland2024");
        var screen = phone.Do("tap Continue");
        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains(Tabs, screen);
    }

    [Fact]
    public void Forgotten_password_signs_in_with_the_reset_code_and_asks_for_a_new_password()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);

        Assert.Contains("dialog prompt \"E-mail address\"", phone.Do("tap Forgot password?"));
        var screen = phone.Do($"answer OK {email}");
        Assert.Contains("toast: We sent you an e-mail with a reset code", screen);
        Assert.Contains("entry: [Reset code] \"\"", screen);

        // The account's reset code, read from the backend.
        var code = Backend.ResetKey(email);
        phone.Do($"type Reset code {code}");
        Assert.Contains("dialog alert: You signed in with a reset code", phone.Do("tap Continue"));
        // answer OK closes the alert, and the new password is then asked for twice.
        Assert.Contains("dialog prompt \"Enter a new password\"", phone.Do("answer OK"));
        Assert.Contains("dialog prompt \"Confirm your new password\"", phone.Do("answer Ok Grevelingen7"));
        screen = phone.Do("answer Ok Grevelingen7");

        Assert.StartsWith("== HomePage ==", screen);
        Assert.Contains("toast: Your password has been changed", screen);
        // Checked on the backend as well: the account signs in with the new password.
        backend.SignIn(email, "Grevelingen7");
    }

    [Fact]
    public void Next_start_signs_in_by_itself_and_is_premium_only_with_a_code_for_the_device()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);
        Assert.StartsWith("== HomePage ==", phone.Screen);
        // The device id that the premium code below is registered to, read from the running app.
        var deviceId = App.IdService.GetDeviceId();

        phone.Restart();
        Assert.StartsWith("== HomePage ==", phone.Screen);
        // The user is signed in again on restart without typing anything, but has no premium code
        // yet.
        Assert.False(phone.Backend.IsPremium);

        backend.Store.AddPremiumCode(new PremiumCode
        {
            Code = "DIVE-" + deviceId,
            Email = email,
            Enddate = DateTime.Now.AddYears(1),
            Registrations = new List<PremiumCodeRegistration> { new PremiumCodeRegistration { DeviceTag = deviceId, Datetime = DateTime.Now } },
        });
        // After a restart, a code registered for this device with a year left makes the app
        // premium.
        phone.Restart();
        Assert.StartsWith("== HomePage ==", phone.Screen);
        Assert.True(phone.Backend.IsPremium);
    }

    [Fact]
    public void Logging_out_from_settings_shows_the_sign_in_page_also_on_the_next_start()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);
        phone.Do("tap profile_menu");
        Assert.StartsWith("== SettingsPage", phone.Do("tap Settings"));

        Assert.StartsWith("== SignInPage ==", phone.Do("tap Sign out"));

        // Signing out also drops the stored sign-in, so the next start asks again.
        phone.Restart();
        Assert.StartsWith("== SignInPage ==", phone.Screen);
    }

    [Fact]
    public void Fourth_start_asks_for_a_review_and_the_store_version_needs_no_update()
    {
        using var phone = new Phone(backend);
        // The Phone's own start is the first, so these three restarts make the fourth.
        for (var start = 2; start <= 4; start++)
        {
            phone.Restart();
        }

        // The review request, and an update prompt if the version were old, come 5 seconds in.
        var screen = phone.Do("wait 5500");

        Assert.Contains("store: the app asks for a review", screen);
        // No dialog at all, so there is no update prompt for version 1.0.
        Assert.DoesNotContain("dialog", screen);
        // The start counter kept in preferences has reached 4.
        Assert.Equal(4, Microsoft.Maui.Storage.Preferences.Get("start_count", 0));
    }
}
