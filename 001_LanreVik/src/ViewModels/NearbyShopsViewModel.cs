/*
 * Lists shops near a stored location. Initialize keeps the page parameters and loads the first
 * batch, and Refresh reloads it. FetchMoreCommand appends further batches at an offset taken from
 * how many shops are shown. Backend results reach the bound Shops collection through the main page
 * dispatcher. HasGPS records whether a location was available, and ShowShadow follows the scroll
 * position.
 */
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;

namespace LanreVik.ViewModels;

public class NearbyShopsViewModel : BaseViewModel
{
    private NearbyShopsPageParameters? parameters;
    private bool showShadow;
    private bool hasGps;
    /// <summary>
    /// Set only while FetchMoreCommand runs, so a second load-more request during a fetch returns
    /// at once.
    /// </summary>
    private bool inLoadMore;

    /// <summary>
    /// Resolved from the dependency service on every access, not cached.
    /// </summary>
    private IBackendService Backend => DependencyService.Get<IBackendService>(DependencyFetchTarget.GlobalInstance)!;

    public bool ShowShadow
    {
        get => showShadow;
        set => SetProperty(ref showShadow, value);
    }

    public ObservableRangeCollection<Shop> Shops { get; } = new();
    /// <summary>
    /// Before Initialize has stored parameters, or when they carry no location, nothing is fetched
    /// and HasGPS becomes false.
    /// </summary>
    public async Task Refresh()
    {
        if (parameters is { Location: not null })
        {
            await RefreshShops().ConfigureAwait(false);
            HasGPS = true;
        }
        else
        {
            HasGPS = false;
        }
    }

    public override async Task Initialize(object parameter)
    {
        // Parameters of any other type are ignored, which leaves the previous parameters and list
        // in place.
        if (parameter is NearbyShopsPageParameters param)
        {
            parameters = param;
            if (param.Location is not null)
            {
                await RefreshShops().ConfigureAwait(false);
                HasGPS = true;
            }
            else
            {
                HasGPS = false;
            }
        }
    }

    public bool HasGPS
    {
        get => hasGps;
        set => SetProperty(ref hasGps, value);
    }

    private async Task RefreshShops()
    {
        if (parameters?.Location is null)
            return;

        // IsBusy is cleared in finally even if the fetch throws. The list replacement is only
        // queued, so it can run after IsBusy is already false.
        IsBusy = true;
        try
        {
            var result = await Backend.GetShopsNear(parameters.Location.Latitude, parameters.Location.Longitude,
                100, 0, 11).ConfigureAwait(false);
            // Shops is bound to the UI, so it is replaced on the main thread. If there is no main
            // page, the fetched result is dropped. The shop of ShopReference is left out, as
            // FetchMoreCommand's offset counts it.
            Application.Current?.MainPage?.Dispatcher.Dispatch(() =>
            {
                Shops.ReplaceRange(result.Where(s => string.IsNullOrEmpty(parameters.ShopReference) || s.Reference != parameters.ShopReference));
            });
        }
        finally
        {
            IsBusy = false;
        }           
    }

    public ICommand NavigateToShopCommand => new Command<Shop>(async (shop) =>
    {
        IsBusy = true;
        await App.NavigationService.NavigateTo("ShopPage", shop);
        IsBusy = false;
    }, (obj) => IsBusy == false);

    public ICommand SeeAllCommand => new Command(async () =>
    {
        await App.NavigationService.NavigateTo("NearbyShopsPage", parameters);
    }, () => IsBusy == false);


    public ICommand FetchMoreCommand => new Command(async () =>
    { 
        if (inLoadMore)
            return;

        // Reset in finally, so a failed fetch does not block later load-more requests.
        inLoadMore = true;
        // Requires stored parameters with a Location, since the null-forgiving reads below throw
        // otherwise.
        try
        {
            // The offset skips one extra item when a ShopReference is set. For example, 10 shown
            // shops plus the left-out reference gives offset 11.
            var result = await Backend.GetShopsNear(parameters!.Location!.Latitude, parameters.Location.Longitude,
                100, Shops.Count + (string.IsNullOrEmpty(parameters.ShopReference) ? 0 : 1), 10).ConfigureAwait(false);
            Application.Current?.MainPage?.Dispatcher.Dispatch(() => { Shops.AddRange(result); });
        }
        finally
        {
            inLoadMore = false;
        }
    }, () =>  inLoadMore == false);

    public ICommand ScrolledCommand => new Command<ItemsViewScrolledEventArgs>((a) =>
    {
        // Any offset above zero shows the shadow, and scrolling back to the very top hides it.
        ShowShadow = a.VerticalOffset > 0;
    });
}
