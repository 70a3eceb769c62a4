// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's map routes and the CDN's static maps.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// What the map page reads: the spots and shops inside a box, and the CDN's static map picture
    /// of a position.
    /// </summary>
    public class MapService : Service
    {
        public LanreVikStore Store { get; set; }

        public List<GeoItem> Get(GeoItemsInBoxRequest request)
        {
            return Store.GeoItemsInBox(request.Latitude1, request.Longitude1, request.Latitude2, request.Longitude2, request.IncludeSpots, request.IncludeShops,
                request.KnownLatitude1, request.KnownLongitude1, request.KnownLatitude2, request.KnownLongitude2);
        }

        public byte[] Get(CdnStaticMap request)
        {
            return StaticMap.Png(request.Latitude, request.Longitude, request.Width, request.Height, request.Zoom, request.DrawPin);
        }
    }
}
