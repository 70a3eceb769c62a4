// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's map data.
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    public partial class LanreVikStore
    {
        /// <summary>
        /// The active spots and shops (as asked) inside the box of the two corners, leaving out
        /// those inside the known box when all its corners are given.
        /// </summary>
        public List<GeoItem> GeoItemsInBox(double latitude1, double longitude1, double latitude2, double longitude2, bool spots, bool shops,
            double? knownLatitude1, double? knownLongitude1, double? knownLatitude2, double? knownLongitude2)
        {
            bool Inside(double lat, double lng, double lat1, double lng1, double lat2, double lng2) =>
                lat >= Math.Min(lat1, lat2) && lat <= Math.Max(lat1, lat2) && lng >= Math.Min(lng1, lng2) && lng <= Math.Max(lng1, lng2);
            bool Wanted(double lat, double lng) => Inside(lat, lng, latitude1, longitude1, latitude2, longitude2)
                && !(knownLatitude1.HasValue && knownLongitude1.HasValue && knownLatitude2.HasValue && knownLongitude2.HasValue
                    && Inside(lat, lng, knownLatitude1.Value, knownLongitude1.Value, knownLatitude2.Value, knownLongitude2.Value));

            return Spots.Where(s => spots && s.Active && Wanted(s.Lat, s.Lng))
                .Select(s => new GeoItem { Kind = GeoItemKind.Spot, Reference = s.Reference, Name = s.Name, Latitude = s.Lat, Longitude = s.Lng, IsPremium = s.Premium })
                .Concat(Shops.Where(s => shops && s.Active && Wanted(s.Lat, s.Lng))
                    .Select(s => new GeoItem { Kind = GeoItemKind.Shop, Reference = s.Reference, Name = s.Name, Latitude = s.Lat, Longitude = s.Lng }))
                .ToList();
        }
    }
}
