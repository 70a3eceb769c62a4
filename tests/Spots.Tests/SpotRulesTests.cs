/*
 * Checks the rules behind the spot jobs through the backend service that the running app resolves:
 * a spot's tides for one day, tag texts, weather for any place and the spot picker's search. Each
 * test gets its own diver, signed up on the shared backend, and its own phone. The phone starts on
 * the sign-in page and signs in there, and the service is then read on the app's UI thread.
 * Disposing stops the phone, which fails the test if the app left faults uncaught.
 */
using LanreVik.ServiceModel;
using LanreVik.Services;
using LanreVik.Utility;
using ServiceStack;
using SearchResultKind = LanreVik.Models.SearchResultKind;

namespace LanreVik.Tests;

/// <summary>
/// The rules the spot jobs rest on, through the app's DGBackendService as the phone's app holds it
/// for a signed-in diver.
/// </summary>
public class SpotRulesTests : IClassFixture<Backend>, IDisposable
{
    private readonly Phone phone;
    private readonly IBackendService app;

    /// <summary>
    /// Signing up also signs the diver in once, so a profile exists before the phone signs in
    /// through its own page.
    /// </summary>
    public SpotRulesTests(Backend backend)
    {
        var email = backend.SignUp();
        phone = new Phone(backend);
        phone.SignIn(email);
        // Resolved through OnUi because the app's services belong to its UI thread.
        app = phone.OnUi(() => DependencyService.Get<IBackendService>());
    }

    public void Dispose() => phone.Dispose();

    [Fact]
    public async Task A_tide_spot_has_high_and_low_tides_in_turn_on_the_day_and_a_spot_without_tides_none()
    {
        var day = new DateTime(2026, 3, 21);

        var tides = await app.GetTides("zlbrug00001", day);

        // SpotViewModel hides the tides only for null.
        Assert.Null(await app.GetTides("denosse0002", day));
        // Roughly two highs and two lows fall in a day, so the day can hold three or four turns.
        Assert.InRange(tides.Count, 3, 4);
        Assert.All(tides, x => Assert.Equal(day, x.DiveDate.Date));
        Assert.Equal(tides.OrderBy(x => x.DiveDate), tides);
        // Zip pairs each tide with the next, so four tides give three pairs, and every pair must
        // switch between high and low.
        Assert.All(tides.Zip(tides.Skip(1)), x => Assert.NotEqual(x.First.IsHighTide, x.Second.IsHighTide));
        // The lowest high tide must stand above the highest low tide.
        Assert.True(tides.Where(x => x.IsHighTide).Min(x => x.CMTovNAP) > tides.Where(x => !x.IsHighTide).Max(x => x.CMTovNAP));
    }

    [Fact]
    public async Task A_spot_shows_the_texts_of_its_tags_not_yet_ended_and_nothing_for_others()
    {
        Assert.Equal("Warning: blue algae since 15-06-2025", await app.GetTagText(210));
        Assert.Equal("Dive site closed since 01-03-2025 until 31-12-2030", await app.GetTagText(203));
        // An ended warning, and a tag with no text.
        Assert.Equal("", await app.GetTagText(2));
        Assert.Equal("", await app.GetTagText(1));
    }

    [Fact]
    public async Task The_weather_anywhere_has_a_text_for_its_code_and_a_wind_and_stays_the_same_for_a_place()
    {
        // The points lie far apart in latitude and on both sides of the equator and the prime
        // meridian.
        foreach (var (latitude, longitude) in new[] { (51.633, 3.906), (78.2, 15.6), (-33.9, 18.4), (0.5, -90.3), (64.1, -21.9) })
        {
            var weather = await app.GetWeatherCondition(latitude, longitude);
            var again = await app.GetWeatherCondition(latitude, longitude);

            Assert.False(string.IsNullOrEmpty(TextProvider.GetWeatherDescription(weather.WeatherCode)));
            Assert.False(string.IsNullOrEmpty(TextProvider.GetWindDirection(weather.WindDir16Point)));
            // The Beaufort scale runs from 0 to 12.
            Assert.InRange(weather.Beaufort, 0, 12);
            Assert.Equal((weather.WeatherCode, weather.WindDir16Point, weather.Beaufort), (again.WeatherCode, again.WindDir16Point, again.Beaufort));
        }
    }

    [Fact]
    public async Task The_spot_picker_search_gives_only_active_spots_and_a_blank_term_is_refused()
    {
        // As SelectSpotViewModel asks.
        SearchRequest Picker(string term) => new SearchRequest { Term = term, Count = 10, ActiveOnly = true, ExcludeUserProfile = true, ExcludeDiveLog = true, ExcludeRegion = true, ExcludeCountry = true, ExcludeShop = true };

        var vodelee = await app.Search(Picker("vodel"));
        // Only active spots are asked for, so the closed spot gives nothing.
        var closed = await app.Search(Picker("oude haven"));
        var byNickname = await app.Search(Picker("de brug"));
        // A blank term is refused with HTTP 400.
        var refused = await Assert.ThrowsAsync<WebServiceException>(() => app.Search(Picker(" ")));

        Assert.Equal(new[] { (SearchResultKind.DiveSpot, "Vodelée", "vodelee0005") }, vodelee.Select(x => (x.Kind, x.Text, x.Reference)));
        Assert.Empty(closed);
        Assert.Equal("Zeelandbrug", Assert.Single(byNickname).Text);
        Assert.Equal(400, refused.StatusCode);
    }
}
