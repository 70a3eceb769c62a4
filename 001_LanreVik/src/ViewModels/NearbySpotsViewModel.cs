/*
 * Lists spots near a stored location the same way the shop list does, but the spot reference is
 * also passed to the backend. RefreshSpots replaces the bound Spots collection from a Success
 * callback, and FetchMoreCommand appends further batches. Both use IsBusy, which also gates the
 * navigation commands. HasGPS records whether a location was available.
 */
using System.Windows.Input;
using LanreVik.Models;
using LanreVik.Services;
using LanreVik.Uitiity;

namespace LanreVik.ViewModels;

public class NearbySpotsViewModel : BaseViewModel
{
    private NearbySpotsPageParameters? parameters;
    private bool showShadow;
    private bool hasGps;

    private IBackendService Backend => DependencyService.Get<IBackendService>(DependencyFetchTarget.GlobalInstance)!;

    public bool ShowShadow
    {
        get => showShadow;
        set => SetProperty(ref showShadow, value);
    }

    public ObservableRangeCollection<Spot> Spots { get; set; } = new();

    public async Task Refresh()
    {
        if (parameters is { Location: not null })
        {
            await RefreshSpots().ConfigureAwait(false);
            HasGPS = true;
        }
        else
        {
            HasGPS = false;
        }
    }

    public override async Task Initialize(object parameter)
    {
        // Parameters of any other type are ignored.
        if (parameter is NearbySpotsPageParameters param)
        {
            parameters = param;
            if (param.Location is not null)
            {
                await RefreshSpots().ConfigureAwait(false);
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

    /// <summary>
    /// Has no location guard of its own, so callers must check Location first, as Refresh and
    /// Initialize do.
    /// </summary>
    private async Task RefreshSpots()
    {
        IsBusy = true;
        // IsBusy is cleared in both the Success and the Error callback, so either outcome
        // re-enables the commands that check it.
        await Backend.GetSpotsNear(parameters!.Location!.Latitude, parameters.Location.Longitude, 100, 0, 11, parameters.SpotReference)
            .Success((res) =>
            {
                Application.Current?.MainPage?.Dispatcher.Dispatch(() =>
                {
                    var spotsToDisplay = res;
                    // The reference spot is filtered out only when SpotReference is not null.
                    if (parameters is not null && parameters.SpotReference is not null)
                    {
                        spotsToDisplay = res.Where(a => a.Reference != parameters.SpotReference).ToList();
                    }
                    Spots.ReplaceRange(spotsToDisplay);
                });
                IsBusy = false;
            }, false).Error((err) =>
            {
                IsBusy = false;
            }, false);
    }

    public ICommand NavigateToSpotCommand => new Command<Spot>(async (spot) =>
    {
        IsBusy = true;
        await App.NavigationService.NavigateTo("SpotPage", spot);
        IsBusy = false;
    }, (obj) => IsBusy == false);

    public ICommand SeeAllCommand => new Command(async () =>
    {
        IsBusy = true;
        await App.NavigationService.NavigateTo("NearbySpotsPage", parameters);
        IsBusy = false;
    }, () => IsBusy == false);

    public ICommand FetchMoreCommand => new Command(async () =>
    {
        // Shares IsBusy with the other commands, so navigation is blocked during a load-more fetch
        // and this command reports it cannot execute.
        IsBusy = true;
        try
        {
            // The offset is the shown count, with no extra slot for the reference. For example, 10
            // spots shown gives offset 10.
            var result = await Backend.GetSpotsNear(parameters!.Location!.Latitude, parameters.Location.Longitude,
                100, Spots.Count, 10, parameters.SpotReference).ConfigureAwait(false);
            Application.Current?.MainPage?.Dispatcher.Dispatch(() => { Spots.AddRange(result); });
        }
        finally
        {
            IsBusy = false;
        }
    }, () => IsBusy == false);

    public ICommand ScrolledCommand => new Command<ItemsViewScrolledEventArgs>((a) =>
    {
        // The shadow shows whenever the list is scrolled away from the top.
        ShowShadow = a.VerticalOffset > 0;
    });
}
