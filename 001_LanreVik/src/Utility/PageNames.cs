/*
 * Names the app's pages with string constants, one per page. Each value is a plain string, the
 * same type INavigationService takes as the key in Configure, NavigateTo and ShowModal. Every
 * value except DiveLogDetailsPage equals its member name.
 */
namespace LanreVik.Utility;

public static class PageNames
{
    /// <summary>
    /// Being const, each value is copied into the calling code at compile time, so changing one
    /// means rebuilding every assembly that refers to it.
    /// </summary>
    public const string SpotPage = "SpotPage";
    public const string SearchPage = "SearchPage";
    public const string SubscribePage = "SubscribePage";
    public const string ShopPage = "ShopPage";
    public const string ProfilePage = "ProfilePage";
    public const string DiveLogsPage = "DiveLogsPage";
    public const string AddDiveLogPage = "AddDiveLogPage";
    public const string SelectSpotPage = "SelectSpotPage";
    public const string SelectShopPage = "SelectShopPage";
    public const string NearbySpotsPage = "NearbySpotsPage";
    public const string NearbyShopsPage = "NearbyShopsPage";
    public const string TidePlannerPage = "TidePlannerPage";
    public const string TidePlannerSettingsPage = "TidePlannerSettingsPage";
    public const string SelectTidePlannerSpotPage = "SelectTidePlannerSpotPage";
    public const string InfoPage = "InfoPage";
    public const string WaterLevelsPage = "WaterLevelsPage";
    public const string PersonalDetailsPage = "PersonalDetailsPage";
    public const string SubscriberCodesPage = "SubscriberCodesPage";
    public const string LanguagePage = "LanguagePage";
    public const string NotificationsPage = "NotificationsPage";
    public const string FeedbackAndBugsPage = "FeedbackAndBugsPage";
    public const string HelpUsPage = "HelpUsPage";
    public const string SettingsPage = "SettingsPage";
    public const string DiveLogFeedbackPage = "DiveLogFeedbackPage";
    /// <summary>
    /// Unlike every other constant here, the value is not the member's own name ("Detail" without
    /// the s), so anything matching the key as a literal string must use the value.
    /// </summary>
    public const string DiveLogDetailsPage = "DiveLogDetailPage";
    public const string ConditionsPage = "ConditionsPage";
    public const string SpotInfoPage = "SpotInfoPage";
    public const string PortalInterstitialPage = "PortalInterstitialPage";
    public const string MyDiversGuideInterstitialPage = "MyDiversGuideInterstitialPage";
    public const string EditSpotInterstitialPage = "EditSpotInterstitialPage";
    public const string DiscoverySpotsPage = "DiscoverySpotsPage";
    public const string RegionPage = "RegionPage";

    public const string MapPage = "MapPage";
    public const string MapFilterPage = "MapFilterPage";
}
