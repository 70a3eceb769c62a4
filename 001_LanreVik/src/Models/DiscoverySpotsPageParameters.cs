/*
 * Navigation parameters for a discovery spots page: a location and reference.
 */
using Microsoft.Maui.Devices.Sensors;

namespace LanreVik.Models
{
    public sealed class DiscoverySpotsPageParameters
    {
        public Location Location { get; set; }
        public string Reference { get; set; }
    }
}
