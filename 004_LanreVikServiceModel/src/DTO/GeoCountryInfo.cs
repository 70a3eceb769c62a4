/*
 * Country record that holds its continent id, a center point and bounds, ISO2, ISO3 and ISO3Ex
 * codes, a Name plus Nl, En, Fr and De labels, and CDN image URLs. All members are plain
 * properties with no behaviour.
 */
namespace LanreVik.ServiceModel.DTO
  {
    public class GeoCountryInfo
    {
      public int Id { get; set; }

      public int IdContinent { get; set; }

      public string Name { get; set; }

      public GeoLocation Center { get; set; }

      public GeoBounds Bounds { get; set; }

      public string ISO2 { get; set; }

      public string ISO3 { get; set; }

      public string ISO3Ex { get; set; }
      
      public string Nl { get; set; }
      public string En { get; set; }
      public string Fr { get; set; }
      public string De { get; set; }

      public CdnImageUrls Urls { get; set; }
  }
}
