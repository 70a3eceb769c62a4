/*
 * Latitude and longitude as a pair of doubles, used by GeoBounds, the geo info types and
 * SearchResult.
 */
namespace LanreVik.ServiceModel.DTO
{
public class GeoLocation
{
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
