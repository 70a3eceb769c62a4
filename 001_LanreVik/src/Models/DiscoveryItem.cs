/*
 * One discovery entry with its kind, reference, image URL and title, and its position as plain
 * latitude and longitude doubles rather than a Location.
 */
using Microsoft.Maui.Devices.Sensors;

namespace LanreVik.Models
{
    public sealed class DiscoveryItem
    {
        public DiscoveryItemKind Kind { get; set; }
        public string Reference { get; set; }
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
