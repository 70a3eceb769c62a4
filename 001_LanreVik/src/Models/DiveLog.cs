/*
 * A logged dive as displayed, with spot, creator, rating, remarks, date, temperature and
 * visibility as strings, photos and map details.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Devices.Sensors;

namespace LanreVik.Models
{
	public class DiveLog
	{
		public string SpotName { get; set; }
		public string SpotReference { get; set; }
		public Location Location { get; set; }
		public string CreatorName { get; set; }
		public string CreatorReference { get; set; }
		public string AvatarUrl { get; set; }
		public int Stars { get; set; }
		public string Remarks { get; set; }
		public DateTime Date { get; set; }
		public string Temperature { get; set; }
		public string MetersVisible { get; set; }
		public bool ShowName { get; set; }
		public List<Image> Photos { get; set; }
		/// <summary>
		/// A null Photos list counts as zero, so HasPhotos is false and PhotoIcon is empty; with
		/// one or more photos PhotoIcon returns a fixed glyph string.
		/// </summary>
		public int PhotosCount => Photos?.Count ?? 0;
		public bool HasPhotos => PhotosCount > 0;
		public string PhotoIcon => PhotosCount > 0 ? "\uE3B0" : "";
		public string LocationText { get; set; }
		public string Reference { get; set; }
		public string MapUrl { get; set; }
		public int Id { get; set; }
	}
}
