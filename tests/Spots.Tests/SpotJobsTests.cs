/*
 * Runs the spot jobs end to end. Each test signs up its own diver on the class's Backend fixture,
 * starts a Phone against it, signs in, then drives the app with text commands whose returned
 * screens are read as "item:" and "label:" lines. Items pulls the list rows out of a screen, and
 * Km turns a row's distance column into kilometres so order and range checks compare numbers. One
 * test also reads the home view model on the UI thread through OnUi, and one saves a favorite with
 * a separate JSON client before the phone starts.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using LanreVik.ServiceModel;
using LanreVik.ViewModels;
using ServiceStack;

namespace LanreVik.Tests;

/// <summary>
/// The spot jobs, each run from the phone as a user would, with a newly signed-up diver.
/// </summary>
public class SpotJobsTests : IClassFixture<Backend>
{
    /// <summary>
    /// One backend for the whole class; each test signs up a new diver, so saved spots from one
    /// test do not show up in another.
    /// </summary>
    private readonly Backend backend;

    public SpotJobsTests(Backend backend)
    {
        this.backend = backend;
    }

    /// <summary>
    /// Takes every line starting with "item: " and drops those six characters, so the search's
    /// group headings ("Dive spots", "Shops", "Divers") come back as items alongside the rows.
    /// </summary>
    private static List<string> Items(string screen) =>
        screen.Split('\n').Where(x => x.StartsWith("item: ")).Select(x => x.Substring(6).Trim()).ToList();

    // "Zeelandbrug | 3.7km | Zierikzee, Netherlands | ★ ..." gives 3.7; "400m" gives 0.4.
    private static double Km(string item)
    {
        // The distance is the second " | " column; a row without that separator, such as a
        // heading, would make this index throw.
        var distance = item.Split(" | ")[1];
        // Parsing uses the invariant culture, so "3.7" reads as three point seven whatever the
        // current culture's decimal separator is.
        return distance.EndsWith("km")
            ? double.Parse(distance[..^2], CultureInfo.InvariantCulture)
            : double.Parse(distance[..^1], CultureInfo.InvariantCulture) / 1000;
    }

    [Fact]
    public void Home_shows_the_saved_spots_state_and_loads_the_spots_near_the_phone_once_it_has_a_location()
    {
        var email = backend.SignUp();
        // Saved on another device.
        var login = new JsonServiceClient(backend.Url).Post(new LoginRequest { UserName = email, Password = Phone.Password });
        // The favorite is stored on the backend before this phone starts, so the phone can learn
        // of it only through its sign-in.
        new JsonServiceClient(backend.Url) { BearerToken = login.BearerToken }.Post(new AccountFavoriteSpotChangeRequest { Reference = "denosse0002" });
        // No address is given, so the phone stays on the sign-in page until the next line signs
        // in.
        using var phone = new Phone(backend);

        phone.SignIn(email);
        // The window's page is a TabbedPage whose first tab is a NavigationPage; its root page's
        // BindingContext is the home view model, and it is kept so its properties can be read
        // after the commands below.
        var home = phone.OnUi(() => (HomePageViewModel)((NavigationPage)((TabbedPage)phone.App.Window.Page).Children[0]).RootPage.BindingContext);
        // The home page reads the location as it appears.
        phone.Do("gps 51.65 3.92", "tap log", "tap home");

        Assert.True(home.ShowSavedSpots);
        Assert.StartsWith(backend.Url + "g/app/hero/", home.TopImage);
        // The spots collection is read on the UI thread, where the app updates it.
        Assert.Equal("Zeelandbrug", phone.OnUi(() => home.NearbySpotsViewModel.Spots.First().Name));
    }

    [Fact]
    public void Search_groups_spots_shops_and_divers_opens_each_and_shows_no_results_for_an_unknown_term()
    {
        // This second diver exists only so that searching "vera" finds someone other than the
        // signed-in diver.
        backend.SignUp("Vera", "Vodelaar");
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);

        // The first "(icon)" opens the search page; typing replaces the search term, so each later
        // search starts afresh.
        var found = Items(phone.Do("tap (icon)", "type Search vodel"));
        var unknown = phone.Do("type Search xyzzy");
        var spot = phone.Do("type Search vodel", "tap Vodelée");
        // "back" returns from the opened page before a new search is typed.
        var shop = phone.Do("back", "tap (icon)", "type Search vodel", "tap Plongée Vodelée");
        var diver = phone.Do("back", "tap (icon)", "type Search vera", "tap Vera Vodelaar");

        Assert.Equal(new[] { "Dive spots", "Vodelée | Soulme, Belgium", "Shops", "Plongée Vodelée | Soulme", "Divers", "Vera Vodelaar" }, found);
        Assert.Contains("label: No results", unknown);
        Assert.StartsWith("== SpotPage", spot);
        Assert.Contains("label: Vodelée", spot);
        Assert.StartsWith("== ShopPage", shop);
        Assert.StartsWith("== ProfilePage", diver);
    }

    [Fact]
    public void The_spot_page_shows_the_spot_its_conditions_weather_and_todays_tides_and_opens_its_info_conditions_map_and_clipboard()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);

        var spot = phone.Do("tap (icon)", "type Search zeelandbrug", "tap Zeelandbrug");
        var info = phone.Do("tap More about this spot");
        var conditions = phone.Do("back", "tap Show all conditions");
        // "back" leaves the conditions page so the spot page's copy and route buttons can be
        // tapped.
        var copied = phone.Do("back", "tap Copy location");
        var route = phone.Do("tap Start route navigation");

        Assert.Contains("label: Zierikzee, Netherlands", spot);
        Assert.Contains("label: Experienced divers", spot);
        Assert.Matches(@"label: [A-Z][A-Za-z /]+, -?\d+°C", spot);
        Assert.Contains("label: Tidal information", spot);
        // A tide shows as three label lines in a row: the time, high or low, and the level against
        // NAP.
        Assert.Matches(@"label: \d\d:\d\d\nlabel: (High|Low) tide\nlabel: -?\d+ cm NAP", spot);
        Assert.Contains("label: Enter the water half an hour before high tide or twenty minutes before low tide; the current turns quickly between the pillars.", spot);
        Assert.Contains("item: " + backend.Url + "g/spot-map/640x480/sm-zlbrug00001-1/map.png", spot);
        Assert.Contains("item: Ouwerkerk Caissons | Ouwerkerk, Netherlands | ★ | ★ | ★ | ★ | ☆", spot);
        Assert.StartsWith("== SpotInfoPage", info);
        Assert.Contains("label: Rocks, oyster beds", conditions);
        Assert.Contains("opened clipboard: lat=51.633 lng=3.906", copied);
        Assert.Contains("opened map: 51.633, 3.906 Zeelandbrug", route);
    }

    [Fact]
    public void A_premium_spot_stays_locked_for_a_diver_without_premium_and_offers_to_subscribe()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);

        // The diver has only signed up, so a premium spot shows its subscribe prompt instead of
        // its details.
        var spot = phone.Do("tap (icon)", "type Search bommenede", "tap Bommenede");

        Assert.Contains("label (tap): For subscribers only", spot);
        Assert.DoesNotContain("Tidal information", spot);
        Assert.StartsWith("== SubscribePage", phone.Do("tap Subscribe now"));
    }

    [Fact]
    public void Nearby_spots_come_nearest_first_from_the_phone_and_scrolling_loads_the_next_page()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);

        // The location is set before the list opens, so distances are measured from 51.60, 3.90.
        var first = Items(phone.Do("gps 51.60 3.90", "tap (icon)", "tap Dive spots nearby"));
        var more = Items(phone.Do("scroll"));
        // The row's first column is the spot's name, which is also its tap target.
        var spot = phone.Do("tap " + more.Last().Split(" | ")[0]);
        // A spot tapped in a spot page's "Dive spots nearby" strip opens its own page.
        var nearby = Regex.Match(spot, @"label: Dive spots nearby\nlabel \(tap\): See all\nitem: ([^|]+) \| ").Groups[1].Value;
        // The captured group stops before " | ", so it holds the first strip spot's name without
        // the trailing space.
        var fromStrip = phone.Do("tap " + nearby);
        // The outlined heart saves the spot; "tap heart" then opens the saved spots tab.
        var saved = Items(phone.Do("tap icon Favorite_border", "tap heart"));

        Assert.Equal(11, first.Count);
        Assert.True(more.Count > first.Count);
        // Scrolling adds the next page after the first, leaving the first rows in place.
        Assert.Equal(first, more.Take(first.Count));
        Assert.Equal(more.Select(Km).Order(), more.Select(Km));
        Assert.All(more, x => Assert.True(Km(x) <= 100));
        // Equal counts mean no spot appears on both pages.
        Assert.Equal(more.Count, more.Distinct().Count());
        Assert.StartsWith("== SpotPage", spot);
        Assert.Matches($@"label: {nearby}\nlabel: [A-Za-z ]+, Netherlands\nlabel \(tap\): ★", fromStrip);
        Assert.StartsWith(nearby + " | ", Assert.Single(saved));
    }

    [Fact]
    public void The_heart_saves_a_spot_the_saved_spots_tab_lists_it_and_opens_it_and_the_heart_unsaves_it()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);

        phone.Do("tap (icon)", "type Search scharendijke", "tap Scharendijke", "tap icon Favorite_border");
        var saved = Items(phone.Do("tap heart"));
        var opened = phone.Do("tap Scharendijke");
        // The heart on the reopened spot unsaves it; "back" returns to the saved spots tab, now
        // empty.
        var unsaved = Items(phone.Do("tap icon Favorite_border", "back"));

        Assert.Equal(new[] { "Scharendijke | Scharendijke, Netherlands | ★ | ★ | ★ | ★ | ☆" }, saved);
        Assert.StartsWith("== SpotPage", opened);
        Assert.Empty(unsaved);
    }

    [Fact]
    public void A_discovery_opens_its_spots_and_scrolling_loads_the_next_page()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);

        var page = phone.Do("tap (icon)", "tap Dichtbij parkeren");
        var more = Items(phone.Do("scroll"));

        Assert.StartsWith("== DiscoverySpotsPage", page);
        Assert.Contains("label: Dichtbij parkeren", page);
        // The first page holds ten spots; scrolling adds the rest, eleven in all, sorted by the
        // current culture.
        Assert.Equal(10, Items(page).Count);
        Assert.Equal(11, more.Count);
        Assert.Equal(more.Order(StringComparer.CurrentCulture), more);
    }

    [Fact]
    public void A_province_shortcut_opens_its_region_page_with_the_spots_in_the_province_and_a_tapped_spot_opens_its_page()
    {
        var email = backend.SignUp();
        using var phone = new Phone(backend);
        phone.SignIn(email);

        var region = phone.Do("tap (icon)", "tap Noord-Holland");
        var spot = phone.Do("tap Sloterplas");

        Assert.StartsWith("== RegionPage", region);
        Assert.Contains("label: Noord-Holland", region);
        // Only one spot lies in Noord-Holland, so the region page lists exactly that row.
        Assert.Equal(new[] { "Sloterplas | Amsterdam, Netherlands | ★ | ★ | ★ | ★ | ☆" }, Items(region));
        Assert.StartsWith("== SpotPage", spot);
        Assert.Contains("label: Sloterplas", spot);
    }
}
