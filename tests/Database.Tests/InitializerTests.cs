/*
 * Runs Initializer twice on a schema like the one the server's earlier setup left, with a hand
 * edit between the runs. It then checks the seeded lookup rows and the relation type column added
 * to existing shops. It also checks the v_spot_change view, fed with a spot change on a live spot
 * and one on a deleted spot.
 */
using Dapper;
using LanreVik.Db;
using ServiceStack.OrmLite;

namespace Database.Tests;

public class InitializerTests : IClassFixture<PostgresDatabase>
{
    private readonly PostgresDatabase database;

    public InitializerTests(PostgresDatabase database)
    {
        this.database = database;
    }

    [Fact]
    public void InitializeOnTheLegacyTablesSeedsOnceAndBuildsTheView()
    {
        using (var db = database.Factory.Open())
        {
            // What the server's earlier setup left: lookup texts, territories, spots and a shop table
            // from before the relation types.
            db.CreateTable<Translation>();
            db.CreateTable<GeoTerritory>();
            db.CreateTable<SpotChangeState>();
            db.CreateTable<Spot>();
            db.CreateTable<Shop>();
            // Dropping the column gives the shop table from before relation types, so Initialize
            // must add it back. The shop inserted here shows that existing rows get relation type
            // 1.
            db.ExecuteSql("ALTER TABLE shop DROP COLUMN shop_relation_type_id");
            db.ExecuteSql("INSERT INTO shop (reference, name, lat, lng) VALUES ('old', 'Old shop', 51.5, 3.9)");
        }

        using (var initializer = new Initializer(database.Factory))
        {
            initializer.Initialize();
        }

        using (var db = database.Factory.Open())
        {
            // A hand edit to a seeded state between the runs. The second Initialize is expected to
            // write the seeded description back.
            db.UpdateOnly(() => new SpotChangeState { Description = "edited by hand" }, a => a.Id == 2);
        }

        using (var initializer = new Initializer(database.Factory))
        {
            initializer.Initialize();
        }

        using (var db = database.Factory.Open())
        {
            // After two runs the ids are exactly 1, 2, 4, 5 and 6 with no duplicates, so seeding
            // adds nothing the second time. The image types, relation types and app version
            // platforms likewise appear once each.
            Assert.Equal(new[] { 1, 2, 4, 5, 6 }, db.Select<SpotChangeState>().Select(a => a.Id).OrderBy(a => a));
            Assert.Equal("Newly created, posted for approval", db.Single<SpotChangeState>(a => a.Id == 2).Description);
            Assert.Equal(new[] { "Logo", "Image" }, db.Select(db.From<ImageType>().OrderBy(a => a.Id)).Select(a => a.Description));
            Assert.Equal(new[] { "Shop", "Partner" }, db.Select(db.From<ShopRelationType>().OrderBy(a => a.Id)).Select(a => a.Description));
            Assert.Equal(new[] { "android", "ios" }, db.Select<AppVersion>().Select(a => a.Platform).OrderBy(a => a));
            Assert.Equal(1, db.Single<Shop>(a => a.Reference == "old").ShopRelationTypeId);

            db.Insert(new Account { UserId = 7, Name = "Ann", AvatarUrl = "ann.png", MemberSince = new DateTime(2020, 1, 1) });
            var live = (int)db.Insert(new Spot { Reference = "live", Name = "Zeelandbrug", CountryCode = "nl", SpotChangeStateId = 5 }, selectIdentity: true);
            var deleted = (int)db.Insert(new Spot { Reference = "gone", Name = "Old pier", Deleted = true, SpotChangeStateId = 5 }, selectIdentity: true);
            // Only the change on the live spot may reach the view; the one on the deleted spot is
            // left out. The pending change shows the creator's account name and avatar, and no
            // editor.
            db.Insert(new SpotChange { SpotId = live, CreatorId = 7, SpotChangeStateId = 2, IsPending = true });
            db.Insert(new SpotChange { SpotId = deleted, CreatorId = 7, SpotChangeStateId = 2 });

            var row = Assert.Single(db.Query("SELECT name, creator, creator_avatar_url, editor, spot_state_id, is_pending, created FROM v_spot_change"));
            Assert.Equal("Zeelandbrug", row.name);
            Assert.Equal("Ann", row.creator);
            Assert.Equal("ann.png", row.creator_avatar_url);
            Assert.Null(row.editor);
            Assert.Equal(5, row.spot_state_id);
            Assert.True(row.is_pending);
            // The inserts set no created value, yet the view shows one within five minutes of now.
            Assert.InRange((DateTime)row.created, DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow.AddMinutes(5));
        }
    }
}
