/*
 * Sets up the app at startup by reading the saved "User" and "AppTheme" preferences, merging the
 * matching theme dictionary into the app resources, creating the shared navigation service and
 * choosing the first page. With a saved user, the Azure connection is initialized and a
 * navigation-wrapped MainPage is shown; otherwise the introduction page is shown. A theme is
 * switched by first removing every DarkTheme or LightTheme dictionary and then adding the new one.
 * App links with the path /spot are passed to the navigation service as a spot details request.
 */
using LanreVik.Services;
using LanreVik.Views;

namespace LanreVik
{
    public partial class App : Application
    {
        /// <summary>
        /// Static so pages can reach it through App.NavigationService; MainPage's constructor
        /// depends on it being set.
        /// </summary>
        public static INavigationService NavigationService { get; private set; }

        public App()
        {
            InitializeComponent();

            // The empty default means no saved user, which selects the introduction page below.
            var user = Preferences.Get("User", "");

            var themeUserPreference = Preferences.Get("AppTheme", "Auto");

            // Apply saved theme
            ApplyTheme(themeUserPreference);

            // Must be created before MainPage is constructed, because that constructor assigns
            // NavigationService.MainPage.
            NavigationService = new NavigationService();

            if (!string.IsNullOrEmpty(user))
            {
                // Only the theme dictionary is replaced, so a known user keeps the saved theme
                // preference and the other merged dictionaries.
                ApplyTheme(themeUserPreference);
                AzureConnection.Instance.Initialize();
                MainPage = new NavigationPage(new MainPage());
            }
            else
            {
                MainPage = new IntroductionPage();
            }
        }

        private void ApplyTheme(string theme)
        {

            // Remove existing theme dictionaries
            RemoveExistingTheme();

            // Add the appropriate theme dictionary
            var themeDictionary = GetThemeDictionary(theme);
            // An unknown theme string gives null; the old theme has already been removed, so no
            // theme dictionary stays merged.
            if (themeDictionary != null)
            {
                Resources.MergedDictionaries.Add(themeDictionary);
            }
        }

        private ResourceDictionary GetThemeDictionary(string theme)
        {
            switch (theme)
            {
                case "Dark":
                    return new DarkTheme();
                case "Light":
                    return new LightTheme();
                case "Auto":
                    // The system theme is read only when this method runs, e.g. "Auto" with system
                    // dark mode gives DarkTheme.
                    return Application.Current.RequestedTheme == AppTheme.Dark
                        ? new DarkTheme()
                        : new LightTheme();
                default:
                    return null;
            }
        }

        private void RemoveExistingTheme()
        {
            // Check and remove old themes from MergedDictionaries
            for (int i = Resources.MergedDictionaries.Count - 1; i >= 0; i--)
            {
                var dictionary = Resources.MergedDictionaries.ElementAt(i);
                if (dictionary is DarkTheme || dictionary is LightTheme)
                {
                    Resources.MergedDictionaries.Remove(dictionary);
                }
            }
        }

        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            base.OnAppLinkRequestReceived(uri);

            // A null uri compares unequal and is skipped, and ToLower lets "/Spot" match too.
            if (uri?.AbsolutePath.ToLower() == "/spot")
            {
                // For example, "?SpotId=42" becomes "SpotId=42"; only that exact prefix is
                // stripped, so other query parameters stay in the string.
                NavigationService.NavigateToPage("SpotDetailsPage", $"SpotId={uri.Query.Replace("?SpotId=", "")}");
            }
        }
    }
}
