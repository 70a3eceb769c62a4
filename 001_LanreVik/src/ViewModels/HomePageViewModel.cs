/*
 * Drives the home page: a rotating hero image, visibility flags for the saved-spots, tide-planner
 * and premium sections, and two nested lists of nearby spots and shops. The constructor checks for
 * saved spots and starts a refresh. It also subscribes to messages that hide the tide planner,
 * recheck saved spots after a save, and reload the nearby lists when a GPS fix arrives.
 * RefreshCommand reloads everything and runs at start or from ScrolledCommand, which turns scroll
 * offsets into a pull-to-refresh gesture and switches the top bar between transparent and white.
 * View must be set before these commands finish, since both call into it.
 */
namespace LanreVik.ViewModels;

using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Maui.Core.Platform;
using LanreVik.Db;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Views;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Graphics;

public class HomePageViewModel : BaseViewModel
{
    private readonly IBackendService backend = DependencyService.Get<IBackendService>();
    private bool isRefreshing;
    /// <summary>
    /// One-shot timer that ends the Android pull-back animation; a new one is created on each pull,
    /// and it is disposed when the pull reaches the top during a refresh.
    /// </summary>
    private System.Threading.Timer _resetTimer;
    private bool showSavedSpots;
    private bool showTidePlanner;
    private bool showPremiumBanner;
    private bool isRefreshVisible;
    private NearbySpotsViewModel nearbySpotsViewModel;
    private NearbyShopsViewModel nearbyShopsViewModel;
    private string topImage;
    private bool topBarTransparent = true;
    /// <summary>
    /// Scroll offset, compared with ScrolledEventArgs.ScrollY, below which the top bar stays
    /// transparent.
    /// </summary>
    private double topBarTransparentHeight = 140;

    public bool IsRefreshing
    {
        get => this.isRefreshing;
        set => this.SetProperty(ref this.isRefreshing, value);
    }

    public bool ShowSavedSpots
    {
        get => this.showSavedSpots;
        set => this.SetProperty(ref this.showSavedSpots, value);
    }

    public bool IsLoaded { get; set; }

    public bool ShowTidePlanner
    {
        get => this.showTidePlanner;
        set => this.SetProperty(ref this.showTidePlanner, value);
    }

    public bool ShowPremiumBanner
    {
        get => this.showPremiumBanner;
        set => this.SetProperty(ref this.showPremiumBanner, value);
    }

    public bool TopBarTransparent
    {
        get => this.topBarTransparent;
        set => this.SetProperty(ref this.topBarTransparent, value);
    }

    public bool IsRefreshVisible
    {
        get => this.isRefreshVisible;
        set => this.SetProperty(ref this.isRefreshVisible, value);
    }

    public double TopBarTransparentHeight
    {
        get => this.topBarTransparentHeight;
        set => this.SetProperty(ref this.topBarTransparentHeight, value);
    }

    public NearbySpotsViewModel NearbySpotsViewModel
    {
        get => this.nearbySpotsViewModel;
        set => this.SetProperty(ref this.nearbySpotsViewModel, value);
    }

    public NearbyShopsViewModel NearbyShopsViewModel
    {
        get => this.nearbyShopsViewModel;
        set => this.SetProperty(ref this.nearbyShopsViewModel, value);
    }

    public string TopImage
    {
        get => this.topImage;
        set => this.SetProperty(ref this.topImage, value);
    }

    public HomePageViewModel()
    {
        this.CheckSavedSpots();
        this.RefreshCommand.Execute(null);
        MessagingCenter.Subscribe<TidePlannerHomeViewModel>(this, "HideTidePlanner", this.HideTidePlanner);
        MessagingCenter.Subscribe<SpotViewModel>(this, "SpotSaved", (_) => this.CheckSavedSpots());

        this.NearbySpotsViewModel = new NearbySpotsViewModel();
        this.NearbyShopsViewModel = new NearbyShopsViewModel();
        // App.GPSLocation is read when the message arrives, so the lists use the latest fix.
        MessagingCenter.Subscribe<App>(this, "GpsAvailable", (_) => this.GpsChanged(App.GPSLocation));
    }

    /// <summary>
    /// Hides the planner at once and stores the choice as the string "False", which RefreshCommand
    /// parses back on later refreshes.
    /// </summary>
    private async void HideTidePlanner(TidePlannerHomeViewModel model)
    {
        this.ShowTidePlanner = false;
        await App.Database.SetSettingValue("ShowTidePlanner", false.ToString());
    }

    /// <summary>
    /// Starts both initialisations with the same location before awaiting either, so spots and
    /// shops load at the same time.
    /// </summary>
    public async void GpsChanged(Location location)
    {
        var taskSpot = this.NearbySpotsViewModel.Initialize(new NearbySpotsPageParameters { Location = location });
        var taskShops = this.NearbyShopsViewModel.Initialize(new NearbyShopsPageParameters { Location = location });
        await Task.WhenAll(taskSpot, taskShops).ConfigureAwait(false);
    }

    /// <summary>
    /// Asks the backend whether any spots are saved and shows or hides the saved-spots section from
    /// the answer.
    /// </summary>
    private void CheckSavedSpots()
    {
        this.backend.HasSavedSpots().Success(
            (a) =>
            {
                this.ShowSavedSpots = a;
            }, true);
    }

    public ICommand RefreshCommand
    {
        get
        {
            return new Command(async () =>
            {
                // IsBusy is set through the dispatcher so the change reaches the bound UI on the
                // main thread. The hero image index below is Millisecond % 13 + 1, always 1 to 13;
                // for example, 500 ms gives 500 % 13 = 6 and image 7.
                Application.Current.Dispatcher.Dispatch(() => this.IsBusy = true);

                // Set new image
                this.TopImage = $"{App.CdnUrl}g/app/hero/{((DateTime.Now.Millisecond % 13) + 1)}";

                // The setting defaults to "True" when absent; if the stored value does not parse
                // as a boolean, ShowTidePlanner keeps its current value.
                if (bool.TryParse(await App.Database.GetSettingValue("ShowTidePlanner", true.ToString()), out bool result))
                {
                    this.ShowTidePlanner = result;
                }

                this.ShowPremiumBanner = !this.backend.IsPremium;

                // Both list refreshes start before RefreshData is sent, so other subscribers
                // reload alongside them.
                var task1 = this.NearbySpotsViewModel.Refresh();
                var task2 = this.NearbyShopsViewModel.Refresh();

                MessagingCenter.Instance.Send(this, "RefreshData");

                // The one-second delay keeps the busy state visible at least that long;
                // ConfigureAwait(false) lets the continuation run off the UI thread, which is why
                // the dispatch below is needed.
                await Task.WhenAll(task1, task2, Task.Delay(1000)).ConfigureAwait(false);

                Application.Current.Dispatcher.Dispatch(() =>
                {
                    this.IsBusy = false;
                    // The refresh control becomes visible only on Android, and only once a refresh
                    // has completed.
                    this.IsRefreshVisible = DeviceInfo.Platform == DevicePlatform.Android;
                    this.View.ResetScroller();
                    this.IsRefreshing = false;
                });
            }, () => !this.IsBusy);
        }
    }

    public ICommand StartSearchCommand
    {
        get
        {
            return new Command(async () =>
            {
                await App.NavigationService.ShowModal("SearchPage");
            });
        }
    }

    // Pull to refresh
    public Command<ScrolledEventArgs> ScrolledCommand
    {
        get
        {
            return new Command<ScrolledEventArgs>((a) =>
            {
                // On Android this fires near the top of a prepared scroll view (ScrollY at most
                // 40); on iOS it fires only on an overscroll of 120 or more above the top (ScrollY
                // at most -120).
                if (((DeviceInfo.Platform == DevicePlatform.Android && this.View.ScrollViewPrepared && a.ScrollY <= 40) || (DeviceInfo.Platform == DevicePlatform.iOS && a.ScrollY <= -120)))
                {
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        // A pull that reaches 0 while the pull-back is still running cancels the
                        // pending reset and falls through to start a refresh.
                        if (this.IsRefreshing && a.ScrollY == 0)
                        {
                            this._resetTimer?.Dispose();
                        }
                        else
                        {
                            // The first pull on Android only plays the pull-back animation and
                            // schedules a reset 400 ms later; a period of -1 makes the timer fire
                            // once. The return also skips the top bar update for this event.
                            this.View.SetImageMarginHigher();
                            this.View.PullBackScroller();
                            this.IsRefreshing = true;
                            this._resetTimer = new System.Threading.Timer(obj =>
                            {
                                // The timer callback runs on a pool thread, so the UI changes are
                                // marshalled to the main thread.
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    this.IsRefreshing = false;
                                    this.View.ResetScroller();
                                });
                            }, null, 400, -1);
                            return;
                        }
                    }

                    // Execute is called directly and does not consult the command's CanExecute, so
                    // IsBusy is checked here to avoid overlapping refreshes.
                    if (!this.IsBusy)
                    {
                        this.RefreshCommand.Execute(null);
                    }
                }

                // With the default height of 140, a ScrollY of 100 keeps the bar and status bar
                // transparent, while 200 turns the status bar white.
                this.TopBarTransparent = a.ScrollY < this.TopBarTransparentHeight;
                if (this.TopBarTransparent)
                {
                    StatusBar.SetColor(Colors.Transparent);
                }
                else
                {
                    StatusBar.SetColor(Colors.White);
                }
            });
        }
    }

    private void timer_Tick(object sender, EventArgs e)
    {
        this.IsRefreshing = false;
        this.View.ResetScroller();
    }

    public ICommand ShowTidePlannerCommand
    {
        get
        {
            return new Command(async () =>
            {
                // IsBusy blocks a second tap while navigation is in progress; the settings command
                // below works the same way.
                this.IsBusy = true;
                await App.NavigationService.NavigateTo("TidePlannerPage");
                this.IsBusy = false;
            }, () => !this.IsBusy);
        }
    }

    public ICommand ShowSettingsCommand
    {
        get
        {
            return new Command(async () =>
            {
                this.IsBusy = true;
                await App.NavigationService.NavigateTo("SettingsPage");
                this.IsBusy = false;
            }, () => !this.IsBusy);
        }
    }

    /// <summary>
    /// Set by the page; RefreshCommand and ScrolledCommand call it to adjust the scroller and the
    /// hero image.
    /// </summary>
    public HomePage View { get; set; }
}
