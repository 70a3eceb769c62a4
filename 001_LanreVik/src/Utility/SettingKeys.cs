/*
 * Two string constants for setting keys; each value equals its member name.
 */
namespace LanreVik.Utility;

public static class SettingKeys
{
    public const string ShowTidePlanner = "ShowTidePlanner";
    public const string LanguageCode = "LanguageCode";
}
