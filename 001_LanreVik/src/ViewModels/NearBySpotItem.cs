/*
 * Marks a Spot as a nearby-list entry of the Spot kind.
 */
using LanreVik.DataTemplateSelectors;
using LanreVik.Models;

namespace LanreVik.ViewModels;

public class NearBySpotItem : Spot, INearbyListItem
{
    public NearbyListItemKind NearbyListItemKind => NearbyListItemKind.Spot;
}
