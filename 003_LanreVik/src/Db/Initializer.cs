/*
 * Creates and seeds the database schema through OrmLite, and fills in missing country codes and
 * territories for spots and shops. It uses one connection, opened in the constructor and closed by
 * Dispose. Initialize creates missing tables and seeds each fixed lookup table right after that
 * table exists. It then rebuilds the spot-change view and adds a shop column if it is missing.
 * InitializeTerritories is a separate pass that calls a reverse-geocoding web service once per row
 * and matches the answer against GeoCountry and GeoTerritory bounding boxes. Those boxes are
 * loaded once into the public list fields and reused by GetLocation and GetLocations.
 */
using System.Data;
using System.Diagnostics;
using System.Globalization;
using LanreVik.Common.External;
using ServiceStack;
using ServiceStack.Data;
using ServiceStack.Model;
using ServiceStack.OrmLite;

namespace LanreVik.Db;

public class Initializer : IDisposable
{
    /// <summary>
    /// The connection belongs to this object for its whole lifetime, so wrap the object in a using
    /// block; Initialize and the backfill passes all write through it.
    /// </summary>
    private readonly IDbConnection db;

    public Initializer(IDbConnectionFactory factory)
    {
        // The connection opens here, so a factory or connection failure surfaces when the object
        // is constructed, before Initialize is called.
        this.db = factory.OpenDbConnection();
    }

    public void Initialize()
    {
        // Tables are created only when missing; an existing table keeps its current columns, so
        // later changes to these types are not applied here.
        db.CreateTableIfNotExists<Account>();
        db.CreateTableIfNotExists<AccountTranslation>();
        db.CreateTableIfNotExists<SpotChangeState>();
        // Seeding runs straight after its table is created; calling it earlier would query a table
        // that might not exist yet.
        this.EnsureSpotChangeStates(db);
        db.CreateTableIfNotExists<SpotChange>();
        db.CreateTableIfNotExists<ImageType>();
        // Same ordering rule as the spot change states: the ImageType table must exist before its
        // rows are ensured.
        EnsureImageTypes(db);
        db.CreateTableIfNotExists<ShopImage>();


        db.CreateTableIfNotExists<UserFavoriteSpot>();
        db.CreateTableIfNotExists<UserFavoriteShop>();
        db.CreateTableIfNotExists<EmbedAccount>();
        db.CreateTableIfNotExists<EmbedRequest>();
        db.CreateTableIfNotExists<Discovery>();
        db.CreateTableIfNotExists<DiscoveryItem>();
        db.CreateTableIfNotExists<DiscoveryItemSpot>();

        // Dropping first lets the column list of the view change, because PostgreSQL's CREATE OR
        // REPLACE VIEW cannot drop or reorder existing columns; the error raised when the view
        // does not exist yet is deliberately ignored.
        try
        {
            db.ExecuteSql("drop view public.v_spot_change");
        }
        catch (Exception)
        {
        }
        

        // The inner join on the creator hides changes whose creator has no account row. The left
        // join keeps unapproved changes, with a null editor. spot_state_id is the spot's own
        // state, not the change's state, and changes to deleted spots are left out.
        db.ExecuteSql(@"CREATE OR REPLACE VIEW public.v_spot_change (
    id,
    spot_id,
    spot,
    creator_id,
    created,
    approver_id,
    spot_change_state_id,
    spot_state_id,
    country_code,
    modified,
    is_pending,
    is_new,
    reference,
    name,
    creator,
    creator_avatar_url,
    editor,
    editor_avatar_url)
AS
SELECT sc.id,
    sc.spot_id,
    sc.spot,
    sc.creator_id,
    sc.created,
    sc.approver_id,
    sc.spot_change_state_id,
    sp.spot_change_state_id,
    sp.country_code,
    sc.modified,
    sc.is_pending,
    sc.is_new,
    sp.reference,
    sp.name,
    creator.name AS creator,
    creator.avatar_url AS creator_avatar_url,
    editor.name AS editor,
    editor.avatar_url AS editor_avatar_url
FROM spot_change sc
     JOIN spot_spot sp ON sp.id = sc.spot_id
     JOIN account creator ON creator.user_id = sc.creator_id
     LEFT JOIN account editor ON editor.user_id = sc.approver_id 
     WHERE sp.deleted = false
;");

        // Has the same effect as CreateTableIfNotExists; the relation types must exist before
        // shops can refer to them through the column added below.
        if (!db.TableExists<ShopRelationType>())
        {
            db.CreateTable<ShopRelationType>();
        }

        EnsureShopRelationTypes(db);

        // Adds the column to shop tables created before it existed; the check makes a repeated run
        // a no-op.
        if (!db.ColumnExists<Shop>(a => a.ShopRelationTypeId))
        {
            db.AddColumn<Shop>(shop => shop.ShopRelationTypeId);
        }



        db.CreateTableIfNotExists<AppVersion>();
        // Runs after the AppVersion table exists, like the other seeding calls.
        EnsureAppVersions(db);
    }

    private void EnsureAppVersions(IDbConnection db)
    {
        // Seeds one row per platform at version 1.0.0, marked as a required update.
        EnsureAppVersion(db, new AppVersion() { Platform = "android", CurrentVersion = "1.0.0", Released = DateTime.Parse("2022-01-01"), RequiredUpdate = true });
        EnsureAppVersion(db, new AppVersion() { Platform = "ios", CurrentVersion = "1.0.0", Released = DateTime.Parse("2022-01-01"), RequiredUpdate = true });
    }

    private static void EnsureAppVersion(IDbConnection db, AppVersion item)
    {
        // Rows are matched on platform and version only; an existing row is never updated, so
        // later edits to Released or RequiredUpdate here change nothing. A new version string adds
        // another row instead.
        var existing = db.Single<AppVersion>(a => a.Platform == item.Platform && a.CurrentVersion == item.CurrentVersion);
        if (existing == null)
        {
            db.Insert(item);
            return;
        }
    }

    /// <summary>
    /// Lazy caches for the geo lookups: null means not loaded yet. Once filled they are never
    /// reloaded for the life of this object, and a caller can preset them to skip the query.
    /// </summary>
    public List<GeoCountry> _geoCountryInfos;
    public List<GeoTerritory> _geoTerritoryInfos;
    /// <summary>
    /// Spots are processed first, then shops. Both passes make a web request per qualifying row, so
    /// the run time grows with the number of rows.
    /// </summary>
    public void InitializeTerritories()
    {
        this.UpdateCountryAndTerritoryForSpots(db);
        this.UpdateCountryAndTerritoryForShops(db);
    }



    private void EnsureGeoTerritories(IDbConnection db)
    {
        if (this._geoTerritoryInfos == null)
        {
            // Loads every territory row once; later lookups filter this list in memory.
            this._geoTerritoryInfos = db.Select<GeoTerritory>();
        }
    }

    private void EnsureGeoCountries(IDbConnection db)
    {
        if (this._geoCountryInfos == null)
        {
            this._geoCountryInfos = db.Select<GeoCountry>();
        }
    }

    /// <summary>
    /// Finds the first country whose bounding box strictly contains the point, then the country's
    /// territories whose boxes also contain it. It returns (null, null) when no country matches and
    /// a null territory when no box matches.
    /// </summary>
    public (GeoCountry country, GeoTerritory GeoTerritory) GetLocation(double latitude, double longitude, string UseISO2Country, IDbConnection db)
    {
        EnsureGeoCountries(db);
        EnsureGeoTerritories(db);

        GeoCountry? country;
        // With an ISO2 code, the country must match both the code (case-insensitive) and the box;
        // without one, the first box hit in list order wins.
        if (!UseISO2Country.IsNullOrEmpty())
        {
            country = this._geoCountryInfos.FirstOrDefault(a => a.ISO2.Equals(UseISO2Country, StringComparison.OrdinalIgnoreCase)
                && a.Lat1 < latitude && a.Lng1 < longitude
                && a.Lat2 > latitude && a.Lng2 > longitude);
        }
        else
        {
            country = this._geoCountryInfos.FirstOrDefault(a => a.Lat1 < latitude && a.Lng1 < longitude
                && a.Lat2 > latitude && a.Lng2 > longitude);
        }

        if (country == null)
        {
            return (null, null);
        }

        var territories = this._geoTerritoryInfos.Where(a => a.IdCountry == country.Id).Where(a => a.Lat1 < latitude && a.Lng1 < longitude && a.Lat2 > latitude && a.Lng2 > longitude).ToList();

        // The parent filter only runs when more than one territory matches; a single match is
        // returned even if it is a parent.
        if (territories.Count > 1)
        {
            var parents = territories.Where(a => a.IdParentTerritory.HasValue).Select(a => a.IdParentTerritory).Distinct();

            // Parents of other hits are dropped so the most specific territory remains. The rest
            // are ordered by squared distance to each box centre. For example, a box with Lat
            // 10..20 and Lng 30..40 has centre (15,35), and the point (12,33) scores 3²+2²=13.
            territories = territories.Where(a => !parents.Contains(a.Id)).OrderBy(a => (GetCenterLat(a) - latitude) * (GetCenterLat(a) - latitude) + (GetCenterLng(a) - longitude) * (GetCenterLng(a) - longitude)).ToList();
        }

        var territory = territories.FirstOrDefault();
        return (country, territory);
    }



    /// <summary>
    /// Differs from GetLocation in three ways. With an ISO2 code, the country box test is
    /// inclusive. If no box contains the point, it falls back to any country with that code. It
    /// also returns all of the country's territories, not just those whose box contains the point.
    /// </summary>
    public (GeoCountry country, List<GeoTerritory> GeoTerritories) GetLocations(double latitude, double longitude, string UseISO2Country, IDbConnection db)
    {
        EnsureGeoCountries(db);
        EnsureGeoTerritories(db);

        GeoCountry? country;
        if (!UseISO2Country.IsNullOrEmpty())
        {
            country = this._geoCountryInfos.FirstOrDefault(a => a.ISO2.Equals(UseISO2Country, StringComparison.OrdinalIgnoreCase)
                            && a.Lat1 <= latitude && a.Lng1 <= longitude && a.Lat2 >= latitude && a.Lng2 >= longitude);
            if (country == null)
            {
                // The fallback ignores coordinates, so a point outside every box of that country
                // still yields the country.
                country = this._geoCountryInfos.FirstOrDefault(a => a.ISO2.Equals(UseISO2Country, StringComparison.OrdinalIgnoreCase));
            }
        }
        else
        {
            // Without an ISO2 code the test is strict, as in GetLocation, so a point exactly on a
            // box edge finds no country.
            country = this._geoCountryInfos.FirstOrDefault(a => a.Lat1 < latitude && a.Lng1 < longitude && a.Lat2 > latitude && a.Lng2 > longitude);
        }

        if (country == null)
        {
            return (null, null);
        }

        // No box filter here; every territory of the country is a candidate, which the spot pass
        // then matches by name.
        var territories = this._geoTerritoryInfos.Where(a => a.IdCountry == country.Id).ToList();

        if (territories.Count > 1)
        {
            var parents = territories.Where(a => a.IdParentTerritory.HasValue).Select(a => a.IdParentTerritory).Distinct();

            // Same parent removal and distance ordering as GetLocation, so the nearest leaf
            // territory comes first.
            territories = territories.Where(a => !parents.Contains(a.Id)).OrderBy(a => (GetCenterLat(a) - latitude) * (GetCenterLat(a) - latitude) + (GetCenterLng(a) - longitude) * (GetCenterLng(a) - longitude)).ToList();
        }

        return (country, territories);
    }

    private double GetCenterLat(GeoTerritory territory)
    {
        // The midpoint of the box edges, e.g. Lat1 10 and Lat2 20 give 15.
        return (territory.Lat1 + territory.Lat2) / 2;
    }

    private double GetCenterLng(GeoTerritory territory)
    {
        return (territory.Lng1 + territory.Lng2) / 2;
    }








    private void UpdateCountryAndTerritoryForSpots(IDbConnection db)
    {
        // Loads every spot, but only those without a territory and with non-zero coordinates are
        // geocoded. The point (0,0) is treated as having no position.
        var usedSpots = db.Select<Spot>();
        var modifySpot = false;
        foreach (var spot in usedSpots)
        {
            modifySpot = false;
            if (!spot.TerritoryId.HasValue)
            {
                if (spot.Lat != 0 || spot.Lng != 0)
                {
                    var reverseGeocode = this.GetReverseGeoCode(spot.Lat, spot.Lng);

                    // The service code is compared upper-case and stored lower-case, so spots end
                    // up with lower-case codes, unlike shops.
                    if (spot.CountryCode?.ToUpper() != reverseGeocode.countryCode && reverseGeocode.countryCode != null)
                    {
                        spot.CountryCode = reverseGeocode.countryCode.ToLower();
                        modifySpot = true;
                    }


                    if (spot.CountryCode?.ToLower() != spot.CountryCode)
                    {
                        spot.CountryCode = spot.CountryCode.ToLower();
                        modifySpot = true;
                    }

                    // The lower-cased spot code is passed as the ISO2 filter, which GetLocations
                    // compares case-insensitively.
                    var territories = GetLocations(spot.Lat, spot.Lng, spot.CountryCode, db).GeoTerritories;

                    if (territories != null)
                    {
                        var found = false;
                        // The first territory whose English name matches the service's principal
                        // subdivision wins. Otherwise the first one matching an informative
                        // locality name wins, with territories tried in distance order.
                        foreach (var terr in territories)
                        {
                            if (found)
                            {
                                break;
                            }

                            if (terr.En.Equals(reverseGeocode.principalSubdivision, StringComparison.OrdinalIgnoreCase))
                            {
                                if (spot.TerritoryId == terr.Id)
                                {
                                    continue;
                                }

                                spot.TerritoryId = terr.Id;
                                modifySpot = true;
                                found = true;
                                break;
                            }

                            // The locality list is optional in the response, so a missing list
                            // skips the second kind of match.
                            if (reverseGeocode.localityInfo?.informative != null)
                            {
                                foreach (var localityInfo in reverseGeocode.localityInfo.informative)
                                {
                                    if (terr.En.Equals(localityInfo.name, StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (spot.TerritoryId == terr.Id)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            spot.TerritoryId = terr.Id;
                                            modifySpot = true;
                                            found = true;
                                            break;
                                        }
                                    }

                                    continue;
                                }
                            }
                        }
                    }

                    if (modifySpot)
                    {
                        Console.WriteLine($"CHANGED {spot.Id}: C={spot.CountryCode}, T={spot.TerritoryId}");
                        // Writes only the territory and country columns, so other spot fields
                        // loaded earlier are not overwritten.
                        db.UpdateOnly(() => new Spot { TerritoryId = spot.TerritoryId, CountryCode = spot.CountryCode }, a => a.Id == spot.Id);

                    }
                    else
                    {
                        Console.WriteLine("NOT CHANGED");
                    }
                }
            }
        }

    }
    private string GetCountryCode(double lat, double lng)
    {
        using (var client = new JsonServiceClient())
        {
            // The invariant culture keeps '.' as the decimal separator, e.g. 52.37 rather than
            // 52,37 on a machine with a comma culture.
            var latString = lat.ToString("G", CultureInfo.InvariantCulture);
            var lngString = lng.ToString("G", CultureInfo.InvariantCulture);
            // The service answers upper-case codes, as the caller compares them.
            return client.Get<ReverseGeocodeResponse>($"{ReverseGeocodeUrl}?latitude={latString}&longitude={lngString}&localityLanguage=en")?.countryCode;
        }
    }

    /// <summary>
    /// The reverse-geocoding service; the setting LANREVIK_GEOCODE_URL points it elsewhere, such as a
    /// stand-in on this machine.
    /// </summary>
    public string ReverseGeocodeUrl { get; set; } = Environment.GetEnvironmentVariable("LANREVIK_GEOCODE_URL") ?? "https://api.bigdatacloud.net/data/reverse-geocode-client";

    /// <summary>
    /// Mirrors the JSON of the reverse-geocoding response; the lower-case property names match the
    /// JSON keys as they stand.
    /// </summary>
    public class ReverseGeocodeResponse
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
        public string plusCode { get; set; }
        public string localityLanguageRequested { get; set; }
        public string continent { get; set; }
        public string continentCode { get; set; }
        public string countryName { get; set; }
        public string countryCode { get; set; }
        public string principalSubdivision { get; set; }
        public string principalSubdivisionCode { get; set; }
        public string city { get; set; }
        public string locality { get; set; }
        public string postcode { get; set; }
        public Localityinfo localityInfo { get; set; }
    }

    public class Localityinfo
    {
        public Administrative[] administrative { get; set; }
        public Informative[] informative { get; set; }
    }

    public class Administrative
    {
        public int order { get; set; }
        public int adminLevel { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string isoName { get; set; }
        public string isoCode { get; set; }
        public string wikidataId { get; set; }
        public int geonameId { get; set; }
    }

    public class Informative
    {
        public int order { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string isoCode { get; set; }
        public string wikidataId { get; set; }
        public int geonameId { get; set; }
    }

    /// <summary>
    /// Sends the same request as GetCountryCode but returns the whole response, so the spot pass
    /// can use the subdivision and locality names.
    /// </summary>
    private ReverseGeocodeResponse GetReverseGeoCode(double lat, double lng)
    {
        // A new client is created and disposed for every call, one request per spot.
        using (var client = new JsonServiceClient())
        {
            var latString = lat.ToString("G", CultureInfo.InvariantCulture);
            var lngString = lng.ToString("G", CultureInfo.InvariantCulture);
            var result = client.Get<ReverseGeocodeResponse>($"{ReverseGeocodeUrl}?latitude={latString}&longitude={lngString}&localityLanguage=en");
            return result;
        }
    }

    private void UpdateCountryAndTerritoryForShops(IDbConnection db)
    {
        // Every shop is geocoded on each run, with no filter on existing territory or coordinates.
        var usedShops = db.Select<Shop>();

        foreach (var shop in usedShops)
        {
            var getCountryCode = this.GetCountryCode(shop.Lat, shop.Lng);
            // The shop is only touched when its upper-cased code differs from the service code;
            // the new code is stored exactly as the service returned it.
            if (shop.CountryCode?.ToUpper() != getCountryCode)
            {
                Console.WriteLine($"{shop.Name} current: {shop.CountryCode} actual: {getCountryCode}");
                shop.CountryCode = getCountryCode;
                var territory = GetLocation(shop.Lat, shop.Lng, getCountryCode, db).GeoTerritory;
                if (territory != null)
                {
                    Console.WriteLine($"new territory: {territory.Name}");
                }
                else
                {
                    Console.WriteLine("no territory found");
                }

                // A null territory clears the shop's territory id, so a shop whose country changes
                // but finds no box loses its old territory.
                shop.TerritoryId = territory?.Id;

                // Updates only these two columns, keyed by the shop id.
                db.UpdateOnly(() => new Shop { TerritoryId = shop.TerritoryId, CountryCode = shop.CountryCode }, a => a.Id == shop.Id);
            }
        }
    }

    private void AddDivePlaces(IDbConnection db, string root)
    {
        // Reads only the top-level .json files in the folder, not subfolders.
        var files = Directory.GetFiles(root, "*.json");
        foreach (var file in files)
        {
            try
            {
                var json = file.ReadAllText();
                var obj = json.FromJson<WannaDiveJSON>();
                if (obj != null)
                {
                    if (obj.WDServiceSpot.status == "success")
                    {
                        var data = obj.WDServiceSpot.getSpot.response.spot;


                        // Spots are matched on exact coordinate equality, so an existing spot at
                        // the same point is left unchanged and no duplicate is created.
                        var spot = db.Single<Spot>(x => x.Lat == data.gps_lat && x.Lng == data.gps_long);
                        if (spot == null)
                        {
                            // Text fields are set to empty strings rather than left null, and the
                            // reference is an 11-character generated value.
                            spot = new Spot()
                            {
                                Name = data.spot_name,
                                Reference = ReferenceGenerator.Generate(11),
                                Lat = data.gps_lat,
                                Lng = data.gps_long,
                                Tide = string.Empty,
                                Access = string.Empty,
                                Current = string.Empty,
                                AvgVisibility = string.Empty,
                                Description = string.Empty,
                                Mapimageurl = string.Empty,
                                Address = string.Empty,
                                Visibility = string.Empty,
                                Kind = string.Empty,
                                Parking = string.Empty,
                                Suitabilities = string.Empty,
                                Facilities = string.Empty,
                                Depth = string.Empty,
                                Life = string.Empty,
                                Alert = string.Empty,
                                Remarks = string.Empty,
                                Bottom = string.Empty,
                                OtherRecreation = string.Empty,
                                Permit = string.Empty,
                                Water = string.Empty
                            };
                            db.Save(spot);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // An error in one file is printed and the loop moves on to the next file.
                Console.WriteLine(ex);
            }
        }
    }
    private void MakeTranslationsUnique(IDbConnection db)
    {
        var translations = db.Select<Translation>();

        // Groups on the item type plus the trimmed Dutch text, joined with '*'. The split below
        // depends on neither part containing '*'.
        var duplicates = translations.GroupBy(x => x.ItemType + "*" + x.NL.Trim()).Select(x => new { Key = x.Key, Count = x.Count() }).ToList().Where(x => x.Count > 1);

        foreach (var duplicate in duplicates)
        {
            var splits = duplicate.Key.Split('*', StringSplitOptions.RemoveEmptyEntries);
            // The lowest id in each group is kept. For example, ids 3, 7 and 9 with the same key
            // keep 3, and the links for 7 and 9 move to 3.
            var first = translations.OrderBy(x => x.Id).First(x => x.ItemType == splits[0] && x.NL.Trim() == splits[1]); ;
            foreach (var other in translations.Where(x => x.Id != first.Id && x.ItemType == splits[0] && x.NL.Trim() == splits[1]))
            {
                // Links are moved before the duplicate is deleted, so no SpotTranslation row is
                // left pointing at a deleted id.
                db.Update<SpotTranslation>(new { TranslationId = first.Id }, x => x.TranslationId == other.Id);
                db.DeleteById<Translation>(other.Id);
            }
        }
    }
    private void CleanupTranslations(IDbConnection db, List<Translation> badTranslations)
    {
        // The caller decides which translations are bad; each is either deleted, when no spot uses
        // it, or split into its '/'-separated parts.
        if (badTranslations.Count > 0)
        {
            Trace.WriteLine($"Found {badTranslations.Count} bad translations");

            foreach (var badTranslation in badTranslations)
            {
                var spotTranslations = db.Select<SpotTranslation>(x => x.TranslationId == badTranslation.Id);
                if (spotTranslations.Count == 0)
                {
                    db.Delete<Translation>(x => x.Id == badTranslation.Id);
                    continue;
                }

                Trace.WriteLine($"Fixing '{badTranslation.NL}' with id {badTranslation.Id} for {spotTranslations.Count} spots");

                // Parts are matched by position: NL "Wrak/Rif" with EN "Wreck/Reef" gives two
                // items. If EN has fewer parts, the first one is reused, so EN "Wreck" gives "Rif"
                // the English text "Wreck".
                var splitsNL = badTranslation.NL.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                var splitsEN = badTranslation.EN.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < splitsNL.Length; ++i)
                {
                    var splitNL = splitsNL[i].Trim();
                    Trace.WriteLine("Iterate '" + splitNL + "'");
                    // A part that already exists as a translation of the same item type is reused
                    // rather than duplicated.
                    var existingTranslationItem = db.Single<Translation>(x => x.NL == splitNL && x.ItemType == badTranslation.ItemType);
                    if (existingTranslationItem == null)
                    {
                        Trace.WriteLine("Not found, adding translation item '" + splitNL + "'");
                        var splitEN = splitsEN[0];
                        if (i < splitsEN.Length)
                        {
                            splitEN = splitsEN[i];
                        }

                        existingTranslationItem = new Translation() { NL = splitsNL[i].Trim(), EN = splitEN.Trim(), FR = "", DE = "", NoComma = badTranslation.NoComma, Difficulty = badTranslation.Difficulty, ItemType = badTranslation.ItemType };
                        // Passing true makes Insert return the new identity, which the links below
                        // need.
                        existingTranslationItem.Id = (int)db.Insert(existingTranslationItem, true);
                        Trace.WriteLine($"'{splitNL}' added translation item with id {existingTranslationItem.Id}");

                    }
                    else
                    {
                        Trace.WriteLine($"'{splitNL}' found existing translation with id {existingTranslationItem.Id}");
                    }

                    // spotTranslations was read before the loop, so later parts still reach every
                    // original spot even after the links below are removed.
                    foreach (var spotTranslation in spotTranslations)
                    {
                        // Skips spots that already link to this part, so running the cleanup again
                        // adds no duplicate links.
                        var existingSpotTranslationItem = db.Single<SpotTranslation>(x => x.EntityId == spotTranslation.EntityId && x.TranslationId == existingTranslationItem.Id);
                        if (existingSpotTranslationItem != null)
                        {
                            Trace.WriteLine($"Spot {spotTranslation.EntityId} already connected with translation item {existingTranslationItem.Id}");
                            continue;
                        }
                        Trace.WriteLine($"Connecting spot {spotTranslation.EntityId} with translation item {existingTranslationItem.Id}");
                        var spotTranslationItem = new SpotTranslation() { EntityId = spotTranslation.EntityId, TranslationId = existingTranslationItem.Id } ;
                        db.Insert(spotTranslationItem);
                    }

                    // clean up        
                    db.Delete<SpotTranslation>(x => x.TranslationId == badTranslation.Id);
                }
            }
        }
    }
    private void EnsureSpotChangeStates(IDbConnection db)
    {
        // Ids are set explicitly, so each state keeps its key across databases; no row with id 3
        // is seeded.
        EnsureSpotState(db, new SpotChangeState() { Id = 1, Code = "Draft", Description = "Newly created, still working on it" });
        EnsureSpotState(db, new SpotChangeState() { Id = 2, Code = "PendingApproval", Description = "Newly created, posted for approval" });
        EnsureSpotState(db, new SpotChangeState() { Id = 4, Code = "ApproverAssigned", Description = "Someone claimed this change for approval" });
        EnsureSpotState(db, new SpotChangeState() { Id = 5, Code = "Approved", Description = "Approved new spot" });
        EnsureSpotState(db, new SpotChangeState() { Id = 6, Code = "Rejected", Description = "Rejected new spot" });
    }

    private static void EnsureSpotState(IDbConnection db, SpotChangeState item)
    {
        // Rows are matched by id alone; only a changed description is written back, and a changed
        // Code on an existing row is not compared.
        var existing = db.Single<SpotChangeState>(a => a.Id == item.Id);
        if (existing == null)
        {
            db.Insert(item);
            return;
        }

        if (existing.Description != item.Description)
        {
            existing.Description = item.Description;
            db.Update(existing);
            return;
        }


    }

    private void EnsureTranslations(IDbConnection db)
    {
        EnsureTranslation(db, new Translation() { ItemType = "certification", NL = "Open water duiker", EN = "Open water diver" });
        EnsureTranslation(db, new Translation() { ItemType = "certification", NL = "Reddings duiker", EN = "Rescue diver" });
        EnsureTranslation(db, new Translation() { ItemType = "certification", NL = "Gevorderde duiker", EN = "Advanced diver" });
    }

    private static void EnsureTranslation(IDbConnection db, Translation item)
    {
        // Rows are matched on item type and Dutch text; an existing row keeps its English text.
        var existing = db.Single<Translation>(a => a.ItemType == item.ItemType && a.NL == item.NL);
        if (existing == null)
        {
            db.Insert(item);
            return;
        }
    }

    private static void EnsureImageTypes(IDbConnection db)
    {
        // Ensure compares by id only, so an existing row with a different description is left as
        // it is.
        Ensure(new ImageType() { Id = 1, Description = "Logo" }, db.From<ImageType>().Where(a => a.Id == 1), db);
        Ensure(new ImageType() { Id = 2, Description = "Image" }, db.From<ImageType>().Where(a => a.Id == 2), db);
    }

    private static void EnsureShopRelationTypes(IDbConnection db)
    {
        Ensure(new ShopRelationType() { Id = 1, Description = "Shop" }, db.From<ShopRelationType>().Where(a => a.Id == 1), db);
        Ensure(new ShopRelationType() { Id = 2, Description = "Partner" }, db.From<ShopRelationType>().Where(a => a.Id == 2), db);
    }

    /// <summary>
    /// Returns the stored row when the query finds one; otherwise it saves the given entity with
    /// its preset id and returns it.
    /// </summary>
    private static T Ensure<T>(T entity, SqlExpression<T> where, IDbConnection db) where T : IHasId<int>
    {
        var existing = db.Single(where);
        if (existing != null)
        {
            return existing;
        }

        db.Save(entity);
        return entity;

    }

    public void Dispose()
    {
        // Closes and then disposes the connection opened in the constructor; after this call the
        // object can no longer be used.
        if (db != null)
        {
            db.Close();
            db.Dispose();
        }
    }
}
