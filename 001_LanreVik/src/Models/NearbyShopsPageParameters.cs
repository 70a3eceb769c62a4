/*
 * Navigation parameters for nearby shops: a location and shop reference.
 */
using Microsoft.Maui.Devices.Sensors;

namespace LanreVik.Models
{
	public class NearbyShopsPageParameters
    {
		public Location Location { get; set; }
		public string ShopReference { get; set; }
	}
}
