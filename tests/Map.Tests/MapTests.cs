using System.Text.RegularExpressions;

namespace LanreVik.Tests;

/// <summary>
/// The map page, opened as MapBannerViewModel opens it, with the phone somewhere in Zeeland or
/// nowhere known.
/// </summary>
public class MapTests : IClassFixture<Backend>, IDisposable
{
    private readonly Phone phone;

    public MapTests(Backend backend)
    {
        phone = new Phone(backend, backend.SignUp());
    }

    public void Dispose() => phone.Dispose();

    private string OpenMap()
    {
        phone.App.OnUi(() => LanreVik.App.NavigationService.NavigateTo("MapPage"));
        phone.App.WaitIdle();
        return phone.Do("screen");
    }

    [Fact]
    public void Map_lists_the_spots_and_shops_around_the_phone_nearest_first_and_opens_a_tapped_one()
    {
        // In Zierikzee's harbour.
        phone.Location = (51.6480, 3.9150);
        phone.Restart();

        var map = OpenMap();
        var items = Regex.Matches(map, "^item: ([^|\n]+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()).ToList();
        // The shop in the harbour first, then the bridge; the Grevelingen's are further; the
        // inactive old harbour and the Belgian quarry are not among them.
        Assert.Equal("Duikwinkel Oosterschelde", items[0]);
        Assert.Equal("Zeelandbrug", items[1]);
        Assert.Contains("Grevelingen Duikcentrum", items);
        Assert.Contains("Wemeldinge", items);
        Assert.DoesNotContain("Oude haven Zierikzee", items);
        Assert.DoesNotContain("Vodelée", items);

        Assert.Contains("== ShopPage", phone.Do("tap Duikwinkel Oosterschelde"));
        // Back on the map, the area is known: nothing comes twice.
        var again = phone.Do("back");
        Assert.Equal(items, Regex.Matches(again, "^item: ([^|\n]+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()).ToList());
        Assert.Contains("== SpotPage", phone.Do("tap Zeelandbrug"));
    }

    [Fact]
    public void Without_a_location_the_map_loads_nothing()
    {
        phone.Location = null;
        phone.Restart();

        Assert.DoesNotContain("item:", OpenMap());
    }
}
