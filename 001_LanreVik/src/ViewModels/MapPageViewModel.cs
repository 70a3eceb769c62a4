using System.Windows.Input;
using LanreVik.DataTemplateSelectors;
using LanreVik.Uitiity;
using Mapsui.UI.Maui;

namespace LanreVik.ViewModels;

/// <summary>
/// The map page: the map view and the list of spots and shops around. A tapped spot opens its
/// spot page and a tapped shop its shop page.
/// </summary>
public class MapPageViewModel : BaseViewModel
{
    private MapView mapView;
    private CollectionView nearbyItemsCollection;

    public ObservableRangeCollection<INearbyListItem> NearbyItems { get; } = new ObservableRangeCollection<INearbyListItem>();

    public void SetMapView(MapView mapView)
    {
        this.mapView = mapView;
    }

    /// <summary>
    /// The page is on screen: the map goes to the phone's location when it is known.
    /// </summary>
    public void HandleAppearing(CollectionView nearbyItemsCollection)
    {
        this.nearbyItemsCollection = nearbyItemsCollection;
        GoToMyLocation();
    }

    public void HandleDisappearing()
    {
        nearbyItemsCollection = null;
    }

    public ICommand ShowDetailsCommand => new Command<INearbyListItem>(async item =>
    {
        IsBusy = true;
        switch (item)
        {
            case NearBySpotItem spot:
                await App.NavigationService.NavigateTo("SpotPage", spot);
                break;
            case NearByShopItem shop:
                await App.NavigationService.NavigateTo("ShopPage", shop);
                break;
        }
        IsBusy = false;
    }, item => !IsBusy);

    public ICommand GoToMyLocationCommand => new Command(GoToMyLocation);

    /// <summary>
    /// Switches the map between the street map and the satellite picture.
    /// </summary>
    public ICommand SwitchMapCommand => new Command(() =>
    {
        if (mapView != null)
        {
            mapView.Map.IsSatellite = !mapView.Map.IsSatellite;
        }
    });

    private void GoToMyLocation()
    {
        var location = App.GPSLocation;
        if (mapView != null && location != null)
        {
            mapView.CenterOn(new Position(location.Latitude, location.Longitude));
        }
    }
}
