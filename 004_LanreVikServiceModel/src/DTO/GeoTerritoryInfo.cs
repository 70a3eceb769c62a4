/*
 * Territory record tied to a country through IdCountry. IdParentTerritory is nullable and links
 * one territory under another. It also holds Nl, En, Fr and De names, a center point, bounds and
 * CDN image URLs.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class GeoTerritoryInfo
    {
        public int Id { get; set; }

        public int IdCountry { get; set; }

        public int? IdParentTerritory { get; set; }

        public string Name { get; set; }

        public string Nl { get; set; }
        public string En { get; set; }
        public string Fr { get; set; }
        public string De { get; set; }

        public GeoLocation Center { get; set; }

        public GeoBounds Bounds { get; set; }

        public CdnImageUrls Urls { get; set; }
    }
}
