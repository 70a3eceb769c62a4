/*
 * A subscriber code with its validity text and color, an add-device flag and its registered
 * devices, each marked when it is the current device; IsLastItem fulfils IHasLastItem.
 */
using System.Collections.Generic;

namespace LanreVik.Models
{
	using Microsoft.Maui.Graphics;

    public class SubscriberCode : IHasLastItem
	{
		public class Registration
		{
			public int Id { get; set; }
			public string DeviceType { get; set; }
			public string DeviceTag { get; set; }
			public bool IsCurrentDevice { get; set; }
		}

		public string Code { get; set; }
		public string ValidThrough { get; set; }
		public Color ValidTextColor { get; set; }
		public bool ShowAddDeviceButton { get; set; }
		public List<Registration> Registrations { get; set; }
		public bool IsLastItem { get; set; }
	}
}
