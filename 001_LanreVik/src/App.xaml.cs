/*
 * Acts as the application object: it sets up theme, page routing, services and UI language in the
 * constructor, then OnStart decides whether the user lands on the main page or the sign-in page.
 * The constructor always shows PreStartPage first. OnStart calls DoStart, which logs in with
 * cached credentials, loads the profile and premium codes, and swaps MainPage. Afterwards OnStart
 * may prompt for an app update and may ask for a store review. Static members such as Instance,
 * IdService, GPSLocation and Database are shared app-wide, and Instance must be set before
 * GPSLocation is assigned because it is the message sender.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Globalization;
using ServiceStack;
using Controls.UserDialogs.Maui;
using LanreVik.Services;
using LanreVik.Resx;
using ServiceStack.Text;
using System.Threading;
using LanreVik.Views;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Plugin.LatestVersion;
using Plugin.StoreReview;
using Application = Microsoft.Maui.Controls.Application;
using LanreVik.Repositories;

namespace LanreVik;

public partial class App : Application
{
    public static string BackendUrl = "https://api.spotguide.example/v1/";
    public static string CdnUrl = "https://cdn.spotguide.example/";

    private static Microsoft.Maui.Devices.Sensors.Location _GPSLocation = null;

    public static App Instance = null;

    // Track is the app is running in the foreground
    private static bool appActive = false;

    // supported languages
    private static readonly List<string> supportedLanguages = new List<string> { "nl", "en", "de", "fr" };

    static LanreVik.Services.LocalDatabase database;

    private IBackendService Backend => DependencyService.Get<IBackendService>();

    /// <summary>
    /// Gives each backend call its own token that cancels itself after 100 seconds and writes the
    /// given reason to the console when that happens. Callers check it with
    /// ThrowIfCancellationRequested after awaiting, so a timed-out call ends in the caller's catch
    /// block.
    /// </summary>
    public static CancellationToken GetTimeOutToken(string reason)
    {
        var tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(100));
        var cancellationToken = tokenSource.Token;
        cancellationToken.Register(x => { Console.WriteLine($"Operation Cancelled: {x}: {reason}"); }, true);

        return cancellationToken;
    }

    /// <summary>
    /// Every assignment, including null, broadcasts "GpsAvailable" with App.Instance as the sender,
    /// so subscribers should read the value again rather than assume a location exists.
    /// </summary>
    public static Microsoft.Maui.Devices.Sensors.Location GPSLocation
    {
        set
        {
            _GPSLocation = value;

            // Fire an event if a GPS location has been set
            MessagingCenter.Send(App.Instance, "GpsAvailable");
        }
        get
        {
            return _GPSLocation;
        }
    }


    /// <summary>
    /// Has to be assigned before OnStart runs DoStart. If it is still null, GetDeviceId throws
    /// there and the user is sent to SignInPage.
    /// </summary>
    public static IIdService IdService { get; set; }


    /// <summary>
    /// The setter only stores the value and logs its Id, or "null" when it is cleared.
    /// </summary>
    public static ServiceStack.Auth.IUserAuth UserAuth { get => userAuth; set {
            userAuth = value;

            if (userAuth != null)
            {
                Console.WriteLine("NEW USEREAUTH: " + value.Id);
            }
            else
            {
                Console.WriteLine("NEW USEREAUTH: null");
            }
        }
    }

    /// <summary>
    /// The local database is created on first access and the same instance is returned after that.
    /// </summary>
    public static LanreVik.Services.LocalDatabase Database
    {
        get
        {
            if (database == null)
            {
                database = new LanreVik.Services.LocalDatabase();
            }

            return database;
        }
    }

    private static ServiceStack.Auth.IUserAuth userAuth = null;

    public static INavigationService NavigationService { get; } = new NavigationService();

    /// <summary>
    /// Produces text such as "2.1 (Build 45)" from the platform version tracker.
    /// </summary>
    public static string VersionText =>
    $"{VersionTracking.CurrentVersion} (Build {VersionTracking.CurrentBuild})";

    public App() 
    {
        // Assigned first so that static members which use App.Instance as a message sender have a
        // sender from here on.
        App.Instance = this;

        // Marks unobserved task exceptions as observed, so faults from fire-and-forget tasks are
        // not raised again through this event.
        TaskScheduler.UnobservedTaskException += (sender, ea) => ea.SetObserved();

        InitializeComponent();

        Application.Current.UserAppTheme = AppTheme.Light;

        // Forces the light theme back whenever the system theme changes, so the app always stays
        // light.
        RequestedThemeChanged += (s, e) =>
        {
            Application.Current.UserAppTheme = AppTheme.Light;
        };

        // Register pages to navigate to in the navigation service by name
        NavigationService.Configure("SpotPage", typeof(SpotPage));
        NavigationService.Configure("SearchPage", typeof(SearchPage));
        NavigationService.Configure("SubscribePage", typeof(SubscribePage));
        NavigationService.Configure("ShopPage", typeof(ShopPage));
        NavigationService.Configure("ProfilePage", typeof(ProfilePage));
        NavigationService.Configure("DiveLogsPage", typeof(DiveLogsPage));
        NavigationService.Configure("AddDiveLogPage", typeof(AddDiveLogPage));
        NavigationService.Configure("SelectSpotPage", typeof(SelectSpotPage));
        NavigationService.Configure("SelectShopPage", typeof(SelectShopPage));
        NavigationService.Configure("NearbySpotsPage", typeof(NearbySpotsPage));
        NavigationService.Configure("NearbyShopsPage", typeof(NearbyShopsPage));
        NavigationService.Configure("TidePlannerPage", typeof(TidePlannerPage));
        NavigationService.Configure("SelectTidePlannerSpotPage", typeof(SelectTidePlannerSpotPage));
        NavigationService.Configure("InfoPage", typeof(InfoPage));
        NavigationService.Configure("HelpUsPage", typeof(HelpUsPage));
        NavigationService.Configure("WaterLevelsPage", typeof(WaterLevelsPage));
        NavigationService.Configure("SettingsPage", typeof(SettingsPage));
        NavigationService.Configure("LanguagePage", typeof(LanguagePage));
        NavigationService.Configure("PersonalDetailsPage", typeof(PersonalDetailsPage));
        NavigationService.Configure("SubscriberCodesPage", typeof(SubscriberCodesPage));
        NavigationService.Configure("TidePlannerSettingsPage", typeof(TidePlannerSettingsPage));
        NavigationService.Configure("FeedbackAndBugsPage", typeof(FeedbackAndBugsPage));
        NavigationService.Configure("DiveLogFeedbackPage", typeof(DiveLogFeedbackPage));
        // The key is "DiveLogDetailPage" but the type is DiveLogDetailsPage, so callers have to
        // navigate with the key exactly as written here.
        NavigationService.Configure("DiveLogDetailPage", typeof(DiveLogDetailsPage));
        NavigationService.Configure("ConditionsPage", typeof(ConditionsPage));
        NavigationService.Configure("SpotInfoPage", typeof(SpotInfoPage));
        NavigationService.Configure("PortalInterstitialPage", typeof(PortalInterstitialPage));
        NavigationService.Configure("MyDiversGuideInterstitialPage", typeof(MyDiversGuideInterstitialPage));
        NavigationService.Configure("EditSpotInterstitialPage", typeof(EditSpotInterstitialPage));
        NavigationService.Configure("MapPage", typeof(MapPage));
        NavigationService.Configure("DiscoverySpotsPage", typeof(Views.DiscoverySpotsPage));
        NavigationService.Configure("RegionPage", typeof(Views.RegionPage));

        DependencyService.Register<DGBackendService>();
        DependencyService.RegisterSingleton<LanreVik.ServiceModel.Interfaces.IPartnerRepository>(new PartnerRepository());

        try {
            // Uses the saved language if there is one, and otherwise the device's two-letter UI
            // language. For example, a device set to Spanish gives "es", which is not supported,
            // so "en" is activated.
            ActivateLanguage(Preferences.Get("language", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).ToLower());
            VersionTracking.Track();
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.Alert(ex.ToString());
        }
        finally
        {
            // Sits in finally so that a start page is set even when language setup or version
            // tracking throws.
            MainPage = new PreStartPage();
        }
    }

    protected override void OnSleep()
    {
        appActive = false;
    }

    protected override void OnResume()
    {
        appActive = true;
    }
    /// <summary>
    /// Replaces any code not in supportedLanguages with "en". The check is case-sensitive, so
    /// callers pass lowercase codes.
    /// </summary>
    private static void EnsureValidLanguage(ref string selectedIso)
    {
        if (!supportedLanguages.Contains(selectedIso))
        {
            selectedIso = "en";
        }
    }

    /// <summary>
    /// Sets the culture on the current thread and on the resource class, so localized strings
    /// resolve in this language.
    /// </summary>
    private static void ActivateLanguage(string languageCode)
    {
        EnsureValidLanguage(ref languageCode);

        var ci = new CultureInfo(languageCode);
        Thread.CurrentThread.CurrentUICulture = ci;

        LanreVik.Resx.AppResources.Culture = ci;
    }

    /// <summary>
    /// Does nothing when the validated code equals the stored one. For example, with "en" stored,
    /// passing "es" becomes "en" and is ignored. With "nl" stored, the code is saved and activated,
    /// a toast is shown, and after two seconds MainPage is rebuilt so every page reloads its texts.
    /// </summary>
    public static async void SetLanguage(string languageCode)
    {
        EnsureValidLanguage(ref languageCode);

        if (Preferences.Get("language", "") != languageCode)
        {
            Preferences.Set("language", languageCode);

            ActivateLanguage(languageCode);

            UserDialogs.Instance.ShowToast(new ToastConfig()
            {
                Message = LanreVik.Resx.AppResources.LanguageChanged,
                Position = ToastPosition.Bottom,
                BackgroundColor = Color.FromHex("#FF8333")
            });

            await Task.Delay(2000);

            App.Current.MainPage = new MainPage();
        }
    }

    protected override async void OnStart()
    {
        bool isTestMode = false;

        base.OnStart();
        
        // Handle when your app starts
        await DoStart().ConfigureAwait(false);

        // A failed version check returns true, so the update prompt appears only when the store
        // lookup reports the app is out of date.
        if (!await CheckForNewRequiredVersion())
        {
            await Task.Delay(5000).ContinueWith(async x =>
            {
                await Dispatcher.DispatchAsync(async () =>
                {
                    try
                    {
                        string message = DeviceInfo.Current.Platform == DevicePlatform.iOS ? AppResources.NewVersionAvailableiOS : AppResources.NewVersionAvailableDroid;
                        bool allow = await MainPage.DisplayAlert("Update", message, AppResources.Ok, AppResources.Cancel);

                        if (allow)
                        {
                            // Navigate to the app store page

                            // Find if the local app store is available
                            String nlLocaleString = "nl-NL";
                            String url = $"https://apps.apple.com/nl/app/divers-guide/id000000000?l=" + nlLocaleString;

                            // The Apple store link is the default, and Android replaces it with
                            // its store page.
                            if (DeviceInfo.Current.Platform == DevicePlatform.Android)
                            {
                                url = $"https://play.google.com/store/apps/details?id=com.example.app";
                            }

                            if (Launcher.CanOpenAsync(url).Result)
                            {
                                await Launcher.OpenAsync(url);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc);
                    }
                });
            });
        }

        // Check if we need to open the request review page
        int startCount = Preferences.Get("start_count", 0);

        // The count is read before it is incremented, and C# keeps the sign of a negative
        // remainder. So stored values 0 to 2 give -3 to -1 and never match. A review is requested
        // when the stored count is 3, 33, 63 and so on, which is the 4th, 34th and 64th launch.
        if ((startCount-3) % 30 == 0)
        {
            // Request a store review
            await Task.Delay(5000).ContinueWith(x =>
            {
                try
                {
                    // isTestMode is false here, so a real review request is made.
                    CrossStoreReview.Current.RequestReview(isTestMode);
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc);
                }
            });
        }
        startCount++;

        Preferences.Set("start_count", startCount);
    }

    /// <summary>
    /// Check if the current app version is still supported by the backend
    /// </summary>
    /// <returns>If the current version is still supported</returns>
    private async Task<bool> CheckForNewRequiredVersion()
    {
        try {
            // The fetched version number is discarded; only the IsUsingLatestVersion result
            // decides the return value.
            await CrossLatestVersion.Current.GetLatestVersionNumber();
            return await CrossLatestVersion.Current.IsUsingLatestVersion();
        }
        catch (Exception)
        {
            return true;
        }
    }

    public async Task DoStart()
    {
        try
        {
            var deviceTag = IdService.GetDeviceId();

            String username = Backend.UserName;
            String password = Backend.Password;

            // Missing credentials, or a password shorter than the sign-up minimum length, are
            // treated as not logged in. In that case SignInPage is shown directly, without a
            // backend call.
            if (username.IsNullOrEmpty() == true || password.IsNullOrEmpty() == true || password.Length < ViewModels.SignUpViewModel.PasswordMinLength)
            {
                // Make sure the cached credentials are met the criteria set for the backend
                // It also means the user is not logged in yet
                MainPage = new SignInPage();
                return;
            }
            else
            {
                await Backend.Login(username, password);
            }

            // Each call gets a fresh 100-second token, so the profile and premium-code requests
            // are timed separately.
            var cancellationToken = GetTimeOutToken("GetMyProfile");
            await Backend.GetMyProfile(cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            cancellationToken = GetTimeOutToken("GetPremiumCodes");
            var premiumCodes = await Backend.GetPremiumCodes(cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            // IsPremium is only set when a device id exists. Otherwise it keeps whatever value the
            // backend service already holds.
            if (deviceTag != null)
            {
                // A device counts as premium if any active code that has no end date, or ends
                // after now, has a registration whose DeviceTag equals this device's id.
                Backend.IsPremium = premiumCodes
                    // Filter only active subscriber codes
                    .Where(x => x.IsActive && (x.Enddate == null || x.Enddate > DateTime.Now))
                    // Get the registrations for the device
                    .SelectMany(x => x.Registrations)
                    // Try to find the current device
                    .Any(x => x.DeviceTag == deviceTag);
            }

            // Let the backend handle initiliazing the environment after login
            await Backend.AfterLogin();

            // The page swap is dispatched to the UI thread because the awaits above may resume
            // elsewhere. If MainPage is null, no swap happens.
            MainPage?.Dispatcher.Dispatch(() =>
            {
                MainPage = new MainPage();
            });
        }
        catch (Exception)
        {
            // Any failure in login, the timeouts or AfterLogin ends on SignInPage. Exception
            // details are not logged.
            MainPage?.Dispatcher.Dispatch(() =>
            {
                MainPage = new SignInPage();
            });
        }
    }
}
