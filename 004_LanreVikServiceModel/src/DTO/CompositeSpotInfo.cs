/*
 * Bundles everything shown about one dive spot into a single object. It holds the name, kind,
 * location and creator, the rating, and the lookup lists for current, dive kinds, parking,
 * suitability, facilities, life, bottom, access, water and other recreation. It also holds
 * descriptive text, status flags, meta info and four media collections. Apart from Region and
 * Country, every property starts out null or default, so a consumer must handle null lists.
 */
using System;
using System.Collections.Generic;

namespace LanreVik.ServiceModel.DTO
{
    public class CompositeSpotInfo
    {
        public string Name { get; set; }
        public SpotKind Kind { get; set; }
        public GeoLocation Location { get; set; }
        public ProfileSmall Creator { get; set; }
        /// <summary>
        /// Region and Country start as empty strings rather than null, so code that reads them on a
        /// new instance gets a non-null value.
        /// </summary>
        public string Region { get; set; } = String.Empty;
        public string Country { get; set; } = String.Empty;
        public string Tide { get; set; }
        public RatingSmall Rating { get; set; }
        public List<Current> Current { get; set; }

        public Visibility Visibility { get; set; }
        public string Description { get; set; }
        public string MapImageUrl { get; set; }

        public string Address { get; set; }
        public List<DiveKind> Kinds { get; set; }
        public List<Parking> Parking { get; set; }

        public List<Suitability> Suitabilities { get; set; }
        public List<Facility> Facilities { get; set; }
        public string Depth { get; set; }
        public List<Life> Life { get; set; }
        public string Accessdistance { get; set; }
        public string Alert { get; set; }
        public string Remarks { get; set; }
        public List<Bottom> Bottom { get; set; }

        public List<Recreation> OtherRecreation { get; set; }

        public List<WaterKind> Water { get; set; }
        public string EmergencyNumber { get; set; }
        public string ImageUrl { get; set; }

        /// <summary>
        /// ThumbnailImageUrl is a separate property from ImageUrl and is not computed from it.
        /// </summary>
        public string ThumbnailImageUrl { get; set; }

        public List<Access> Access { get; set; }
        public List<string> NickNames { get; set; }
        public List<SpotTag> Tags { get; set; }
        public string Permit { get; set; }
        /// <summary>
        /// Active, Premium and Prohibited are independent booleans, and none of them is derived
        /// from another.
        /// </summary>
        public bool Active { get; set; }
        public bool Premium { get; set; }
        public MetaInfo Meta { get; set; }

        public bool Prohibited { get; set; }
        public string CountryCode { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Images, Maps, Photos and DiveLogPhotos are four separate collections, each using its own
        /// small element type.
        /// </summary>
        public List<SpotImageSmall> Images { get; set; }
        public List<SpotMapSmall> Maps { get; set; }
        public List<SpotPhotoSmall> Photos { get; set; }
        public List<DiveLogPhotoSmall> DiveLogPhotos { get; set; }
    }
}
