/*
 * Tests the generic DtoRepository and DtoStringIdRepository against a real database through two
 * small subclasses. ShopRepository fills the hooks for insert defaults, update values and child
 * deletion, and NoteRepository keeps the base behaviour. The constructor creates the tables once
 * per fixture database. Tests share those tables, so each one measures counts against what was
 * there before or narrows them with filters.
 */
using System.Data;
using LanreVik;
using LanreVik.ServiceModel.DTO;
using Npgsql;
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using ServiceStack.Data;
using ServiceStack.OrmLite;
using Db = LanreVik.Db;

namespace Database.Tests;

public class RepositoryTests : IClassFixture<PostgresDatabase>
{
    private readonly PostgresDatabase database;
    private readonly ShopRepository shops;

    public RepositoryTests(PostgresDatabase database)
    {
        this.database = database;
        shops = new ShopRepository(database.Factory);
        using var db = database.Factory.Open();
        // Tables are created only by the first instance; the shared fixture keeps them for the
        // later tests in the class.
        if (!db.TableExists<Db.Shop>())
        {
            db.CreateTable<Db.Shop>();
            db.CreateTable<Db.ImageType>();
            db.CreateTable<Db.ShopImage>();
            db.CreateTable<Db.UserFavoriteShop>();
            db.CreateTable<Note>();
            // The ShopImage rows the tests insert use image type 1.
            db.Insert(new Db.ImageType { Id = 1, Description = "Logo" });
        }
    }

    /// <summary>
    /// A shop repository as 004's IShopRepository would have it: a new shop gets a reference, an
    /// update stores the country code in lower case, and a shop's images go with it.
    /// </summary>
    private class ShopRepository : DtoRepository<Db.Shop, Shop, ShopForInsert, ShopForUpdate>
    {
        public ShopRepository(IDbConnectionFactory factory) : base(factory) { }

        protected override void FillDefaultValues(Db.Shop entity, IDbConnection db)
        {
            // Runs on insert only and sets an 11-character reference, which the insert test
            // checks.
            entity.Reference = ReferenceGenerator.Generate(11);
        }

        protected override void FillUpdateValues(Db.Shop entity, IDbConnection db)
        {
            // Runs on update only. An insert keeps "NL" as given, while an update to "BE" is
            // stored as "be".
            entity.CountryCode = entity.CountryCode?.ToLower();
        }

        protected override Task<bool> DeleteChildren(int id, IDbConnection db)
        {
            // The images are deleted before the shop row. The rollback test shows that if deleting
            // the shop then fails, these deletes are undone too.
            db.Delete<Db.ShopImage>(a => a.IdShop == id);
            return Task.FromResult(true);
        }
    }

    /// <summary>
    /// A string-keyed entity that serves as the table row and as every DTO type of NoteRepository.
    /// </summary>
    public class Note : IHasReadWriteStringId
    {
        public string Id { get; set; }
        public string Text { get; set; }
    }

    private class NoteRepository : DtoStringIdRepository<Note, Note, Note, Note>
    {
        public NoteRepository(IDbConnectionFactory factory) : base(factory) { }
    }

    /// <summary>
    /// Every test shop sits at longitude 3.9 with relation type 1; only name, country code and
    /// latitude vary.
    /// </summary>
    private Task<Shop> AddShop(string name, string countryCode, double lat = 51.5)
    {
        return shops.InsertAsync(new ShopForInsert { Name = name, CountryCode = countryCode, Lat = lat, Lng = 3.9, ShopRelationTypeId = 1 });
    }

    [Fact]
    public async Task InsertUpdateAndDeleteAShopWithItsImages()
    {
        var added = await AddShop("Vlissingen Divers", "NL");
        Assert.True(added.Id > 0);
        Assert.Equal(11, added.Reference.Length);
        Assert.Equal(("Vlissingen Divers", "NL"), (added.Name, added.CountryCode));

        // The update carries no Reference, yet the returned shop keeps the one set on insert.
        // FillUpdateValues has lower-cased the code.
        var updated = await shops.UpdateAsync(new ShopForUpdate { Id = added.Id, Name = "Zeeland Divers", CountryCode = "BE", ShopRelationTypeId = 2 });
        Assert.Equal(("Zeeland Divers", "be", 2, added.Reference), (updated.Name, updated.CountryCode, updated.ShopRelationTypeId, updated.Reference));
        Assert.Equal("Zeeland Divers", (await shops.GetByIdAsync(added.Id)).Name);

        using (var db = database.Factory.Open())
        {
            db.Insert(new Db.ShopImage { IdShop = added.Id, IdImageType = 1, ImageName = "logo.png" });
        }

        await shops.DeleteAsync(added.Id);

        // After the delete, reading the id gives null, and so does an id that never existed.
        Assert.Null(await shops.GetByIdAsync(added.Id));
        Assert.Null(await shops.GetByIdAsync(-1));
        // Updating a row that is gone returns null rather than throwing.
        Assert.Null(await shops.UpdateAsync(new ShopForUpdate { Id = added.Id, Name = "Zeeland Divers", CountryCode = "BE", ShopRelationTypeId = 2 }));
        using (var db = database.Factory.Open())
        {
            Assert.Empty(db.Select<Db.ShopImage>(a => a.IdShop == added.Id));
        }
    }

    [Fact]
    public async Task DeleteRollsBackTheImagesWhenTheShopIsStillAFavourite()
    {
        var added = await AddShop("Favourite Divers", "NL");
        using var db = database.Factory.Open();
        db.Insert(new Db.ShopImage { IdShop = added.Id, IdImageType = 1, ImageName = "logo.png" });
        // With this favourite row present, deleting the shop fails with a PostgresException. The
        // checks after it show the shop is still there and its image is back.
        db.Insert(new Db.UserFavoriteShop { UserId = 7, ShopId = added.Id });

        await Assert.ThrowsAsync<PostgresException>(() => shops.DeleteAsync(added.Id));

        Assert.NotNull(await shops.GetByIdAsync(added.Id));
        Assert.Single(db.Select<Db.ShopImage>(a => a.IdShop == added.Id));
    }

    [Fact]
    public async Task GetSelectionFiltersSortsAndPages()
    {
        foreach (var name in new[] { "Alpha", "Bravo", "Charlie", "Delta", "Echo" })
        {
            await AddShop(name, "pt", name == "Echo" ? 38.0 : 39.0);
        }

        await AddShop("Foxtrot", "es");

        // Every request sorts by Name descending, so paging runs over the list in reverse
        // alphabetical order.
        RequestList Request(int skip, int take, params FilterOption[] filters) => new RequestList
        {
            Skip = skip,
            Take = take,
            FilterOptions = filters.ToList(),
            SortOptions = { new SortOption { Selector = "Name", Desc = true } },
        };
        var inPortugal = new FilterOption { DataField = "CountryCode", FilterOperation = "=", FilterValue = "pt" };

        // The five pt shops sorted descending are Echo, Delta, Charlie, Bravo and Alpha. Skip 1
        // and take 2 gives Delta and Charlie, and TotalCount counts all five matches, not just the
        // page.
        var page = await shops.GetSelectionAsync(Request(1, 2, inPortugal));
        Assert.Equal(5, page.TotalCount);
        Assert.Equal(new[] { "Delta", "Charlie" }, page.Items.Select(a => a.Name));

        // Take 0 returns every match rather than none. The "in" list still matches each name
        // despite the spaces after its commas. Lat >= 38.5 drops Echo at 38.0, leaving Bravo and
        // Alpha.
        page = await shops.GetSelectionAsync(Request(0, 0, inPortugal,
            new FilterOption { DataField = "Name", FilterOperation = "in", FilterValue = "Alpha, Bravo, Echo" },
            new FilterOption { DataField = "Lat", FilterOperation = ">=", FilterValue = "38.5" }));
        Assert.Equal(new[] { "Bravo", "Alpha" }, page.Items.Select(a => a.Name));

        // "startswith" with "b" finds Bravo, so case is ignored, and TotalCount is the filtered
        // count of one.
        page = await shops.GetSelectionAsync(Request(0, 50, inPortugal, new FilterOption { DataField = "Name", FilterOperation = "startswith", FilterValue = "b" }));
        Assert.Equal(("Bravo", 1L), (Assert.Single(page.Items).Name, page.TotalCount));

        // Skipping past every match gives an empty page, and TotalCount is then 0 rather than 5.
        page = await shops.GetSelectionAsync(Request(5, 2, inPortugal));
        Assert.Equal((0, 0L), (page.Items.Count, page.TotalCount));

        // A DataField that names no property of the shop is refused with ArgumentException.
        await Assert.ThrowsAsync<ArgumentException>(() => shops.GetSelectionAsync(Request(0, 2, new FilterOption { DataField = "Nmae", FilterOperation = "=", FilterValue = "x" })));
    }

    [Fact]
    public async Task CachedListStaysUntilTheRepositoryWrites()
    {
        // The cached list ignores a row written straight to the database. The repository's own
        // insert refreshes it, after which it holds both new rows in ascending id order.
        var before = (await shops.GetAllCachedAsync()).Count;
        using (var db = database.Factory.Open())
        {
            db.Insert(new Db.Shop { Reference = "direct", Name = "Written around the repository" });
        }

        Assert.Equal(before, (await shops.GetAllCachedAsync()).Count);

        await AddShop("Through the repository", "NL");

        var all = await shops.GetAllCachedAsync();
        Assert.Equal(before + 2, all.Count);
        Assert.Equal(all.Select(a => a.Id).OrderBy(a => a), all.Select(a => a.Id));
    }

    [Fact]
    public async Task StringIdRepositoryInsertsWithANewIdUpdatesAndDeletes()
    {
        var notes = new NoteRepository(database.Factory);

        // The insert ignores the id it is given and assigns its own, 20 to 22 letters and digits.
        var added = await notes.InsertAsync(new Note { Id = "mine", Text = "Low tide at nine" });
        Assert.NotEqual("mine", added.Id);
        Assert.Matches("^[0-9A-Za-z]{20,22}$", added.Id);

        var updated = await notes.UpdateAsync(new Note { Id = added.Id, Text = "Low tide at ten" });
        Assert.Equal("Low tide at ten", updated.Text);
        // GetAll lists only the new id because no other test writes notes in this fixture
        // database.
        Assert.Equal(new[] { added.Id }, (await notes.GetAllAsync()).Select(a => a.Id));

        await notes.DeleteAsync(added.Id);
        Assert.Null(await notes.GetByIdAsync(added.Id));
        // A row that is gone is not updated: the update finds nothing.
        Assert.Null(await notes.UpdateAsync(new Note { Id = added.Id, Text = "Low tide at eleven" }));
    }
}
