/*
 * Tests Initializer's bounding-box lookups and its reverse-geocoding pass against a small fixed
 * map. The map has two countries and three territories in the first, one of them inside another.
 * The constructor seeds that map only when the tables are missing, then reads the territory ids
 * back so every test can compare by id. The geocoding test answers Initializer from an
 * HttpListener on a free loopback port, named through ReverseGeocodeUrl.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using LanreVik.Db;
using ServiceStack.OrmLite;

namespace Database.Tests;

public class LocationTests : IClassFixture<PostgresDatabase>
{
    private readonly PostgresDatabase database;
    private readonly int southWest, zeeland, northHolland;

    public LocationTests(PostgresDatabase database)
    {
        this.database = database;
        using var db = database.Factory.Open();
        // xUnit builds a new instance for each test but one fixture for the class, so the seed
        // runs once and later instances skip it.
        if (!db.TableExists<GeoCountry>())
        {
            db.CreateTable<GeoCountry>();
            db.CreateTable<GeoTerritory>();
            db.CreateTable<SpotChangeState>();
            db.CreateTable<Spot>();
            db.CreateTable<Shop>();
            db.Insert(new SpotChangeState { Id = 1, Code = "Draft" });
            var nl = (int)db.Insert(new GeoCountry { ISO2 = "NL", En = "Netherlands", Lat1 = 50.75, Lng1 = 3.35, Lat2 = 53.55, Lng2 = 7.25 }, selectIdentity: true);
            db.Insert(new GeoCountry { ISO2 = "BE", En = "Belgium", Lat1 = 49.5, Lng1 = 2.5, Lat2 = 50.7, Lng2 = 6.4 });
            var parent = (int)db.Insert(new GeoTerritory { IdCountry = nl, En = "South-West", Lat1 = 51.2, Lng1 = 3.35, Lat2 = 52.0, Lng2 = 5.0 }, selectIdentity: true);
            // Zeeland lies inside South-West's box and shares its south-west corner. The lookup
            // tests use this to check that the narrower territory wins.
            db.Insert(new GeoTerritory { IdCountry = nl, IdParentTerritory = parent, En = "Zeeland", Lat1 = 51.2, Lng1 = 3.35, Lat2 = 51.8, Lng2 = 4.3 });
            db.Insert(new GeoTerritory { IdCountry = nl, En = "Noord-Holland", Lat1 = 52.2, Lng1 = 4.5, Lat2 = 53.2, Lng2 = 5.3 });
        }

        southWest = db.Single<GeoTerritory>(a => a.En == "South-West").Id;
        zeeland = db.Single<GeoTerritory>(a => a.En == "Zeeland").Id;
        northHolland = db.Single<GeoTerritory>(a => a.En == "Noord-Holland").Id;
    }

    [Fact]
    public void GetLocationFindsTheMostSpecificTerritoryAndNoneOutside()
    {
        using var initializer = new Initializer(database.Factory);
        using var db = database.Factory.Open();

        // 51.5, 3.9 falls inside both South-West and Zeeland, and Zeeland is expected. A null
        // country code means the country is found from its box.
        var (country, territory) = initializer.GetLocation(51.5, 3.9, null, db);
        Assert.Equal("NL", country.ISO2);
        Assert.Equal(zeeland, territory.Id);

        (country, territory) = initializer.GetLocation(53.4, 6.9, "nl", db);
        Assert.Equal("NL", country.ISO2);
        Assert.Null(territory);

        // A point outside every country gives two nulls. So does a point inside the Netherlands
        // when the code names Belgium, so the code narrows the box test rather than overriding it.
        Assert.Equal((null, null), initializer.GetLocation(45.0, 10.0, null, db));
        Assert.Equal((null, null), initializer.GetLocation(51.5, 3.9, "BE", db));
    }

    [Fact]
    public void GetLocationsTakesTheCountryByCodeAndOrdersItsTerritoriesNearestFirst()
    {
        using var initializer = new Initializer(database.Factory);
        using var db = database.Factory.Open();

        // 54.0, 8.0 lies outside the Netherlands box, so the country comes from the code alone.
        // Noord-Holland's box is nearer to that point than Zeeland's, so it is listed first, and
        // South-West is not listed at all.
        var (country, territories) = initializer.GetLocations(54.0, 8.0, "nl", db);

        Assert.Equal("NL", country.ISO2);
        Assert.Equal(new[] { northHolland, zeeland }, territories.Select(a => a.Id));
        Assert.DoesNotContain(southWest, territories.Select(a => a.Id));
    }

    [Fact]
    public void InitializeTerritoriesSetsCountriesAndTerritoriesFromTheGeocodingService()
    {
        using (var db = database.Factory.Open())
        {
            // Each seed takes a different path: a spot with a position, and a spot without one. A
            // shop is stored under Belgium but lies where the service answers NL, and a second
            // shop lies where the answered subdivision is North Holland.
            db.Insert(new Spot { Reference = "brug", Name = "Zeelandbrug", Lat = 51.5, Lng = 3.9, CountryCode = "NL", SpotChangeStateId = 1 });
            db.Insert(new Spot { Reference = "none", Name = "No position", CountryCode = "BE", SpotChangeStateId = 1 });
            db.Insert(new Shop { Reference = "vlis", Name = "Vlissingen Divers", Lat = 51.45, Lng = 3.6, CountryCode = "be" });
            db.Insert(new Shop { Reference = "ams", Name = "Amsterdam Divers", Lat = 52.37, Lng = 4.9, CountryCode = "nl" });
        }

        var asked = new List<string>();
        using var geocoder = new HttpListener();
        var port = FreePort();
        geocoder.Prefixes.Add($"http://127.0.0.1:{port}/");
        geocoder.Start();
        // The listener answers on a background task for as long as the test holds it open; the
        // using disposes it at the end of the method.
        _ = Task.Run(() => AnswerFromTheCoordinates(geocoder, asked));

        using (var initializer = new Initializer(database.Factory) { ReverseGeocodeUrl = $"http://127.0.0.1:{port}/data/reverse-geocode-client" })
        {
            initializer.InitializeTerritories();
        }

        using (var db = database.Factory.Open())
        {
            var spot = db.Single<Spot>(a => a.Reference == "brug");
            Assert.Equal(("nl", zeeland), (spot.CountryCode, spot.TerritoryId));
            var unplaced = db.Single<Spot>(a => a.Reference == "none");
            // The spot without a position keeps its code and gets no territory. With three
            // requests for four rows, it is the row never sent to the service.
            Assert.Equal(("BE", (int?)null), (unplaced.CountryCode, unplaced.TerritoryId));

            var moved = db.Single<Shop>(a => a.Reference == "vlis");
            // The shop stored as Belgian is moved to the answered country, written "NL" in upper
            // case, while the spot above is written "nl".
            Assert.Equal(("NL", zeeland), (moved.CountryCode, moved.TerritoryId));
            var right = db.Single<Shop>(a => a.Reference == "ams");
            // This shop keeps its lower-case code and gets no territory, because the service
            // answered North Holland for it.
            Assert.Equal(("nl", (int?)null), (right.CountryCode, right.TerritoryId));
        }

        Assert.Equal(3, asked.Count);
        // The second request carries the first shop's coordinates. So spots are sent before shops,
        // and the position goes out as latitude and longitude query parameters.
        Assert.Contains("latitude=51.45&longitude=3.6", asked[1]);
    }

    /// <summary>
    /// Binding to port 0 lets the system pick an unused loopback port. The port is then released so
    /// the HttpListener can take it.
    /// </summary>
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// The reverse-geocoding service's part: the Netherlands north of 50.75, Zeeland below 51.8.
    /// </summary>
    private static async Task AnswerFromTheCoordinates(HttpListener listener, List<string> asked)
    {
        while (listener.IsListening)
        {
            var context = await listener.GetContextAsync();
            asked.Add(context.Request.Url.Query);
            // Parsing with the invariant culture reads the decimal point the same way under any
            // machine locale.
            var lat = double.Parse(context.Request.QueryString["latitude"], System.Globalization.CultureInfo.InvariantCulture);
            // Only latitude decides the answer. Above 50.75 the country is NL, and below 51.8 the
            // subdivision is Zeeland, else North Holland. For example, 51.45 gives NL and Zeeland,
            // and 52.37 gives NL and North Holland.
            var json = lat > 50.75
                ? $"{{\"countryCode\":\"NL\",\"principalSubdivision\":\"{(lat < 51.8 ? "Zeeland" : "North Holland")}\"}}"
                : "{\"countryCode\":\"BE\",\"principalSubdivision\":\"Flanders\"}";
            var body = Encoding.UTF8.GetBytes(json);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }
}
