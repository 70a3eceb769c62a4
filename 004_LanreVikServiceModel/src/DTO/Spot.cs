/*
 * Defines the data shapes for spots and their related records, with very little behavior of its
 * own. Spot is the full record, and SpotForInsert, SpotForUpdate and SpotDetails are narrower
 * shapes that reuse many of its field names. SpotInfo and SpotLookup are read shapes, and
 * SpotChange tracks edits. Image, map and photo records build their CDN address sets through
 * CdnImageUrls.Create, each with its own fixed kind string. The only other methods are the
 * distance helpers that hand coordinates to Gps.CalculateDistance, a language lookup on
 * Translation and a map-to-small conversion.
 */
using ServiceStack;
using ServiceStack.Model;
using LanreVik.Db;
using LanreVik.ServiceModel.Attributes;
using System.Runtime.CompilerServices;
using IgnoreAttribute = ServiceStack.DataAnnotations.IgnoreAttribute;

namespace LanreVik.ServiceModel.DTO;

/// <summary>
/// IHasId&lt;int&gt; exposes Id to ServiceStack's generic data helpers. The string Reference is
/// carried alongside it as a second identifier.
/// </summary>
public class Spot : IHasId<int>
{
    public string Reference { get; set; }
    public int Id { get; set; }
    /// <summary>
    /// Created and Modified start at the UTC time the object is constructed. Anything that fills
    /// the object afterwards, such as a deserializer, overwrites them.
    /// </summary>
    public DateTime Created { get; set; } = DateTime.UtcNow;
    public DateTime Modified { get; set; } = DateTime.UtcNow;
    public string Name { get; set; }
    public double Lat { get; set; }
    public double Lng { get; set; }
    public string Tide { get; set; }
    public int StarCount { get; set; }
    public int StarVotes { get; set; }
    /// <summary>
    /// The ServiceStack Ignore attribute keeps this id list out of the mapped columns.
    /// TranslationItem tags it with the key "access" and two true flags. Every other integer list
    /// on Spot below follows the same pattern with its own key.
    /// </summary>
    [TranslationItem("access", true, true)]
    [Ignore]
    public List<int> Access { get; set; }
    [Ignore]
    [TranslationItem("current", true, true)]
    public List<int> Current { get; set; }
    public string AvgVisibility { get; set; }
    public string Description { get; set; }
    public string Mapimageurl { get; set; }
    public string Address { get; set; }
    public string Visibility { get; set; }
    [Ignore]
    [TranslationItem("kind", true, true)]
    public List<int> Kind { get; set; }
    [Ignore]
    [TranslationItem("parking", true, true)]
    public List<int> Parking { get; set; }
    [Ignore]
    [TranslationItem("suitability", true, true)]
    public List<int> Suitabilities { get; set; }
    [Ignore]
    [TranslationItem("facilities", true, true)]
    public List<int> Facilities { get; set; }
    public string Depth { get; set; }
    [Ignore]
    [TranslationItem("life", true, true)]
    public List<int> Life { get; set; }
    public string Alert { get; set; }
    public string Remarks { get; set; }
    [Ignore]
    [TranslationItem("bottom", true, true)]
    public List<int> Bottom { get; set; }
    [Ignore]
    [TranslationItem("other_recreation", true, true)]
    public List<int> OtherRecreation { get; set; }
    [Ignore]
    [TranslationItem("water", true, true)]
    public List<int> Water { get; set; }
    public string EmergencyNumber { get; set; }
    public string Imageurl { get; set; }
    public string Accessdistance { get; set; }
    public List<string> NickNames { get; set; }
    public string Permit { get; set; }
    public bool Active { get; set; }
    public bool Premium { get; set; }
    public bool Prohibited { get; set; }
    public string MetaTitle { get; set; }
    public string MetaDescription { get; set; }
    public List<string> MetaKeywords { get; set; }
    public string CountryCode { get; set; }
    public int? TerritoryId { get; set; }
    /// <summary>
    /// A single nullable TerritoryId and a TerritoryIds list are both present and are not kept in
    /// step by anything in this type.
    /// </summary>
    public List<int> TerritoryIds { get; set; }
    public int? CreatorId { get; set; }
    public int SpotChangeStateId { get; set; }
    public List<SpotImageSmall> Images { get; set; }
    public List<SpotMapSmall> Maps { get; set; }
    public List<SpotPhotoSmall> Photos { get; set; }
    public List<DiveLogPhotoSmall> LogPhotos { get; set; }
    /// <summary>
    /// SpotChangeWithSpot holds its own Spot, so a Spot can nest inside its pending change, which
    /// can nest another Spot.
    /// </summary>
    public SpotChangeWithSpot PendingChange { get; set; }
    public List<SpotTranslationDataSmall> Translations { get; set; }

    /// <summary>
    /// Calculate the distance between this spot and another
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public double DistanceFrom(Spot other)
    {
        // Passes this spot's latitude and longitude first and the other spot's second. A null
        // other throws NullReferenceException before the calculation runs.
        return Gps.CalculateDistance(Lat, Lng, other.Lat, other.Lng);
    }
    /// <summary>
    /// Calculate the distance between this spot and the given coordinates
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public double DistanceFrom(double Latitude, double Longitude)
    {
        // Takes latitude before longitude, the same order Gps.CalculateDistance receives for this
        // spot's own coordinates.
        return Gps.CalculateDistance(Lat, Lng, Latitude, Longitude);
    }
}
/// <summary>
/// CreatorId is a plain int here but nullable on Spot, so an insert always carries a value, which
/// is 0 when it was never set.
/// </summary>
public class SpotForInsert
{
    public string Culture { get; set; }
    public double Lat { get; set; }
    public double Lng { get; set; }
    public string Name { get; set; }
    public List<string> NickNames { get; set; }
    public string Description { get; set; }
    public string MetaDescription { get; set; }
    public string Address { get; set; }
    public int CreatorId { get; set; }
}

/// <summary>
/// The id lists here carry no Ignore or TranslationItem attributes. Images and Photos are plain
/// string lists, not the small objects Spot uses. The state field is named SpotStateChangeId rather
/// than Spot's SpotChangeStateId, so copying by property name between the two does not carry it.
/// </summary>
public class SpotForUpdate : IHasId<int>
{
    public string Reference { get; set; }
    public int Id { get; set; }
    public string Name { get; set; }
    public string Tide { get; set; }
    public int StarCount { get; set; }
    public int StarVotes { get; set; }
    public List<int> Access { get; set; }
    public List<int> Current { get; set; }
    public string AvgVisibility { get; set; }
    public string Description { get; set; }
    public string Mapimageurl { get; set; }
    public string Address { get; set; }
    public string Visibility { get; set; }
    public List<int> Kind { get; set; }
    public List<int> Parking { get; set; }
    public List<int> Suitabilities { get; set; }
    public List<int> Facilities { get; set; }
    public string Depth { get; set; }
    public List<int> Life { get; set; }
    public string Alert { get; set; }
    public string Remarks { get; set; }
    public List<int> Bottom { get; set; }
    public List<int> OtherRecreation { get; set; }
    public List<int> Water { get; set; }
    public string EmergencyNumber { get; set; }
    public string Imageurl { get; set; }
    public string Accessdistance { get; set; }

    public double Lat { get; set; }
    public double Lng { get; set; }

    public List<string> NickNames { get; set; }
    public string Permit { get; set; }
    public bool Active { get; set; }
    public bool Premium { get; set; }
    public bool Prohibited { get; set; }
    public string MetaTitle { get; set; }
    public string MetaDescription { get; set; }
    public List<string> MetaKeywords { get; set; }
    public string CountryCode { get; set; }
    public int? TerritoryId { get; set; }
    public int SpotStateChangeId { get; set; }
    public List<string> Images { get; set; }
    public List<SpotMapSmall> Maps { get; set; }
    public List<string> Photos { get; set; }
    public List<SpotTranslationDataSmall> Translations { get; set; }
}
/// <summary>
/// Has no Id or Reference, so the spot it describes has to be identified outside this object.
/// </summary>
public class SpotDetails
{
    public double Lat { get; set; }
    public double Lng { get; set; }
    public string Name { get; set; }
    public List<string> NickNames { get; set; }
    public string Address { get; set; }
    public string Description { get; set; }
    public string MetaDescription { get; set; }
    public string AvgVisibility { get; set; }
    public string Visibility { get; set; }
    public List<int> Kind { get; set; }
    public List<int> Suitabilities { get; set; }
    public string Tide { get; set; }
    public string Accessdistance { get; set; }
    public List<int> Access { get; set; }
    public string Depth { get; set; }
    public List<int> Parking { get; set; }
    public List<int> Current { get; set; }
    public string Permit { get; set; }
    public List<int> Bottom { get; set; }
    public string Alert { get; set; }
    public List<int> Water { get; set; }
    public List<int> Facilities { get; set; }
    public List<int> Life { get; set; }
    public List<int> OtherRecreation { get; set; }
    public string Remarks { get; set; }
    public string EmergencyNumber { get; set; }
    public List<string> Images { get; set; }
    public List<SpotMapSmall> Maps { get; set; }
    public List<string> Photos { get; set; }
    public string CountryCode { get; set; }
    public int? TerritoryId { get; set; }
    public List<SpotTranslationDataSmall> Translations { get; set; }
}
/// <summary>
/// Holds two state ids, SpotChangeStateId and SpotStateId, beside an IsPending flag. ApproverId
/// stays null until it is set.
/// </summary>
public class SpotChange : IHasId<int>
{
    public int Id { get; set; }
    public int SpotId { get; set; }
    public string Reference { get; set; }
    public string Name { get; set; }
    public DateTime Created { get; set; }
    public DateTime Modified { get; set; }
    public int SpotChangeStateId { get; set; }
    public int SpotStateId { get; set; }
    public string Creator { get; set; }
    public string Editor { get; set; }
    public int CreatorId { get; set; }
    public int? ApproverId { get; set; }
    public bool IsPending { get; set; }
    public string CountryCode { get; set; }
    public string ThumbnailImageUrl { get; set; }
    public bool IsNew { get; set; }
}
public class SpotChangeWithSpot : SpotChange
{
    public Spot Spot { get; set; }
}

public class EmbedOptions
{
    public bool LongText { get; set; }
    public bool IncludeDifficulty { get; set; }
}
public class SpotEmbedInfo : SpotInfo
{
    /// <summary>
    /// Initialised to a fresh EmbedOptions, so it is not null unless set to null later, and both
    /// LongText and IncludeDifficulty start false.
    /// </summary>
    public EmbedOptions EmbedOptions { get; set; } = new EmbedOptions();
}

public class SpotImage : IHasId<int>
{
    public int Id { get; set; }
    public int SpotId { get; set; }
    public string Imageurl { get; set; }
    public string CdnImageReference { get; set; }
    /// <summary>
    /// Ignore keeps Urls out of the stored columns, so it has to be filled, for example from
    /// CreateUrls, after loading.
    /// </summary>
    [Ignore]
    public CdnImageUrls Urls { get; set; }
    /// <summary>
    /// Passes cdnUrl, the fixed kind "spot-image", the reference and the file name to
    /// CdnImageUrls.Create. SpotMap and SpotPhoto do the same with "spot-map" and "spot-photo".
    /// </summary>
    public static CdnImageUrls CreateUrls(string reference, string fileName, string cdnUrl)
        => CdnImageUrls.Create(cdnUrl, "spot-image", reference, fileName);
}
public class SpotImageSmall
{
    public string Reference { get; set; }
    public CdnImageUrls Urls { get; set; }
}
/// <summary>
/// Where Spot stores integer id lists, this shape holds resolved objects such as DiveKind, Parking
/// and Life. Visibility becomes an object with Average and Range instead of two strings.
/// </summary>
public class SpotInfo : SpotSmall
{
    public ProfileSmall Creator { get; set; }
    public List<ProfileSmall> Ambassadors { get; set; }
    public string Tide { get; set; }
    public RatingSmall Rating { get; set; }
    public List<Current> Current { get; set; }
    public Visibility Visibility { get; set; }
    public string Description { get; set; }
    public string MapImageUrl { get; set; }
    public string Address { get; set; }
    public List<DiveKind> Kinds { get; set; }
    public List<Parking> Parking { get; set; }
    public List<Suitability> Suitabilities { get; set; }
    public List<Facility> Facilities { get; set; }
    public string Depth { get; set; }
    public List<Life> Life { get; set; }
    public string Accessdistance { get; set; }
    public string Alert { get; set; }
    public string Remarks { get; set; }
    public List<Bottom> Bottom { get; set; }
    public List<Recreation> OtherRecreation { get; set; }
    public List<WaterKind> Water { get; set; }
    public string EmergencyNumber { get; set; }
    public string ImageUrl { get; set; }
    public string ThumbnailImageUrl { get; set; }
    public List<Access> Access { get; set; }
    public List<string> NickNames { get; set; }
    public List<SpotTag> Tags { get; set; }
    public string Permit { get; set; }
    public bool Active { get; set; }
    public bool Premium { get; set; }
    public MetaInfo Meta { get; set; }
    public bool Prohibited { get; set; }

    public string CountryCode { get; set; }
    public DateTime Created { get; set; }
    public int SpotChangeStateId { get; set; }
    public bool IsDeleted { get; set; }
}
/// <summary>
/// Used for autocomplete
/// </summary>
public class SpotLookup : ByReferenceDTO
{
    public string Name { get; set; }
    public SpotKind Kind { get; set; }
    public GeoLocation Location { get; set; }
    public GeoCountry GeoCountry { get; set; }
    public int Rating { get; set; }
    public string ImageUrl { get; set; }
    public List<string> Nicknames { get; set; }
    /// <summary>
    /// GetTerritories starts as an empty list and Region and Country as empty strings, so readers
    /// get empty values rather than null unless they are set to null later.
    /// </summary>
    public List<GeoTerritory> GetTerritories { get; set; } = new();
    public string Region { get; set; } = string.Empty;
    public string Country { get; set; } = string.Empty;
    public string DisplayName { get; set; }
    public DateTime Created { get; set; }
    public int SpotChangeStateId { get; set; }
    public int? TerritoryId { get; set; }
    public bool IsPremium { get; set; }

    /// <summary>
    /// Calculate the distance between this spot and another
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public double DistanceFrom(Spot other)
    {
        // Returns -1 when Location is null, so callers must treat a negative result as "no
        // position" rather than as a distance. A null other throws only when Location is present.
        if (Location != null)
        {
            return Gps.CalculateDistance(Location.Latitude, Location.Longitude, other.Lat, other.Lng);
        }
        else return (-1);
    }
    /// <summary>
    /// Calculate the distance between this spot and the given coordinates
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public double DistanceFrom(double Latitude, double Longitude)
    {
        // Works like the Spot overload: with no Location the result is -1, and otherwise latitude
        // and longitude go to Gps.CalculateDistance after this lookup's own coordinates.
        if (Location != null)
        {
            return Gps.CalculateDistance(Location.Latitude, Location.Longitude, Latitude, Longitude);
        }
        return (-1);
    }
}
public class SpotLookupWithDistance : SpotLookup
{
    /// <summary>
    /// If filled from DistanceFrom, -1 here marks a lookup that had no Location.
    /// </summary>
    public double Distance { get; set; }
}

public class SpotMap : IHasId<int>
{
    public int Id { get; set; }
    public int SpotId { get; set; }
    public string Imageurl { get; set; }
    public SpotMapKind Kind { get; set; }
    public bool Isupright { get; set; }
    public string CdnImageReference { get; set; }
    /// <summary>
    /// Read-only alias, so it always returns the current CdnImageReference and cannot be assigned.
    /// </summary>
    public string Reference => CdnImageReference;
    /// <summary>
    /// Unlike SpotImage.Urls, this property has no Ignore attribute.
    /// </summary>
    public CdnImageUrls Urls { get; set; }
    public static CdnImageUrls CreateUrls(string reference, string fileName, string cdnUrl)
        => CdnImageUrls.Create(cdnUrl, "spot-map", reference, fileName);
}
public class SpotMapSmall
{
    public string Reference { get; set; }
    public SpotMapKind Kind { get; set; }
    public CdnImageUrls Urls { get; set; }
    public static SpotMapSmall FromSpotMap(SpotMap spotMap)
    {
        // ConvertTo copies the properties whose names match, such as Kind and Urls. A null spotMap
        // throws here.
        var result = spotMap.ConvertTo<SpotMapSmall>();
        // Assigns Reference straight from CdnImageReference, the same value SpotMap.Reference
        // returns.
        result.Reference = spotMap.CdnImageReference;
        return result;
    }
}
public class SpotMini
{
    /// <summary>
    /// Kind
    /// </summary>
    public int K { get; set; }
    /// <summary>
    /// Longitude
    /// </summary>
    public double X { get; set; }
    /// <summary>
    /// Latitude
    /// </summary>
    public double Y { get; set; }
}

public class SpotPhoto : IHasId<int>
{
    public int Id { get; set; }
    public int SpotId { get; set; }
    public string Imageurl { get; set; }
    public bool Isupright { get; set; }
    public string CdnImageReference { get; set; }
    public CdnImageUrls Urls { get; set; }
    public static CdnImageUrls CreateUrls(string reference, string fileName, string cdnUrl)
        => CdnImageUrls.Create(cdnUrl, "spot-photo", reference, fileName);
}
public class SpotPhotoSmall
{
    public string Reference { get; set; }
    public CdnImageUrls Urls { get; set; }
}

public class SpotTag
{
    public int Id { get; set; }
    public string Description { get; set; }
}

public class SpotTagPeriod : IHasId<int>
{
    public int Id { get; set; }
    public int SpotId { get; set; }
    public int SpotTagId { get; set; }
    public DateTime DateStart { get; set; }
    public DateTime? DateEnd { get; set; }
}

public class SpotTranslation : IHasId<int>
{
    public int Id { get; set; }
    public int EntityId { get; set; }
    public int TranslationId { get; set; }
}
public class SpotTranslationData : IHasId<int>
{
    public int Id { get; set; }
    public int SpotId { get; set; }
    public string Language { get; set; }
    public string Description { get; set; }
    public string Remarks { get; set; }
    public string Alert { get; set; }
    public string MetaDescription { get; set; }
    public string MetaKeywords { get; set; }
    public string MetaTitle { get; set; }
    /// <summary>
    /// The internal setter means code outside this assembly cannot assign Accessdistance, unlike
    /// every other property here.
    /// </summary>
    public string Accessdistance { get; internal set; }
    public string Permit { get; set; }
}

/// <summary>
/// Drops Id, SpotId, MetaKeywords and MetaTitle from SpotTranslationData, keeping the language and
/// its text fields.
/// </summary>
public class SpotTranslationDataSmall
{
    public string Language { get; set; }
    public string Description { get; set; }
    public string MetaDescription { get; set; }
    public string Remarks { get; set; }
    public string Alert { get; set; }
    public string Accessdistance { get; internal set; }
    public string Permit { get; set; }

}
public class Suitability
{
    public int Id { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Difficulty also appears on Translation; nothing in this type links the two.
    /// </summary>
    public int Difficulty { get; set; }
}
public class Tide
{
    public DateTime DiveDate { get; set; }
    public bool IsHighTide { get; set; }
    public int CMTovNAP { get; set; }
    public string MoonPhase { get; set; }
    public int HighTideCorrection { get; set; }
    public int LowTideCorrection { get; set; }
    public int DiveAtHighTide { get; set; }
    public int DiveAtLowTide { get; set; }
    public string ExtraInfo { get; set; }
}
/// <summary>
/// Holds one item's text in a separate column per language. ItemType groups the rows.
/// </summary>
public class Translation : IHasId<int>
{
    public int Id { get; set; }
    public string ItemType { get; set; }
    public string NL { get; set; }
    public string EN { get; set; }
    public string FR { get; set; }
    public string DE { get; set; }
    public bool NoComma { get; set; }
    public int Difficulty { get; set; }

    public string Get(string culture)
    {
        // Matches exactly and with case, so only "nl", "en", "fr" and "de" hit a column. "NL",
        // "en-US" or a null culture fall through to the discard and return null. For example,
        // Get("de") returns DE, and Get("es") returns null.
        return culture switch
        {
            "nl" => NL,
            "en" => EN,
            "fr" => FR,
            "de" => DE,
            _ => null,
        };
    }
}
public class TranslationItem
{
    public int Id { get; set; }
    public TranslationText Text { get; set; }
    /// <summary>
    /// SpotIds lists the spots that use this item.
    /// </summary>
    public List<int> SpotIds { get; set; }
}
public class TranslationTextItem
{
    public string Culture { get; set; }
    public string Text { get; set; }
}
public class Visibility
{
    public string Average { get; set; }
    public string Range { get; set; }
}
public class WaterKind
{
    public int Id { get; set; }
    public string Description { get; set; }
}
public class Request
{
    public string Type { get; set; }
    public string Query { get; set; }
}
/// <summary>
/// Value holds the icon address as text, as the weather service sends it.
/// </summary>
public class WeatherIconUrl
{
    public string Value { get; set; }
}
public class WeatherDesc
{
    public string Value { get; set; }
}
/// <summary>
/// Each reading comes in both metric and imperial units. WeatherIconUrl and WeatherDesc are lists
/// of wrapper objects that each hold a Value string, and Observation_Time stays as text rather than
/// a DateTime.
/// </summary>
public class CurrentCondition
{
    public string Observation_Time { get; set; }
    public int Temp_C { get; set; }
    public int Temp_F { get; set; }
    public int WeatherCode { get; set; }
    public List<WeatherIconUrl> WeatherIconUrl { get; set; }
    public List<WeatherDesc> WeatherDesc { get; set; }
    public int WindSpeedMiles { get; set; }
    public int WindSpeedKmph { get; set; }
    public int WindDirDegree { get; set; }
    public string WindDir16Point { get; set; }
    public double PrecipMM { get; set; }
    public int Humidity { get; set; }
    public int Visibility { get; set; }
    public int Pressure { get; set; }
    public int CloudCover { get; set; }
    public int FeelsLikeC { get; set; }
    public int FeelsLikeF { get; set; }
    public int UVIndex { get; set; }
    public int Beaufort { get; set; }
    public string AnimationImageUrl { get; set; }
}
public class Weather
{
    /// <summary>
    /// The date is kept as the text received, not parsed.
    /// </summary>
    public string Date { get; set; }
    public List<Astronomy> Astronomy { get; set; }
    public int MaxtempC { get; set; }
    public int MaxtempF { get; set; }
    public int MintempC { get; set; }
    public int MintempF { get; set; }
    public double TotalSnow_CM { get; set; }
    public double SunHour { get; set; }
    public int UVIndex { get; set; }
    public List<WeatherHourly> Hourly { get; set; }
}
/// <summary>
/// Every section, including the current condition, is a list, so readers have to index or iterate
/// and must handle an empty or null list.
/// </summary>
public class WeatherInfoData
{
    public List<Request> Request { get; set; }
    public List<CurrentCondition> Current_Condition { get; set; }
    public List<Weather> Weather { get; set; }
}
public class WeatherInfo
{
    /// <summary>
    /// The single Data property forms the outer wrapper of the weather reply; everything else sits
    /// under it.
    /// </summary>
    public WeatherInfoData Data { get; set; }
}
