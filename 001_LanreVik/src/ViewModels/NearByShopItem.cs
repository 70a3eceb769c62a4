/*
 * Wraps a Shop as a nearby-list entry of the FillStation kind and exposes its Lat and Lng as
 * Latitude and Longitude for the native map.
 */
namespace LanreVik.ViewModels;

using LanreVik.DataTemplateSelectors;
using LanreVik.Models;
using LanreVik.Services;
using ServiceStack;

public class NearByShopItem : Shop, INearbyListItem
{
    public NearbyListItemKind NearbyListItemKind => NearbyListItemKind.FillStation;

    // helpers for native map to use
    public double Latitude => this.Lat;

    public double Longitude => this.Lng;
}
