using ServiceStack;
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.ServiceModel;

/// <summary>
/// Every country with its ISO codes, names per language and bounds, as
/// IGeoCountryRepository.GetAllCountryInfos gives them.
/// </summary>
[Route("/geo/countries", Verbs = "GET", Summary = "All countries")]
public class GeoCountryInfosRequest : IReturn<List<GeoCountryInfo>>
{
}

/// <summary>
/// Every territory (region inside a country) with its names per language and bounds, as
/// IGeoTerritoryRepository.GetAllTerritoryInfos gives them.
/// </summary>
[Route("/geo/territories", Verbs = "GET", Summary = "All territories")]
public class GeoTerritoryInfosRequest : IReturn<List<GeoTerritoryInfo>>
{
}
