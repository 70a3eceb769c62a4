// Part of the backend stand-in (stubs/Backend, see README): stands in for the server's countries and territories, read from seed.geo.json.
using LanreVik.ServiceModel.DTO;

namespace LanreVik.Backend.Data
{
    public partial class Seed
    {
        public List<GeoCountryInfo> Countries { get; set; } = new List<GeoCountryInfo>();

        public List<GeoTerritoryInfo> Territories { get; set; } = new List<GeoTerritoryInfo>();
    }
}
