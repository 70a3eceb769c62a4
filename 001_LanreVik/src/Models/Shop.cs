/*
 * A dive shop's contact details, coordinates, kinds and images, with its displayed image URLs
 * derived from the image list.
 */
using System.Collections.Generic;
using System.Linq;

namespace LanreVik.Models
{

	public class Shop
	{
		public string Reference { get; set; }
		public string Name { get; set; }
		public string Location { get; set; }
		public string Distance { get; set; }
		public string Address { get; set; }
		public string PhoneNumber { get; set; }
		public string Email { get; set; }
		public string WebsiteUrl { get; set; }
		public string City { get; set; }
		public string Zipcode { get; set; }
		public double Lat { get; set; }
		public double Lng { get; set; }
		public string CountryCode { get; set; }
		public List<string> Kinds { get; set; }
		public List<ShopImage> Images { get; set; }
		public bool HasMainImage => MainImageUrl != null;
		/// <summary>
		/// Takes the lowest-SequenceNumber image with IdImageType 2 and uses its Medium URL,
		/// falling back to the logo when there is none or that URL is null; for example, images
		/// typed 2/seq 3, 2/seq 1 and 1/seq 0 yield the seq 1 Medium URL, so HasMainImage is also
		/// true when only a logo exists.
		/// </summary>
		public string MainImageUrl => Images?.OrderBy(x => x.SequenceNumber).FirstOrDefault(x => x.IdImageType == 2)?.Urls.Medium ?? LogoImageUrl;
		public bool HasLogoImage => LogoImageUrl != null;
		public string LogoImageUrl => Images?.FirstOrDefault(x => x.IdImageType == 1)?.Urls.ThumbnailLarge;
    }
}
