/*
 * Navigation parameters for nearby spots: a location and spot reference.
 */
using Microsoft.Maui.Devices.Sensors;

namespace LanreVik.Models
{
	public class NearbySpotsPageParameters
	{
		public Location Location { get; set; }
		public string SpotReference { get; set; }
	}
}
