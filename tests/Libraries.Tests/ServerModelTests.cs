/*
 * Checks small model helpers, each on values worked out by hand. A guid is turned into short text
 * and back, a nested spot JSON file binds to typed fields, CDN URLs are built from a base, a kind,
 * a size and a reference, and a rating average is rounded. A premium code's activity is tested
 * against its end date, a translation is looked up by culture, and distances between points are
 * compared with fractions of a 40000 km circle.
 */
using LanreVik.Common.External;
using LanreVik.ServiceInterface.Extensions;
using LanreVik.ServiceModel.DTO;
using ServiceStack;
using Spot = LanreVik.ServiceModel.DTO.Spot;

namespace Libraries.Tests;

public class ServerModelTests
{
    [Fact]
    public void ShortGuidRoundTripsThroughTwentyTwoUrlSafeCharacters()
    {
        var guid = Guid.Parse("fbffffff-0000-4000-8000-00000000003e");
        // 16 bytes make 24 base64 characters; dropping the two '=' padding signs leaves 22.
        var text = guid.ToShortString();

        Assert.Equal(22, text.Length);
        Assert.DoesNotContain('+', text);
        Assert.DoesNotContain('/', text);
        Assert.Equal(guid, text.FromShortString());
        // Text that is not a short guid throws FormatException or one of its subtypes.
        Assert.ThrowsAny<FormatException>(() => "not a short guid".FromShortString());
    }

    [Fact]
    public void WannaDiveSpotFileBindsNestedValues()
    {
        // Coordinates arrive both as a string ("51.5") and as a bare number (3.89); both must bind
        // to doubles.
        var json = """
            {"wdservicespot":{"status":"success","date_created":"2020-05-01",
             "getSpot":{"response":{"spot":{"spot_id":"123","spot_name":"Zeelandbrug",
               "gps_lat":"51.5","gps_long":3.89,"zone":"Oosterschelde",
               "specific":{"spot_max_depth":"25","spot_level":{"multi_value":"2","multi_value_lib":"Advanced"},
                 "spot_dive_type":{"item":[{"multi_value":"1"},{"multi_value":"3"}]}}}}}}}
            """;

        var spot = json.FromJson<WannaDiveJSON>().WDServiceSpot;

        Assert.Equal("success", spot.status);
        var data = spot.getSpot.response.spot;
        Assert.Equal("Zeelandbrug", data.spot_name);
        Assert.Equal(51.5, data.gps_lat);
        Assert.Equal(3.89, data.gps_long);
        Assert.Equal("Advanced", data.specific.spot_level.multi_value_lib);
        Assert.Equal(2, data.specific.spot_dive_type.item.Count);
    }

    [Fact]
    public void CdnUrlsPutTheSizeBeforeTheReference()
    {
        // Arguments are base, image kind, reference and file name; each size sits as a WxH segment
        // between the kind and the reference, and the original has no size segment.
        var urls = CdnImageUrls.Create("https://cdn.test", "spot-image", "r1", "a.jpg");

        Assert.Equal("https://cdn.test/g/spot-image/r1/a.jpg", urls.Original);
        Assert.Equal("https://cdn.test/g/spot-image/320x240/r1/a.jpg", urls.Small);
        Assert.Equal("https://cdn.test/g/spot-image/50x50/r1/a.jpg", urls.Thumbnail);
        // The spot map helper takes base last and uses its own kind segment.
        Assert.Equal("https://cdn.test/g/spot-map/150x150/r1/a.jpg", SpotMap.CreateUrls("r1", "a.jpg", "https://cdn.test").ThumbnailLarge);
    }

    [Fact]
    public void RatingAverageIsRoundedAndZeroWithoutRatings()
    {
        // 14 / 3 = 4.666…, which rounds to 4.67 at two decimals.
        Assert.Equal(4.67, new RatingSmall { Count = 3, Total = 14 }.Average);
        // No ratings gives 0, whatever the total.
        Assert.Equal(0, new RatingSmall { Count = 0, Total = 5 }.Average);
    }

    [Fact]
    public void PremiumCodeIsActiveUntilItsEndDate()
    {
        // A code without an end date counts as active.
        Assert.True(new PremiumCode().IsActive);
        Assert.True(new PremiumCode { Enddate = DateTime.Now.AddDays(1) }.IsActive);
        Assert.False(new PremiumCode { Enddate = DateTime.Now.AddDays(-1) }.IsActive);
    }

    [Fact]
    public void TranslationAnswersOnlyItsFourCultures()
    {
        var translation = new Translation { NL = "Zand", EN = "Sand", FR = "Sable", DE = "Sand (de)" };

        Assert.Equal("Zand", translation.Get("nl"));
        Assert.Equal("Sable", translation.Get("fr"));
        Assert.Equal("Sand (de)", translation.Get("de"));
        // Lookup is case-sensitive: upper-case "EN" and an unlisted culture both give null.
        Assert.Null(translation.Get("EN"));
        Assert.Null(translation.Get("es"));
    }

    [Fact]
    public void DistancesAreKilometresOnTheSphere()
    {
        var equator = new Spot { Lat = 0, Lng = 0 };
        var pole = new Spot { Lat = 90, Lng = 0 };
        var shop = new Shop { Lat = 0, Lng = 179 };

        // A quarter of a 40000 km circle, equator to pole, is 10000, checked to six decimals.
        Assert.Equal(10000, equator.DistanceFrom(pole), 6);
        // The short way round: from 179 east to 179 west is 2 degrees of longitude.
        Assert.Equal(40000.0 * 2 / 360, shop.DistanceFrom(0, -179), 6);
        // A lookup without a location answers -1.
        Assert.Equal(-1, new SpotLookup().DistanceFrom(equator));
        // 90 degrees of longitude along the equator is again a quarter circle.
        Assert.Equal(10000, new SpotLookup { Location = new GeoLocation { Latitude = 0, Longitude = 90 } }.DistanceFrom(0, 0), 6);
    }
}
