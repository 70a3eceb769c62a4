using ServiceStack;
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.ServiceModel;

/// <summary>
/// The spots and shops inside the box given by two corner points. When the four Known values are
/// given, what lies inside that box (which the caller already has) is left out.
/// </summary>
[Route("/geoitems/{Latitude1}/{Longitude1}/{Latitude2}/{Longitude2}", Verbs = "GET", Summary = "Spots and shops inside a box, without those of the known box")]
public class GeoItemsInBoxRequest : IReturn<List<GeoItem>>
{
    public double Latitude1 { get; set; }
    public double Longitude1 { get; set; }
    public double Latitude2 { get; set; }
    public double Longitude2 { get; set; }
    public bool IncludeSpots { get; set; }
    public bool IncludeShops { get; set; }
    public double? KnownLatitude1 { get; set; }
    public double? KnownLongitude1 { get; set; }
    public double? KnownLatitude2 { get; set; }
    public double? KnownLongitude2 { get; set; }
}

/// <summary>
/// The CDN's static map: a PNG of Width x Height pixels around the position at the zoom level,
/// with a pin on the position when DrawPin is set.
/// </summary>
[Route("/images/map/{Latitude}/{Longitude}/{Width}x{Height}/{Zoom}", Verbs = "GET", Summary = "Static map image around a position")]
public class CdnStaticMap : IReturn<byte[]>
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public int Zoom { get; set; }
    public bool DrawPin { get; set; }
}
