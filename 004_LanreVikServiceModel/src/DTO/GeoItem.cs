namespace LanreVik.ServiceModel.DTO;

/// <summary>
/// A spot or shop on the map, as found in an area.
/// </summary>
public class GeoItem
{
    public GeoItemKind Kind { get; set; }
    public string Reference { get; set; }
    public string Name { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public bool IsPremium { get; set; }
}
