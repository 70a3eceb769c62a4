/*
 * Holds the data attached to a map pin: its kind, reference string, position and premium flag. The
 * constructor sets these once, and outside code can only read them. KindEquals checks whether the
 * pin matches a kind of nearby-list item.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using Mapsui;
using Mapsui.UI.Maui;
using LanreVik.DataTemplateSelectors;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using System.Text.Json;

using Map = Mapsui.Map;

namespace LanreVik.Views;

public sealed class PinTag
{
    public PinKind Kind { get; private set; }
    public string Reference { get; private set; }
    public Position Position { get; private set; }
    public bool IsPremium { get; private set; }

    public PinTag(PinKind kind, string reference, Position position, bool isPremium)
    {
        Kind = kind;
        Reference = reference;
        Position = position;
        IsPremium = isPremium;
    }

    public bool KindEquals(NearbyListItemKind itemKind)
    {
        switch (itemKind)
        {
            case NearbyListItemKind.Spot:         return Kind == PinKind.Spot;
            // The list calls these fill stations, but the pins use the kind Shop.
            case NearbyListItemKind.FillStation:  return Kind == PinKind.Shop;
            case NearbyListItemKind.DiveDoctor:   return Kind == PinKind.DiveDoctor;
            case NearbyListItemKind.DiveCenter:   return Kind == PinKind.DiveCenter;
            // A list kind not named above matches no pin.
            default:                               return false;
        }
    }
}
