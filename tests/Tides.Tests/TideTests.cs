using System.Globalization;
using System.Text.RegularExpressions;
using LanreVik.ServiceModel;
using ServiceStack;

namespace LanreVik.Tests;

/// <summary>
/// The tide jobs from the phone: the tide planner with its spot choice, the setting that puts it on
/// the home page, and the month's water levels.
/// </summary>
public class TideTests : IClassFixture<Backend>, IDisposable
{
    private readonly Phone phone;

    public TideTests(Backend backend)
    {
        // Each job starts on the home page.
        phone = new Phone(backend, backend.SignUp());
    }

    public void Dispose() => phone.Dispose();

    // The tides a screen lists, from their "HH:mm", "High tide" / "Low tide" and "n cm NAP" labels.
    private static List<(TimeSpan time, bool high, int level)> Tides(string screen)
    {
        return Regex.Matches(screen, @"label: (\d\d:\d\d)\nlabel: (High|Low) tide\nlabel: (-?\d+) cm NAP")
            .Select(m => (TimeSpan.Parse(m.Groups[1].Value), m.Groups[2].Value == "High", int.Parse(m.Groups[3].Value)))
            .ToList();
    }

    [Fact]
    public void Tide_planner_lists_the_tide_spots_filters_them_and_shows_a_days_tides()
    {
        phone.Do("tap Tide planner Oosterschelde");
        var choose = phone.Do("tap Search a dive spot");
        var tideSpots = new JsonServiceClient(phone.App.BackendUrl).Get(new GetSpotReferencesWithTideRequest());
        Assert.True(tideSpots.Count > 1);
        Assert.Equal(tideSpots.Count, Regex.Matches(choose, "^item: ", RegexOptions.Multiline).Count);
        Assert.DoesNotContain("Den Osse", choose);

        // One letter is not yet a search; two are, upper or lower case.
        phone.Do("type Spot name w");
        Assert.Contains("item: Zeelandbrug", phone.Do("wait 500"));
        phone.Do("type Spot name ZE");
        var found = phone.Do("wait 500");
        Assert.Contains("item: Zeelandbrug", found);
        Assert.DoesNotContain("item: Wemeldinge", found);

        var today = phone.Do("tap Zeelandbrug");
        Assert.Contains("label (tap): " + DateTime.Today.ToString("dd-MM-yy"), today);
        Assert.Contains("the current turns quickly between the pillars", today);
        var tides = Tides(today);
        // Three or four turns a day, high and low by turns, in order, high tides above low ones.
        Assert.InRange(tides.Count, 3, 4);
        Assert.All(tides.Zip(tides.Skip(1)), p => Assert.True(p.First.high != p.Second.high && p.First.time < p.Second.time));
        Assert.True(tides.Where(t => t.high).Min(t => t.level) > tides.Where(t => !t.high).Max(t => t.level));

        // The next day: the turns come about 50 minutes later.
        var tomorrow = phone.Do("tap \ue5c8");
        Assert.Contains("label (tap): " + DateTime.Today.AddDays(1).ToString("dd-MM-yy"), tomorrow);
        var first = Tides(tomorrow).First(t => t.high == tides[0].high);
        Assert.InRange((first.time - tides[0].time).TotalMinutes, 20, 80);
        Assert.Equal(tides, Tides(phone.Do("tap \ue5c4")));

        Assert.Contains("label: About the tide planner", phone.Do("tap About"));
        phone.Do("back");
        Assert.Contains("Tide times are predictions", phone.Do("tap Disclaimer"));
    }

    [Fact]
    public void Water_levels_list_the_months_tides_and_go_to_the_next_month_and_back()
    {
        phone.Do("tap Tide planner Oosterschelde");
        phone.Do("tap Search a dive spot");
        phone.Do("tap Goese Sas");
        var month = DateTime.Today;
        var levels = phone.Do("tap Water levels");
        var next = month.AddMonths(1).ToString("MMMM yyyy", CultureInfo.CurrentCulture);
        Assert.Contains("button: " + next, levels);
        var days = Regex.Matches(levels, @"item: \w+ (\d+) (\w+) \| \d\d:\d\d \| (High|Low) tide").Select(m => (day: int.Parse(m.Groups[1].Value), name: m.Groups[2].Value)).ToList();
        // About two high and two low tides a day, all of this month and in order.
        Assert.InRange(days.Count, 3.5 * DateTime.DaysInMonth(month.Year, month.Month), 4 * DateTime.DaysInMonth(month.Year, month.Month));
        Assert.All(days, d => Assert.Equal(month.ToString("MMMM", CultureInfo.CurrentCulture), d.name));
        Assert.Equal(days.Select(d => d.day).Order(), days.Select(d => d.day));

        var later = phone.Do("tap " + next);
        Assert.Contains("item: " + new DateTime(month.AddMonths(1).Year, month.AddMonths(1).Month, 1).ToString("ddd d MMMM", CultureInfo.CurrentCulture), later);
        Assert.Contains("button: " + month.AddMonths(2).ToString("MMMM yyyy", CultureInfo.CurrentCulture), later);
        // What passed by outside the page (a review request on the fourth start) is printed once.
        static string Page(string screen) => string.Join("\n", screen.Split('\n').Where(l => !l.StartsWith("store:")));
        Assert.Equal(Page(levels), Page(phone.Do("tap " + month.ToString("MMMM yyyy", CultureInfo.CurrentCulture))));
    }

    [Fact]
    public void The_setting_shows_or_hides_the_tide_planner_on_the_home_page_also_after_a_restart()
    {
        phone.Do("tap (icon) #2");
        phone.Do("tap Tide planner");
        phone.Do("pick Tide planner on the home screen off");
        phone.Restart();
        Assert.DoesNotContain("Tide planner Oosterschelde", phone.Do("screen"));

        phone.Do("tap (icon) #2");
        phone.Do("tap Tide planner");
        phone.Do("pick Tide planner on the home screen on");
        phone.Restart();
        var home = phone.Do("screen");
        Assert.Contains("button: Tide planner Oosterschelde", home);

        // Its close button hides it at once, and for good.
        Assert.DoesNotContain("Tide planner Oosterschelde", phone.Do("tap icon Clear"));
        phone.Restart();
        Assert.DoesNotContain("Tide planner Oosterschelde", phone.Do("screen"));
        phone.Do("tap (icon) #2");
        phone.Do("tap Tide planner");
        Assert.Contains("switch: off", phone.Do("screen"));
        phone.Do("pick Tide planner on the home screen on");
    }
}
