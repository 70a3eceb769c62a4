using LanreVik.Models;
using LanreVik.ServiceModel;
using LanreVik.Utility;
using ServiceStack;

namespace LanreVik.Tests;

/// <summary>
/// The shop jobs from the phone: nearby shops on the spot page and "see all", the shop page and
/// choosing a shop for a dive log; then the rules they rest on, through the app's own backend
/// service.
/// </summary>
public class ShopTests : IClassFixture<Backend>
{
    private readonly Backend backend;

    public ShopTests(Backend backend)
    {
        this.backend = backend;
    }

    private static List<string> Items(string screen) =>
        screen.Split('\n').Where(l => l.StartsWith("item: ")).Select(l => l.Substring(6).Trim()).ToList();

    // A nearby shop's item: its name and distance.
    private static List<string> Shops(string screen) =>
        Items(screen).Where(i => System.Text.RegularExpressions.Regex.IsMatch(i, @" \| [0-9.]+k?m$")).ToList();

    // The Zeelandbrug's spot page, found through the search.
    private static string OpenSpotPage(Phone phone)
    {
        phone.Do("tap (icon)");
        phone.Do("type Search Zeelandbrug");
        return phone.Do("tap Zeelandbrug");
    }

    [Fact]
    public void Nearby_shops_come_nearest_first_a_page_at_a_time_and_a_tap_opens_the_shop()
    {
        using var phone = new Phone(backend, backend.SignUp());
        var onSpotPage = Shops(OpenSpotPage(phone));
        Assert.Equal(11, onSpotPage.Count);
        Assert.Equal("Duikwinkel Oosterschelde | 1.8km", onSpotPage[0]);

        // "See all" under the nearby shops (after those under the dive logs and the nearby spots).
        var first = Shops(phone.Do("tap See all #3"));
        Assert.Equal(onSpotPage, first);

        var all = Shops(phone.Do("scroll"));
        // The next page follows on: 14 active shops lie within 100 km, the inactive one in Goes
        // and the one in Hemmoor do not.
        Assert.Equal(14, all.Count);
        Assert.Equal(first, all.Take(11));
        var distances = all.Select(i => double.Parse(i.Split(" | ")[1].TrimEnd('k', 'm'), System.Globalization.CultureInfo.InvariantCulture)).ToList();
        Assert.Equal(distances.Order(), distances);
        Assert.DoesNotContain(all, i => i.StartsWith("Duikwinkel Goes"));

        Assert.StartsWith("== ShopPage", phone.Do("tap Antwerp Dive Center"));
    }

    [Fact]
    public void The_shop_page_shows_the_shop_and_hands_calls_mail_website_and_route_to_the_phone()
    {
        using var phone = new Phone(backend, backend.SignUp());
        OpenSpotPage(phone);
        var page = phone.Do("tap Duikcentrum Vlissingen");

        // Only the photos (not the logo), in order; the country and province from the location.
        Assert.Equal(new[] { "front.jpg", "pool.jpg" }, Items(page).Select(u => u.Split('/').Last()));
        Assert.Contains("label: Netherlands / Zeeland", page);
        Assert.Contains("label: Boulevard de Ruyter 12", page);
        Assert.Contains("label: 4381KB Vlissingen", page);

        Assert.Contains("opened dialer: +31 118 000 004", phone.Do("tap +31 118 000 004"));
        Assert.Contains("opened e-mail to info@shopvls0004.example", phone.Do("tap info@shopvls0004.example"));
        Assert.Contains("opened browser: https://duikcentrum-vlissingen.example/", phone.Do("tap Website"));
        Assert.Contains("opened map: 51.443, 3.573 Duikcentrum Vlissingen", phone.Do("tap Start route navigation"));

        // A website written without its scheme is opened over https.
        phone.Do("back");
        phone.Do("tap Middelburg Duiksport");
        Assert.Contains("opened browser: https://middelburg-duiksport.example/", phone.Do("tap Website"));
    }

    [Fact]
    public void Choosing_a_shop_for_a_dive_log_searches_after_two_letters_and_returns_the_tapped_shop()
    {
        using var phone = new Phone(backend, backend.SignUp());
        phone.Do("tap log");
        phone.Do("tap Log your dive");
        Assert.StartsWith("== SelectShopPage", phone.Do("tap Shop name"));

        // One letter does not search.
        Assert.Empty(Items(phone.Do("type Shop name o")));

        // A name holding the letters comes before a city holding them.
        Assert.Equal(new[] { "Breda Duikarts | Breda", "Grevelingen Duikcentrum | Brouwershaven" }, Items(phone.Do("type Shop name br")));
        var addDiveLog = phone.Do("tap Grevelingen Duikcentrum");
        Assert.StartsWith("== AddDiveLogPage", addDiveLog);
        Assert.Contains("label (tap): Grevelingen Duikcentrum", addDiveLog);

        // Closed without a choice: no shop.
        phone.Do("tap Grevelingen Duikcentrum");
        phone.Do("type Shop name bre");
        Assert.Contains("label (tap): Shop name", phone.Do("tap icon Clear"));
    }

    [Fact]
    public async Task A_shop_is_found_by_its_reference_or_by_its_name_as_the_search_hands_it()
    {
        using var phone = new Phone(backend, backend.SignUp());
        Assert.Equal("Yerseke", (await phone.Backend.GetShop("shopyer0006")).City);

        var shop = await phone.Backend.GetShop("Oesterdam Duikers");
        Assert.Equal("+31 113 000 006", shop.PhoneNumber);
        Assert.Equal(new[] { "Dive centre", "Fill station" }, shop.Kinds);
        Assert.Empty(shop.Images);

        var error = await Assert.ThrowsAsync<WebServiceException>(() => phone.Backend.GetShop("Oesterdam"));
        Assert.Equal(404, error.StatusCode);
    }

    [Fact]
    public async Task The_location_is_the_country_of_the_code_and_its_territory_that_holds_the_point()
    {
        using var phone = new Phone(backend, backend.SignUp());
        // Antwerp lies inside the bounds of the Netherlands too; its code says Belgium.
        var (country, territory) = await phone.Backend.GetLocation(51.219, 4.402, "BE", null);
        Assert.Equal(("BE", "Antwerpen"), (country.ISO2, territory.Name));

        // Without a code, the country whose bounds hold the point; a territory id is taken as given.
        (country, territory) = await phone.Backend.GetLocation(53.693, 9.137, null, 7);
        Assert.Equal(("DE", "Nordrhein-Westfalen"), (country.ISO2, territory.Name));

        // A country the list lacks: neither, which the shop page shows as unknown.
        (country, territory) = await phone.Backend.GetLocation(48.85, 2.35, "FR", null);
        Assert.Equal(LanreVik.Resx.AppResources.Unknown, TextProvider.GetCountryAndTerritory(country, territory));
    }

    [Fact]
    public async Task The_shop_search_finds_only_active_selectable_shops_when_asked_and_keeps_to_the_count()
    {
        using var phone = new Phone(backend, backend.SignUp());
        var results = await phone.Backend.SearchShops(new SearchRequest { Term = "duik", Count = 3, ActiveOnly = true, SelectableOnly = true });
        Assert.Equal(new[] { "Duikcentrum Rotterdam", "Duikcentrum Vlissingen", "Duikclub Knokke" }, results.Select(r => r.Text));
        Assert.All(results, r => Assert.Equal((SearchResultKind.Shop, "shop"), (r.Kind, r.Reference.Substring(0, 4))));

        Assert.Empty(await phone.Backend.SearchShops(new SearchRequest { Term = "goes", Count = 10, ActiveOnly = true, SelectableOnly = true }));
        Assert.Equal("Duikwinkel Goes", Assert.Single(await phone.Backend.SearchShops(new SearchRequest { Term = "goes", Count = 10 })).Text);
    }
}
