using ServiceStack;
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;

namespace LanreVik.ServiceModel;

/// <summary>
/// Active shops within MaxDistance kilometers of Lat and Lng, nearest first, each with its
/// distance; Skip and Take page the result, as IShopRepository.GetShopsNear does.
/// </summary>
[Route("/shops/near/{Lat}/{Lng}/{MaxDistance}", Verbs = "GET", Summary = "Shops near Latitude and Longitude with max distance (kilometers), nearest first")]
public class ShopNearRequest : IReturn<ResponseList<ShopWithDistance>>
{
    public double Lat { get; set; }

    public double Lng { get; set; }

    public int MaxDistance { get; set; }

    public int Skip { get; set; }

    public int Take { get; set; }
}

/// <summary>
/// One shop with its kinds and images, found by its reference (IShopRepository.GetByReferenceAsync)
/// or, as the search page hands it, by its name.
/// </summary>
[Route("/shops/{Reference}", Verbs = "GET", Summary = "Shop by reference or name")]
public class ShopByReferenceRequest : IReturn<Shop>
{
    public string Reference { get; set; }
}

/// <summary>
/// Searches shops only, by name or city, for picking a shop; Count limits the number of hits.
/// </summary>
[Route("/shops/search", Verbs = "GET", Summary = "Search shops by name or city")]
public class ShopSearchRequest : IReturn<List<SearchResult>>
{
    public string Term { get; set; }

    public int Count { get; set; }

    public string Culture { get; set; }

    public bool ActiveOnly { get; set; }

    public bool SelectableOnly { get; set; }
}
