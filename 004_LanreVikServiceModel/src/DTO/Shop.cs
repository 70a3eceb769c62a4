/*
 * Shop record with location, contact data, territory ids, kinds and images. It derives a list of
 * kind ids and computes distances from its own Lat/Lng.
 */
using ServiceStack;
using ServiceStack.Model;
using System.Collections.Generic;

namespace LanreVik.ServiceModel.DTO
{
    public class Shop : IHasId<int>
    {
        public int Id { get; set; }

        public string Reference { get; set; }

        public string Name { get; set; }

        public double Lat { get; set; }

        public double Lng { get; set; }

        public string Address { get; set; }

        public string Zipcode { get; set; }

        public string City { get; set; }

        public string Language { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string Websiteurl { get; set; }

        public bool Selectable { get; set; }

        public bool Active { get; set; }

        public string CountryCode { get; set; }

        public int? TerritoryId { get; set; }

        public int ShopRelationTypeId { get; set; }

        public List<int> TerritoryIds { get; set; }

        public List<ShopKind> Kinds { get; set; }


        /// <summary>
        /// Never returns null: a null or empty Kinds list gives an empty list. Each call builds a
        /// new list, so changes to the result do not touch Kinds.
        /// </summary>
        public List<int> KindIds
        {
            get
            {
                if (Kinds.IsNullOrEmpty()) return new List<int>();
                return Kinds.ConvertAll(a => a.Id);
            }
        }

        public List<ShopImage> Images { get; set; }

        /// <summary>
        /// Passes the shop's coordinates first and the spot's second to Gps.CalculateDistance.
        /// other must not be null, because its Lat and Lng are read directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public double DistanceFrom(Spot other)
        {
            return Gps.CalculateDistance(Lat, Lng, other.Lat, other.Lng);
        }

        /// <summary>
        /// Same calculation for a raw coordinate pair. The parameter names are capitalised, but Lat
        /// and Lng still refer to the shop's own properties.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public double DistanceFrom(double Latitude, double Longitude)
        {
            return Gps.CalculateDistance(Lat, Lng, Latitude, Longitude);
        }
    }
}
