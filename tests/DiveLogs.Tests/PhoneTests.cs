/*
 * Drives the app through a phone harness, one text command per step, against a backend fixture
 * shared by the collection, and checks both the screen text each command returns and what the
 * backend stored. The constructor signs up a new diver for every test instance and keeps a
 * signed-in JSON client for that account. SignedIn opens a fresh phone as the same diver, so logs
 * posted through the client appear in the app. Log posts a log straight to the backend. Items
 * turns a screen dump into a list that can be compared, with every partner advert reduced to one
 * marker.
 */
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.Tests;

/// <summary>
/// The dive log jobs as a user does them on the phone: the app started by the phone stand-in as
/// `dotnet run --project stubs/Phone` starts it, driven by the phone's commands.
/// </summary>
[Collection(nameof(BackendCollection))]
public class PhoneTests
{
    /// <summary>
    /// Fixture shared with every class in the collection; it creates accounts and API clients.
    /// </summary>
    private readonly Backend backend;
    /// <summary>
    /// Sign-up address of this instance's diver; SignedIn passes it to each Phone so that the app
    /// and the client act as one account.
    /// </summary>
    private readonly string email;
    /// <summary>
    /// Client holding the diver's sign-in, used to post logs and read them back without going
    /// through the app.
    /// </summary>
    private readonly JsonServiceClient diver;

    public PhoneTests(Backend backend)
    {
        this.backend = backend;
        // The first and last name given here are the display name that the details, share and
        // feedback checks later expect.
        email = backend.SignUp("New", "Diver");
        diver = backend.SignIn(email);
    }

    /// <summary>
    /// The app on a new phone, signed in as this test's diver.
    /// </summary>
    private Phone SignedIn() => new Phone(backend, email);

    /// <summary>
    /// Resolved from the host's container on each access; tests read saved logs, photos, feedback
    /// and partners through it.
    /// </summary>
    private static LanreVikStore Store => HostContext.Resolve<LanreVikStore>();

    /// <summary>
    /// The list's items in order: a log by its remarks (after spot, date and country), an advert
    /// as "partner".
    /// </summary>
    private static List<string> Items(string screen)
    {
        // Active partner names are fetched once per call; an item whose first field matches one of
        // them counts as an advert.
        var partners = Store.ActivePartners().Select(p => p.Name).ToList();
        // Each "item: " line loses its six-character prefix and is split on " | ", so for "item: S
        // | D | C | Dive 3 | ★★★☆☆" index 3 yields "Dive 3"; an advert line is only read at index
        // 0.
        return screen.Split('\n').Where(l => l.StartsWith("item: ")).Select(l => l.Substring(6).Split(" | "))
            .Select(parts => partners.Contains(parts[0]) ? "partner" : parts[3]).ToList();
    }

    /// <summary>
    /// Posts as the diver, so the log exists before the app loads it; the remarks "Dive " plus the
    /// number are what Items returns, and visibility, temperature and depth are the same for every
    /// log.
    /// </summary>
    private DiveLog Log(int number, string spot, DateTime day, int stars = 3) => diver.Post(new DiveLogAddRequest
    {
        SpotReference = spot, DateDive = day, Remarks = "Dive " + number, Stars = stars, MetersVisible = 12, WaterTemperature = 11, DepthForTemp = 20, Language = "en",
    });

    [Fact]
    public void The_logbook_pages_my_logs_newest_first_with_a_partner_after_each_page_and_filters_by_spot_and_day()
    {
        // The diver has no logs yet, so the first open of the log tab shows the empty state.
        using var phone = SignedIn();
        var empty = phone.Do("tap log");
        // Seven logs, one per month on the 10th; even numbers go to one spot and odd numbers to
        // the other, so the spot filter later keeps Dive 6, 4 and 2.
        for (var i = 1; i <= 7; i++)
        {
            Log(i, i % 2 == 0 ? "denosse0002" : "zlbrug00001", new DateTime(2025, i, 10, 11, 0, 0));
        }
        // Going home and opening the tab again gives a list that includes the logs posted
        // meanwhile.
        phone.Do("tap home");

        // The first page holds five logs, newest first, then an advert; one scroll adds the last
        // two logs and another advert; a further scroll finds nothing new.
        var first = phone.Do("tap log");
        var second = phone.Do("scroll");
        var third = phone.Do("scroll");
        phone.Do("tap icon Search");
        // Typing part of a spot name offers matches; tapping one filters the list and shows the
        // chosen spot as a tappable label.
        phone.Do("type Spot name osse");
        var bySpot = phone.Do("tap Den Osse");
        phone.Do("tap icon Date_range");
        // Answering the date picker with a day keeps only the log dived on that day.
        var byDay = phone.Do("answer OK 2025-04-10");

        Assert.Contains("label: No dive logs yet", empty);
        Assert.Contains("button: Log your dive", empty);
        Assert.Equal(new[] { "Dive 7", "Dive 6", "Dive 5", "Dive 4", "Dive 3", "partner" }, Items(first));
        Assert.Equal(new[] { "Dive 7", "Dive 6", "Dive 5", "Dive 4", "Dive 3", "partner", "Dive 2", "Dive 1", "partner" }, Items(second));
        Assert.Equal(Items(second), Items(third));
        Assert.Contains("label (tap): Den Osse", bySpot);
        Assert.Equal(new[] { "Dive 6", "Dive 4", "Dive 2", "partner" }, Items(bySpot));
        Assert.Equal(new[] { "Dive 4", "partner" }, Items(byDay));
    }

    [Fact]
    public void A_spots_recent_logs_lead_to_all_its_logs_under_its_name()
    {
        // The count below is taken from the store rather than fixed, because another test in this
        // class also logs at this spot.
        Log(1, "vodelee0005", new DateTime(2025, 5, 1));
        using var phone = SignedIn();
        phone.Do("tap log");
        // Tapping the spot name on a log item opens that log's details.
        phone.Do("tap Vodelée");

        // "#2" taps the second element with this text on the details page, which leads to the
        // spot's page.
        var spot = phone.Do("tap Vodelée #2");
        var all = phone.Do("tap See all");

        Assert.StartsWith("== SpotPage", spot);
        Assert.Contains("item: Vodelée | 05/01/2025", spot);
        Assert.StartsWith("== DiveLogsPage", all);
        Assert.Contains("label: Vodelée", all);
        // Log items are told apart from other items by their star field; every one of them must
        // name this spot.
        var logs = all.Split('\n').Where(l => l.StartsWith("item: ") && l.Contains(" | ★")).ToList();
        Assert.Equal(Store.DiveLogs.Count(l => l.SpotReference == "vodelee0005"), logs.Count);
        Assert.All(logs, l => Assert.StartsWith("item: Vodelée | ", l));
    }

    [Fact]
    public async Task Dive_log_details_show_the_log_and_open_its_photos_diver_spot_and_share()
    {
        var log = Log(1, "vodelee0005", new DateTime(2025, 6, 2), stars: 4);
        // Uploads three bytes as the log's photo with a client that carries the diver's bearer
        // token, so the app has a photo to show and its large size can be compared byte for byte.
        backend.Client(diver.BearerToken).PostFileWithRequest<bool>(new MemoryStream(new byte[] { 1, 2, 3 }), "wreck.jpg", new CdnDiveLogPhotoUpload { Reference = log.Reference, Name = "wreck.jpg" });
        // The stored photo's URL set: the medium URL is listed on the details page and the large
        // one is shown in the browser.
        var photo = Store.DiveLogs.Single(l => l.Reference == log.Reference).Photos.Single().Urls;
        using var phone = SignedIn();
        phone.Do("tap log");

        var details = phone.Do("tap Vodelée");
        // Each opened page is left with back, so every next tap starts from the details page.
        var browser = phone.Do($"tap {photo.Medium}");
        phone.Do("back");
        var profile = phone.Do("tap New Diver");
        phone.Do("back");
        var spot = phone.Do("tap Vodelée #2");
        phone.Do("back");
        // The overflow menu offers Share; the recorded share text carries the spot, the diver's
        // name and the log reference.
        phone.Do("tap icon More_vert");
        var shared = phone.Do("answer Share");

        Assert.StartsWith("== DiveLogDetailsPage", details);
        // A rating of 4 shows as four filled stars and one empty one; visibility and temperature
        // carry their units.
        foreach (var line in new[] { "label (tap): New Diver", "label (tap): Vodelée", "label: 06/02/2025", "label: Belgium", "label: Dive 1", "label: ★★★★☆", "label: 12 m", "label: 11°C", $"item: {photo.Medium}" })
        {
            Assert.Contains(line, details);
        }
        Assert.StartsWith("== PhotoBrowserView", browser);
        Assert.Contains($"item: {photo.Large}", browser);
        // The large URL serves back exactly the uploaded bytes.
        Assert.Equal(new byte[] { 1, 2, 3 }, await new HttpClient().GetByteArrayAsync(photo.Large));
        Assert.StartsWith("== ProfilePage", profile);
        Assert.Contains("label: New Diver", profile);
        Assert.StartsWith("== SpotPage", spot);
        Assert.Contains($"opened share: Divelog for Vodelée from New Diver", shared);
        Assert.Contains(log.Reference, shared);
    }

    [Fact]
    public void Feedback_on_a_log_reaches_the_backend_and_an_empty_one_is_sent_as_it_is()
    {
        var log = Log(1, "schdijk0003", new DateTime(2025, 7, 3));
        using var phone = SignedIn();
        phone.Do("tap log");
        phone.Do("tap Scharendijke");

        phone.Do("tap icon More_vert");
        // Answering the overflow menu with Give feedback opens the feedback page.
        Assert.StartsWith("== DiveLogFeedbackPage", phone.Do("answer Give feedback"));
        // The text goes into the field labelled "Describe your feedback".
        phone.Do("type \"Describe your feedback\" The seahorse was at the second buoy.");
        var sent = phone.Do("tap Send feedback");
        phone.Do("tap icon More_vert");
        phone.Do("answer Give feedback");
        // Nothing is typed this time, yet sending still succeeds with the same toast.
        var sentEmpty = phone.Do("tap Send feedback");

        Assert.StartsWith("== DiveLogDetailsPage", sent);
        Assert.Contains("toast: Thank you for your feedback", sent);
        Assert.Contains("toast: Thank you for your feedback", sentEmpty);
        var feedback = Store.Feedback.Where(f => f.DiveLogReference == log.Reference).ToList();
        // In the store's order: first the typed text, then null for the empty feedback; an empty
        // string would not match.
        Assert.Equal(new[] { "The seahorse was at the second buoy.", null }, feedback.Select(f => f.Text));
        // Each piece of feedback is credited to this test's diver.
        Assert.All(feedback, f => Assert.Equal("New Diver", f.Creator.Name));
    }

    [Fact]
    public void Adding_a_dive_log_refuses_a_missing_spot_then_sends_it_with_its_photos()
    {
        using var phone = SignedIn();
        // Photo registers a file on the phone and returns a handle for the "photo" command; the
        // byte counts are checked on the backend at the end.
        var reef = phone.Photo("reef.jpg", new byte[] { 4, 5 });
        var wreck = phone.Photo("wreck.jpg", new byte[] { 6, 7, 8 });
        phone.Do("tap log");
        phone.Do("tap Log your dive");
        phone.Do("type \"Message *\" Lobsters under the pillars.");

        // Continue without a spot stays on the add page and shows a toast.
        var refused = phone.Do("tap Continue");
        phone.Do("tap Spot name");
        phone.Do("type Spot name zeeland");
        phone.Do("tap Zeelandbrug");
        phone.Do("tap Shop name");
        phone.Do("type Shop name duikwinkel");
        phone.Do("tap Duikwinkel Oosterschelde");
        // pick sets a picker's value by its label.
        phone.Do("pick \"Dive date *\" 2025-08-03");
        phone.Do("tap Continue");
        phone.Do("pick m 6");
        phone.Do("pick °C 16");
        // The fourth star gives a four-star rating, which the logbook then shows as ★★★★☆.
        phone.Do("tap ☆ #4");
        // The first photo is added through the upload button, the second through the add icon.
        phone.Do($"photo {reef}");
        phone.Do("tap Upload your photos");
        phone.Do($"photo {wreck}");
        phone.Do("tap icon Add");
        var logbook = phone.Do("tap Submit");

        Assert.StartsWith("== AddDiveLogPage", refused);
        Assert.Contains("toast: Please choose a dive spot", refused);
        Assert.StartsWith("== LogBook", logbook);
        Assert.Contains("item: Zeelandbrug | 08/03/2025 | Netherlands / Zeeland | Lobsters under the pillars. | ★★★★☆ | 6 m | 16°C", logbook);
        Assert.Equal(new[] { "Lobsters under the pillars.", "partner" }, Items(logbook));
        // Read back through the API rather than the screen; Take 10 would also return a second
        // log, so Single shows that exactly one was sent.
        var log = Assert.Single(diver.Get(new AccountDiveLogsRequest { Take = 10 }).Items);
        // Depth was never entered on screen, yet the backend holds 10; the dive date is compared
        // by day only.
        Assert.Equal(("zlbrug00001", "Duikwinkel Oosterschelde", new DateTime(2025, 8, 3), 6, 16, 10, "en"),
            (log.Spot.Reference, log.ShopName, log.DateDive.Date, log.MetersVisible, log.WaterTemperature, log.DepthForTemp, log.Language));
        var photos = log.Photos.Select(p => Store.FindDiveLogPhoto(p.CdnImageReference)).ToList();
        // Photos keep the order of upload, with 2 and 3 bytes.
        Assert.Equal(new[] { ("reef.jpg", 2), ("wreck.jpg", 3) }, photos.Select(p => (p.Name, p.Bytes.Length)));
    }
}
