/*
 * Runs profile and settings tasks through the phone harness against a backend fixture shared by
 * the class. Each test then checks the phone's screen text or what the backend holds: the profile,
 * premium codes and sign-in. Every test signs up a diver of its own, so names, codes and passwords
 * changed in one test do not reach another. Phone.Do takes several commands in a row and returns
 * the screen after the last one. IsPremium reads the premium state from the app's backend service
 * on the UI thread.
 */
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.Tests;

/// <summary>
/// The profile and settings jobs, each done from the phone as a diver would, against the backend.
/// </summary>
public class ProfileTests : IClassFixture<Backend>
{
    /// <summary>
    /// Shared by the class; it signs divers up and in, reads profiles and exposes the store for
    /// premium codes.
    /// </summary>
    private readonly Backend backend;

    public ProfileTests(Backend backend)
    {
        this.backend = backend;
    }

    [Fact]
    public void Profile_tab_edits_photo_name_description_and_certifications_and_cancel_keeps_them()
    {
        var email = backend.SignUp("Bram", "Visser");
        using var phone = new Phone(backend, email);

        // Registers a photo, hands it to the photo command and confirms with the camera icon; the
        // stored profile URL then ends in /avatar.
        phone.Do("tap profile_menu", "photo " + phone.Photo("reef.png"), "tap icon Camera_alt");
        // Edit opens an entry dialog: OK saves the typed text, and Cancel drops it.
        phone.Do("tap icon Edit", "type MainEntry Bram de Zeeuw", "tap OK");
        phone.Do("tap icon Edit", "type MainEntry Someone Else", "tap Cancel");
        // A name without a last name is not sent.
        Assert.Contains("toast: Please enter your first and last name", phone.Do("tap icon Edit", "type MainEntry Bram", "tap OK"));
        phone.Do("tap icon Edit", "type MainEntry Bram de Zeeuw", "tap OK");
        // "Edit #2" is the second edit button, used for the description; the second value is
        // cancelled, so the first stays.
        phone.Do("tap icon Edit #2", "type MainEntry Night diver", "tap OK", "tap icon Edit #2", "type MainEntry Day diver", "tap Cancel");
        phone.Do("tap icon Add", "type MainEntry PADI Open Water", "tap OK", "tap icon Add", "type MainEntry Nitrox", "tap OK");
        // An empty certification is not added.
        phone.Do("tap icon Add", "tap OK");
        // Clear closes the editor and shows the profile tab with the saved values.
        var screen = phone.Do("tap icon Clear");

        Assert.Contains("label: Bram de Zeeuw", screen);
        Assert.Contains("label: Night diver", screen);
        // A new diver shows zero dives logged.
        Assert.Contains("label: 0\nlabel: Dives logged", screen);
        var profile = backend.Profile(email);
        // The one-line name is split at the first space: the first word becomes the first name,
        // and the rest becomes the last name.
        Assert.Equal(("Bram", "de Zeeuw", "Night diver"), (profile.FirstName, profile.LastName, profile.Description));
        Assert.Equal(new[] { "Nitrox" }, profile.Certifications);
        Assert.EndsWith("/avatar", profile.ProfileUrl);

        // Preview opens the diver's own profile as a modal page.
        Assert.StartsWith("== ProfilePage (modal)", phone.Do("tap Preview profile"));
        Assert.Contains("label: Nitrox", phone.Screen);
        // Clear closes the modal before Settings is tapped.
        Assert.StartsWith("== SettingsPage", phone.Do("tap icon Clear", "tap Settings"));
    }

    [Fact]
    public void A_divers_profile_shows_that_diver()
    {
        var other = backend.SignUp("Carla", "Smit");
        var carla = backend.SignIn(other);
        // A second diver is set up through the API with a description, two certifications and,
        // below, two logs.
        carla.Post(new UpdateProfileRequest { Description = "Cave diver", Certifications = new List<string> { "TDI Cave", "CMAS 3 star" } });
        foreach (var day in new[] { 3, 4 })
        {
            carla.Post(new DiveLogAddRequest { SpotReference = "denosse0002", DateDive = new DateTime(2025, 3, day), Remarks = "Clear water", Stars = 4, Language = "en" });
        }
        using var phone = new Phone(backend, backend.SignUp("Bram", "Visser"));

        // The search icon opens a search field, and tapping the result opens that diver's profile
        // as a modal.
        var screen = phone.Do("tap (icon)", "type Search carla", "tap Carla Smit");

        Assert.StartsWith("== ProfilePage (modal)", screen);
        Assert.Contains("label: Carla Smit", screen);
        Assert.Contains("label: Cave diver", screen);
        // Certifications appear in the order posted, one label each.
        Assert.Contains("label: TDI Cave\nlabel: CMAS 3 star", screen);
        // Both posted logs are counted.
        Assert.Contains("label: 2\nlabel: Dives logged", screen);
    }

    [Fact]
    public void Subscriber_codes_refuse_an_unknown_code_and_register_this_device_under_a_bought_one()
    {
        var email = backend.SignUp("Bram", "Visser");
        using var phone = new Phone(backend, email);
        phone.Do("tap profile_menu", "tap Settings", "tap Subscriber code");

        // An unknown code is refused with the exception's message as a toast, and no device list
        // appears.
        var refused = phone.Do("type e.g. ABCD-1234 NOPE-0000", "tap Validate code");
        Assert.Contains("toast: Exception of type 'LanreVik.ServiceModel.Exceptions.CodeInvalidException' was thrown.", refused);
        Assert.DoesNotContain("Connected devices", refused);

        // Bought outside the app: one for the diver's address, one as a present for nobody's.
        backend.Store.AddPremiumCode(new PremiumCode { Code = "ZEEL-2025", Email = email, Enddate = DateTime.Now.AddYears(1) });
        backend.Store.AddPremiumCode(new PremiumCode { Code = "GIFT-7731" });
        // Reopening the page lists the code tied to the diver's address, yet the app is not
        // premium until this device is added.
        Assert.Contains("label: ZEEL-2025\nlabel: Valid through: ", phone.Do("back", "tap Subscriber code"));
        Assert.False(IsPremium(phone));

        // Validating the second code adds this device to it; with no end date it shows as
        // Unlimited.
        var added = phone.Do("tap Add this device to the code", "type e.g. ABCD-1234 GIFT-7731", "tap Validate code");
        Assert.Contains("label: GIFT-7731\nlabel: Unlimited\nlabel: Connected devices\nlabel: Android device", added);
        Assert.DoesNotContain("button: Add this device to the code", added);
        Assert.True(IsPremium(phone));

        // Two taps on the delete icon remove the device, which ends premium and brings back the
        // add button.
        var deleted = phone.Do("tap icon Delete", "tap icon Delete");
        Assert.DoesNotContain("Android device", deleted);
        Assert.Contains("button: Add this device to the code", deleted);
        Assert.False(IsPremium(phone));
    }

    [Fact]
    public void Premium_ends_when_the_code_runs_out_and_a_code_run_out_is_refused()
    {
        var email = backend.SignUp("Bram", "Visser");
        // A code tied to the diver's address and valid for one more month; adding the device makes
        // the app premium.
        var code = new PremiumCode { Code = "ZEEL-2024", Email = email, Enddate = DateTime.Now.AddMonths(1) };
        backend.Store.AddPremiumCode(code);
        using var phone = new Phone(backend, email);
        phone.Do("tap profile_menu", "tap Settings", "tap Subscriber code", "tap Add this device to the code");
        Assert.True(IsPremium(phone));

        // The end date is moved to yesterday, and the app is restarted before premium is checked.
        code.Enddate = DateTime.Now.AddDays(-1);
        phone.Restart();

        Assert.False(IsPremium(phone));
        var screen = phone.Do("tap profile_menu", "tap Settings", "tap Subscriber code");
        // The page shows the end date as day, full month name and year, and offers no add button
        // for a code past its end.
        Assert.Contains("label: ZEEL-2024\nlabel: Valid through: " + code.Enddate.Value.ToString("d MMMM yyyy"), screen);
        Assert.DoesNotContain("button: Add this device to the code", screen);
        // Entering a code past its end is refused as not active.
        Assert.Contains("toast: Exception of type 'LanreVik.ServiceModel.Exceptions.CodeNotActiveException' was thrown.",
            phone.Do("type e.g. ABCD-1234 ZEEL-2024", "tap Validate code"));
    }

    private static bool IsPremium(Phone phone)
    {
        var premium = false;
        // OnUi runs the read on the UI thread; the result is taken from the local once OnUi
        // returns.
        phone.OnUi(() => Task.FromResult(premium = Microsoft.Maui.Controls.DependencyService.Get<LanreVik.Services.IBackendService>().IsPremium));
        return premium;
    }

    [Fact]
    public void Personal_details_save_the_name_change_the_password_and_terminate_with_the_code()
    {
        var email = backend.SignUp("Bram", "Visser");
        using var phone = new Phone(backend, email);
        // Saving a full name writes the display name to the backend.
        phone.Do("tap profile_menu", "tap Settings", "tap Personal details", "type Full name Bram van Dijk", "tap Save details");
        Assert.Equal("Bram van Dijk", backend.Profile(email).DisplayName);
        // Spaces before the first name stay out of the last name.
        phone.Do("type Full name \"  Anna de Vries\"", "tap Save details");
        Assert.Equal(("Anna", "de Vries"), (backend.Profile(email).FirstName, backend.Profile(email).LastName));

        // A wrong current password is refused at the first prompt.
        Assert.Contains("toast: Incorrect password", phone.Do("tap Change password", "answer Ok Zeeland2023"));
        // The right current password leads to a prompt for a new one; a new password under seven
        // characters is refused.
        phone.Do("tap Change password", "answer Ok " + Phone.Password);
        Assert.Contains("toast: Password should be at least 7 characters long", phone.Do("answer Ok short"));
        // The new password, entered twice, is accepted and then works for sign-in.
        Assert.Contains("toast: Your password has been changed", phone.Do("answer Ok Grevelingen1", "answer Ok Grevelingen1"));
        Assert.NotNull(backend.SignIn(email, "Grevelingen1"));

        // Tapping terminate with an empty code only shows the code field.
        Assert.Contains("entry: [Code] \"\"", phone.Do("tap Terminate account"));
        // This code keeps the details page open and terminates nothing.
        Assert.StartsWith("== PersonalDetailsPage", phone.Do("type Code 907856", "tap Terminate account"));
        // The second code, confirmed with Ok, ends on the sign-in page, after which the old
        // password no longer signs in.
        var terminated = phone.Do("type Code 907865", "tap Terminate account", "answer Ok");
        Assert.StartsWith("== SignInPage", terminated);
        Assert.Contains("toast: Your account has been terminated", terminated);
        Assert.Throws<WebServiceException>(() => backend.SignIn(email, "Grevelingen1"));
    }

    [Fact]
    public void Settings_open_each_page_and_sign_out()
    {
        using var phone = new Phone(backend, backend.SignUp("Bram", "Visser"));
        phone.Do("tap profile_menu", "tap Settings");

        foreach (var (item, page) in new[]
        {
            ("Personal details", "PersonalDetailsPage"), ("Language", "LanguagePage"), ("Subscriber code", "SubscriberCodesPage"),
            ("Tide planner", "TidePlannerSettingsPage"), ("About this app", "InfoPage"), ("Feedback and bugs", "FeedbackAndBugsPage"),
            ("Help us", "HelpUsPage"), ("Disclaimer", "InfoPage"), ("Privacy policy", "InfoPage"),
        })
        {
            // Each item opens its page with Settings as the back target, and back returns there
            // before the next item; three items share the info page.
            Assert.StartsWith($"== {page} (back: SettingsPage)", phone.Do("tap " + item));
            phone.Do("back");
        }

        Assert.StartsWith("== SignInPage", phone.Do("tap Sign out"));
        // Signing out still holds after a restart.
        phone.Restart();
        Assert.StartsWith("== SignInPage", phone.Screen);
    }

    [Fact]
    public void Language_is_stored_shown_and_kept_after_a_restart()
    {
        using var phone = new Phone(backend, backend.SignUp("Bram", "Visser"));
        phone.Do("tap profile_menu", "tap Settings", "tap Language");

        // Choosing German shows a toast already in German.
        Assert.Contains("toast: Sprache geändert", phone.Do("tap Deutsch"));
        // After waiting 2.5 s the app shows the home page with German labels.
        var german = phone.Do("wait 2500");
        Assert.StartsWith("== HomePage", german);
        Assert.Contains("button: Gezeitenplaner Oosterschelde", german);

        phone.Restart();
        // After a restart the profile menu is still in German.
        Assert.Contains("Profil bearbeiten", phone.Do("tap profile_menu"));
        phone.Do("tap Einstellungen", "tap Sprache");
        // The language already chosen changes nothing.
        Assert.DoesNotContain("toast:", phone.Do("tap Deutsch"));
        Assert.Contains("toast: Taal gewijzigd", phone.Do("tap Nederlands"));
        // Choosing Dutch switches the labels again after the same wait.
        Assert.Contains("button: Getijdenplanner Oosterschelde", phone.Do("wait 2500"));
    }

    [Fact]
    public void Subscribe_page_and_premium_banner_open_the_subscription_site_in_the_browser()
    {
        using var phone = new Phone(backend, backend.SignUp("Bram", "Visser"));
        // Both routes must end in the same browser address.
        const string Site = "opened browser: https://www.diveguide-subscriptions.example/abonneren";

        phone.Do("tap profile_menu", "tap Settings", "tap Subscriber code", "tap Get a new code");
        Assert.Contains(Site, phone.Do("tap Get a subscriber code"));
        // The banner on a spot's page, for a diver without premium.
        phone.Do("tap icon Clear", "tap home", "tap (icon)", "type Search dreischor", "tap Dreischor");
        Assert.StartsWith("== SubscribePage (modal)", phone.Do("tap Subscribe now"));
        Assert.Contains(Site, phone.Do("tap Get a subscriber code"));
    }

    [Fact]
    public void Feedback_and_bugs_hand_the_text_and_photos_to_the_e_mail_composer()
    {
        using var phone = new Phone(backend, backend.SignUp("Bram", "Visser"));
        // Three photos are added, and then the second clear icon removes the second photo.
        phone.Do("tap profile_menu", "tap Settings", "tap Feedback and bugs", "type Describe your feedback The tide planner shows the wrong day",
            "photo " + phone.Photo("reef.png"), "tap Upload your photos", "photo " + phone.Photo("wreck.png"), "tap icon Add",
            "photo " + phone.Photo("boat.png"), "tap icon Add", "tap icon Clear #2");

        var sent = phone.Do("tap Send feedback");

        Assert.StartsWith("== SettingsPage", sent);
        // The composer receives the subject, the text and the remaining photos in order, and the
        // page returns to Settings.
        Assert.Contains("opened e-mail to info@appmaker.example: Lanrevik verzoek | The tide planner shows the wrong day | attached: reef.png, boat.png", sent);
    }

    [Fact]
    public void Info_pages_show_their_sections_and_help_pages_open_the_portal()
    {
        using var phone = new Phone(backend, backend.SignUp("Bram", "Visser"));
        phone.Do("tap profile_menu", "tap Settings");

        // An info page shows a heading label followed by its text.
        Assert.Contains("label: Disclaimer\nlabel: Diving is at your own risk.", phone.Do("tap Disclaimer"));
        var privacy = phone.Do("back", "tap Privacy policy", "tap Read our privacy policy");
        Assert.Contains("label: Privacy\nlabel: We keep only the data the app needs", privacy);
        Assert.Contains("opened browser: https://www.spotguide.example/en/privacy", privacy);

        phone.Do("back", "tap Help us");
        // Each help item leads through a page whose button opens the portal in the browser.
        Assert.Contains("opened browser: https://portal.diveguide.example/divespots", phone.Do("tap Add a new dive spot", "tap Go to the portal"));
        Assert.Contains("opened browser: https://portal.diveguide.example/", phone.Do("tap icon Clear", "tap My Divers Guide", "tap Go to My Divers Guide"));
        // From a spot's page.
        phone.Do("tap icon Clear", "tap home", "tap (icon)", "type Search dreischor", "tap Dreischor");
        // The spot page's edit link leads to the same portal page as the settings help item.
        Assert.Contains("opened browser: https://portal.diveguide.example/divespots", phone.Do("tap Edit this spot", "tap Go to the portal"));
    }
}
