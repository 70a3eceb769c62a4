/*
 * Turns DTOs and codes into display text for the resource culture. Country, shop-kind and
 * translation records pick a per-language field by the two-letter code of
 * Resx.AppResources.Culture, falling back to English. Weather and wind texts are read by property
 * name from the resource class through reflection.
 */
using LanreVik.ServiceModel.DTO;
using LanreVik.Uitiity;

using ServiceStack;
using System.Reflection;

namespace LanreVik.Utility;

public static class TextProvider
{

    public static string GetCountryAndTerritory(GeoCountryInfo country, GeoTerritoryInfo territory)
    {

        // With no country the result is the Unknown text. With no territory it is the country name
        // alone. Otherwise it is "country / territory" in the same language.
        if (country == null)
        {
            return Resx.AppResources.Unknown;
        }

        if (territory == null)
        {
            return Resx.AppResources.Culture.TwoLetterISOLanguageName switch
            {
                "de" => country.De,
                "fr" => country.Fr,
                "nl" => country.Nl,
                _ => country.En,
            };
        }

        return Resx.AppResources.Culture.TwoLetterISOLanguageName switch
        {
                "de" => country.De + " / " + territory.De,
                "fr" => country.Fr + " / " + territory.Fr,
                "nl" => country.Nl + " / " + territory.Nl,
                _ => country.En + " / " + territory.En,
        };
    }

    public static string GetWeatherDescription(int weatherCode)
    {
        var appResourcesType = typeof(Resx.AppResources);
        // The resource name is built from the code, e.g. code 3 looks up a static property named
        // Weather3.
        var weatherCodeProperty = appResourcesType.GetProperty($"Weather{weatherCode}", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        var weatherCodeValue = weatherCodeProperty.GetValue(null);
        return (string)weatherCodeValue;
    }

    public static string GetWindDirection(string englishWindDirection)
    {
        var appResourcesType = typeof(Resx.AppResources);
        var westProperty = appResourcesType.GetProperty("WindDirectionWest", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        var eastProperty = appResourcesType.GetProperty("WindDirectionEast", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        var southProperty = appResourcesType.GetProperty("WindDirectionSouth", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        var northProperty = appResourcesType.GetProperty("WindDirectionNorth", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        var west = westProperty.GetValue(null) as string;
        var east = eastProperty.GetValue(null) as string;
        var south = southProperty.GetValue(null) as string;
        var north = northProperty.GetValue(null) as string;

        var directionBuffer = string.Empty;
        // Each letter maps to a localized compass word and the words are joined, so "NW" gives the
        // north text followed by the west text. Any other character adds nothing.
        foreach (var direction in englishWindDirection)
        {
            directionBuffer += direction switch
            {
                'W' => west,
                'E' => east,
                'S' => south,
                'N' => north,
                _ => "",
            };
        }

        return directionBuffer;
    }

    public static string GetTranslatedText(this TranslationItem translationItem)
    {
        return Resx.AppResources.Culture.TwoLetterISOLanguageName switch
        {
            "de" => translationItem.Text.DE,
            "fr" => translationItem.Text.FR,
            "nl" => translationItem.Text.NL,
            _ => translationItem.Text.EN,
        };
    }

    public static string GetTagText(int spotTagId, DateTime dateStart, DateTime? dateEnd)
    {
        // Tags whose end date is before today yield no text, while a null end date always passes.
        // Only ids 4, 6 and 8 have a message: a label, then the start date, then the Until text
        // with the end date when one is present.
        if (dateEnd != null && dateEnd.Value < DateTime.Now.Date)
        {
            return string.Empty;
        }

        var dateEndStr = dateEnd != null ? $" {Resx.AppResources.Until} {dateEnd:dd-MM-yyy}" : string.Empty;
        return spotTagId switch
        {
            4 => $"{Resx.AppResources.DiveSiteClosedSince} {dateStart:dd-MM-yyy}{dateEndStr}",
            6 => $"{Resx.AppResources.ScubaDivingNotAllowedSince} {dateStart:dd-MM-yyy}{dateEndStr}",
            8 => $"{Resx.AppResources.WarningBlueAlgaeSince} {dateStart:dd-MM-yyy}{dateEndStr}",
            _ => string.Empty,
        };
    }

    public static string GetShopKindText(ShopKind shopKind)
    {
        return Resx.AppResources.Culture.TwoLetterISOLanguageName switch
        {
            "nl" => shopKind.NameNl,
            "de" => shopKind.NameDe,
            "fr" => shopKind.NameFr,
            _ => shopKind.NameEn,
        };
    }

    public static string TideText(bool isHighTide)
    {
        return $@"{(isHighTide ? Resx.AppResources.HighTide : Resx.AppResources.LowTide)}";
    }

    public static string GetDistanceText(double distance)
    {
        // Rounding happens before the branch. For example, 0.44 becomes 0.4 and prints "400m",
        // while 0.96 rounds to 1.0 and prints "1.0km". Metre values therefore step in hundreds,
        // and km values use the culture's decimal separator.
        var distanceValue = Math.Round(distance, 1);

        return distanceValue switch
        {
            < 1 => $@"{distanceValue*1000:F0}m",
            _ => distanceValue.ToString("F1", Resx.AppResources.Culture) + @"km"
        };
    }

    public static string CapitalizeEachWord(this string name)
    {
        // Splitting on single spaces and dropping empty pieces collapses runs of spaces. Each word
        // keeps its first character as is and has the rest lower-cased, but a leading "IJ" stays
        // upper case. For example, "IJMUIDEN aan ZEE" gives "IJmuiden aan Zee".
        return name.Split(' ')
            .Where(a => a.Length > 0)
            .Select(a =>
            {
                return a.StartsWith("IJ") ? "IJ" + a.Substring(2).ToLower() : a.Substring(0, 1) + a.Substring(1).ToLower();
            }).Join(" ");
    }

    public static string CapitalizeFirstCharacter(this string s)
    {
        // Null or empty input gives "". Only the first character is upper-cased, using the
        // invariant culture, and the rest is left unchanged.
        return s.IsNullOrEmpty() ? "" : s[0].ToString().ToInvariantUpper() + s.Substring(1);
    }
}
