/*
 * Checks the dive log rules by sending requests to the backend over HTTP. Each test makes fresh
 * accounts with SignUp and SignIn and uses the spots, logs, partners and diver seeded in the
 * backend by their fixed references. Log fills in fixed dive conditions, so only spot, day and
 * remarks vary. The backend is shared through BackendCollection, so the assertions rest on seeded
 * rows and on each test's own new accounts.
 */
using LanreVik.Backend;
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using ServiceStack;

namespace LanreVik.Tests;

/// <summary>
/// The rules the dive log jobs rest on, sent as 004's requests to the backend stand-in: whose logs
/// the logbook lists and in which order, the filters, what adding a log, a photo or feedback
/// refuses.
/// </summary>
[Collection(nameof(BackendCollection))]
public class BackendRuleTests
{
    private readonly Backend backend;

    public BackendRuleTests(Backend backend)
    {
        this.backend = backend;
    }

    private static DiveLogAddRequest Log(string spot, DateTime day, string remarks) =>
        new DiveLogAddRequest { SpotReference = spot, DateDive = day, Remarks = remarks, Stars = 4, MetersVisible = 5, WaterTemperature = 15, DepthForTemp = 10, Language = "en" };

    [Fact]
    public void The_logbook_lists_only_my_logs_newest_dive_first_filtered_by_spot_name_and_day()
    {
        var me = backend.SignIn(backend.SignUp());
        var other = backend.SignIn(backend.SignUp());
        // The logs go in out of date order, so the listing must sort by dive date and not by
        // insert order. The other diver's log on the same spot checks that only my logs are
        // listed.
        me.Post(Log("denosse0002", new DateTime(2025, 3, 1, 10, 0, 0), "first"));
        me.Post(Log("zlbrug00001", new DateTime(2025, 6, 1, 10, 0, 0), "last"));
        me.Post(Log("denosse0002", new DateTime(2025, 4, 1, 10, 0, 0), "middle"));
        other.Post(Log("denosse0002", new DateTime(2025, 5, 1, 10, 0, 0), "not mine"));

        var all = me.Get(new AccountDiveLogsRequest { Take = 10 });
        // Skip 1 and Take 1 on the newest-first list give the second-newest log, "middle".
        var second = me.Get(new AccountDiveLogsRequest { Skip = 1, Take = 1 });
        // "OSSE" finds both logs on denosse0002 and not the one on zlbrug00001, so the search
        // ignores case.
        var byName = me.Get(new AccountDiveLogsRequest { Take = 10, SearchValue = "OSSE" });
        // A search date at midnight matches a dive at 10:00 that day, so the filter compares the
        // day and not the instant.
        var byDay = me.Get(new AccountDiveLogsRequest { Take = 10, SearchDate = new DateTime(2025, 4, 1) });

        Assert.Equal(new[] { "last", "middle", "first" }, all.Items.Select(l => l.Remarks));
        Assert.Equal(3, all.TotalCount);
        Assert.Equal("middle", Assert.Single(second.Items).Remarks);
        Assert.Equal(new[] { "middle", "first" }, byName.Items.Select(l => l.Remarks));
        Assert.Equal("middle", Assert.Single(byDay.Items).Remarks);
        // Without a token the logbook is refused with 401.
        Assert.Equal(401, Assert.Throws<WebServiceException>(() => backend.Client().Get(new AccountDiveLogsRequest { Take = 5 })).StatusCode);
    }

    [Fact]
    public void A_spots_latest_logs_page_without_overlap_and_partners_are_the_active_ones()
    {
        var client = backend.Client();

        // Two pages of one spot. The assertions below check that no reference repeats and that
        // dive times descend across both pages, so the second page starts right after the first.
        var first = client.Get(new DivelogListRequest { Skip = 0, Take = 2, SpotReference = "zlbrug00001" });
        var rest = client.Get(new DivelogListRequest { Skip = 2, Take = 10, SpotReference = "zlbrug00001" });
        var partners = client.Get(new PartnerListRequest());

        var logs = first.Concat(rest).ToList();
        Assert.True(logs.Count >= 4);
        Assert.All(logs, l => Assert.Equal("Zeelandbrug", l.Spot.Name));
        Assert.Equal(logs.Count, logs.Select(l => l.Reference).Distinct().Count());
        Assert.Equal(logs.OrderByDescending(l => l.Datetime).Select(l => l.Reference), logs.Select(l => l.Reference));
        Assert.NotEmpty(partners);
        // Inactive partners must be left out of the list.
        Assert.DoesNotContain(partners, p => !p.Active);
    }

    [Fact]
    public void A_divers_profile_counts_their_logs_also_for_a_seeded_diver_without_a_customer()
    {
        var me = backend.SignIn(backend.SignUp());
        me.Post(Log("denosse0002", DateTime.Today, "one"));
        me.Post(Log("denosse0002", DateTime.Today, "two"));

        // The seeded diver has no customer, yet the profile still counts three logs. The new
        // diver's count is just the two posted here.
        var seeded = backend.Client().Get(new ProfileRequest { Reference = "diverkoo903" });
        var mine = me.Get(new AccountProfileRequest());

        Assert.Equal(("Sanne Kools", 3), (seeded.DisplayName, seeded.DivesLogged));
        Assert.Equal(2, mine.DivesLogged);
    }

    [Fact]
    public void Adding_needs_a_known_spot_photos_go_to_my_own_log_and_feedback_to_a_known_log()
    {
        var me = backend.SignIn(backend.SignUp());
        var other = backend.SignIn(backend.SignUp());
        var mine = me.Post(Log("schdijk0003", DateTime.Today, "with a photo"));
        // The upload goes through a separate client holding my token.
        var cdn = backend.Client(me.BearerToken);

        var noSpot = Assert.Throws<WebServiceException>(() => me.Post(Log("nospot00000", DateTime.Today, "lost")));
        // An upload to my log with another diver's token is refused with 403.
        var notMine = Assert.Throws<WebServiceException>(() => backend.Client(other.BearerToken)
            .PostFileWithRequest<bool>(new MemoryStream(new byte[] { 1 }), "a.jpg", new CdnDiveLogPhotoUpload { Reference = mine.Reference, Name = "a.jpg" }));
        cdn.PostFileWithRequest<bool>(new MemoryStream(new byte[] { 7, 8, 9 }), "reef 1.jpg", new CdnDiveLogPhotoUpload { Reference = mine.Reference, Name = "reef 1.jpg" });
        var photo = Assert.Single(me.Get(new AccountDiveLogsRequest { Take = 1 }).Items.Single().Photos);
        var feedback = other.Post(new DiveLogFeedbackRequest { Reference = mine.Reference, Text = "Nice spot!" });
        var noLog = Assert.Throws<WebServiceException>(() => other.Post(new DiveLogFeedbackRequest { Reference = "nolog000000", Text = "?" }));

        Assert.Equal(404, noSpot.StatusCode);
        Assert.Equal(403, notMine.StatusCode);
        // A client without a token gets the uploaded bytes back unchanged from the large photo
        // URL.
        Assert.Equal(new byte[] { 7, 8, 9 }, backend.Client().Get<byte[]>(photo.Urls.Large));
        Assert.Equal((mine.Reference, "Nice spot!"), (feedback.DiveLogReference, feedback.Text));
        // HostContext.Resolve reaches the backend's store in this process, showing the feedback
        // was stored under its returned reference.
        Assert.Contains(HostContext.Resolve<LanreVikStore>().Feedback, f => f.Reference == feedback.Reference);
        Assert.Equal(404, noLog.StatusCode);
    }
}
