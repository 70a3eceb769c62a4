using System.Windows.Input;
using LanreVik.DataTemplateSelectors;
using LanreVik.ServiceModel.DTO;
using LanreVik.Services;
using LanreVik.Uitiity;
using LanreVik.Utility;
using LanreVik.Views;
using Mapsui.UI.Maui;
using ServiceStack;
using TrackingHelper = RALLAVIA.Admin.ServiceModel.GPS.TrackingHelper;

namespace LanreVik.ViewModels;

/// <summary>
/// The map page: the spots and shops around the phone's location as pins on the map and, nearest
/// first, in the list below it. A tapped pin scrolls the list to its item; a tapped item opens its
/// spot page or shop page.
/// </summary>
public class MapPageViewModel : BaseViewModel
{
    /// <summary>
    /// The area loaded reaches this many degrees from the phone's location each way.
    /// </summary>
    private const double Span = 0.25;

    private IBackendService backend => DependencyService.Get<IBackendService>();
    private MapView mapView;
    private CollectionView nearbyItemsCollection;
    // The area loaded before: a later load leaves out what lies in it.
    private double? knownLatitude1, knownLongitude1, knownLatitude2, knownLongitude2;
    // Where each list item lies.
    private readonly Dictionary<INearbyListItem, GeoItem> places = new Dictionary<INearbyListItem, GeoItem>();

    public ObservableRangeCollection<INearbyListItem> NearbyItems { get; } = new ObservableRangeCollection<INearbyListItem>();

    public void SetMapView(MapView mapView)
    {
        this.mapView = mapView;
        mapView.PinClicked += (sender, e) => ScrollTo(e.Pin.Tag as PinTag);
    }

    /// <summary>
    /// The page is on screen: the map goes to the phone's location and what lies around it is
    /// loaded. Without a location the map stays where it is and nothing is loaded.
    /// </summary>
    public async void HandleAppearing(CollectionView nearbyItemsCollection)
    {
        this.nearbyItemsCollection = nearbyItemsCollection;
        GoToMyLocation();

        var location = App.GPSLocation;
        if (location == null || IsBusy)
        {
            return;
        }

        IsBusy = true;
        try
        {
            await LoadAround(location.Latitude, location.Longitude);
        }
        finally
        {
            IsBusy = false;
        }
    }

    public void HandleDisappearing()
    {
        nearbyItemsCollection = null;
    }

    /// <summary>
    /// Adds the spots and shops of the area around the position that were not loaded before, as
    /// pins and list items, and keeps the list nearest first.
    /// </summary>
    private async Task LoadAround(double latitude, double longitude)
    {
        var items = await backend.SearchGeoItems(latitude - Span, longitude - Span, latitude + Span, longitude + Span, true, true,
            knownLatitude1, knownLongitude1, knownLatitude2, knownLongitude2);
        (knownLatitude1, knownLongitude1, knownLatitude2, knownLongitude2) = (latitude - Span, longitude - Span, latitude + Span, longitude + Span);

        var spotReferences = items.Where(i => i.Kind == GeoItemKind.Spot).Select(i => i.Reference).ToList();
        var spots = spotReferences.Count == 0 ? new List<Models.Spot>() : await backend.GetSpots(spotReferences);
        foreach (var item in items)
        {
            INearbyListItem listItem;
            if (item.Kind == GeoItemKind.Spot)
            {
                var spot = spots.First(s => s.Reference == item.Reference).ConvertTo<NearBySpotItem>();
                spot.Distance = TextProvider.GetDistanceText(Distance(item));
                listItem = spot;
            }
            else
            {
                var shop = (await backend.GetShop(item.Reference)).ConvertTo<NearByShopItem>();
                shop.Distance = TextProvider.GetDistanceText(Distance(item));
                listItem = shop;
            }

            var position = new Position(item.Latitude, item.Longitude);
            var kind = item.Kind == GeoItemKind.Spot ? PinKind.Spot : PinKind.Shop;
            mapView?.Pins.Add(new Pin { Position = position, Label = item.Name, Tag = new PinTag(kind, item.Reference, position, item.IsPremium) });
            places[listItem] = item;
        }

        NearbyItems.ReplaceRange(places.Keys.OrderBy(i => Distance(places[i])).ToList());
    }

    /// <summary>
    /// Kilometres from the phone's location.
    /// </summary>
    private static double Distance(GeoItem item)
    {
        var location = App.GPSLocation;
        return TrackingHelper.CalculateDistance(location.Latitude, location.Longitude, item.Latitude, item.Longitude);
    }

    /// <summary>
    /// Scrolls the list to the item of the tapped pin.
    /// </summary>
    private void ScrollTo(PinTag tag)
    {
        var item = places.FirstOrDefault(p => tag != null && tag.KindEquals(p.Key.NearbyListItemKind) && p.Value.Reference == tag.Reference).Key;
        if (item != null)
        {
            nearbyItemsCollection?.ScrollTo(item);
        }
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
