/*
 * Partner contact record whose two image URL properties are derived from its Images list. Each
 * picks one image type, takes the image with the lowest SequenceNumber, and rewrites that image's
 * thumbnail URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanreVik.ServiceModel.DTO
{
    public class Partner
    {
        public string Reference { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string PhoneNumber { get; set; }

        public string Email { get; set; }

        public string WebsiteUrl { get; set; }

        public string City { get; set; }

        public string Zipcode { get; set; }

        /// <summary>
        /// Reads images whose IdImageType is 2. It returns null when Images is null or no image has
        /// that type. The string.Replace call changes every "50" in the thumbnail URL, so
        /// ".../50/a.jpg" becomes ".../400/a.jpg".
        /// </summary>
        public string ImageUrl
        {
            get
            {
                if (Images == null) return null;
                var image = Images.Where(a => a.IdImageType == 2).OrderBy(a => a.SequenceNumber).FirstOrDefault();
                return image?.Urls.Thumbnail.Replace("50", "400");
            }
        }

        /// <summary>
        /// Same selection as ImageUrl, but for IdImageType 1. When several images share the lowest
        /// SequenceNumber, the ordering is stable and the first in list order wins.
        /// </summary>
        public string LogoImageUrl
        {
            get
            {
                if (Images == null) return null;
                var image = Images.Where(a => a.IdImageType == 1).OrderBy(a => a.SequenceNumber).FirstOrDefault();
                return image?.Urls.Thumbnail.Replace("50", "400");
            }
        }

        public string Language { get; set; }

        public string Phone { get; set; }

        public bool Active { get; set; }

        public string CountryCode { get; set; }

        public List<ShopImage> Images { get; set; }
    }
}
