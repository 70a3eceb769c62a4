// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's shop and geo services.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using RALLAVIA.Common.Services;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// Shops near a point, a shop by reference or name, the shop search, and the countries and
    /// territories the app names a place with.
    /// </summary>
    public class ShopService : BaseService
    {
        public LanreVikStore Store { get; set; }

        public ResponseList<ShopWithDistance> Get(ShopNearRequest request)
        {
            return Store.ShopsNear(request.Lat, request.Lng, request.MaxDistance, request.Skip, request.Take);
        }

        public Shop Get(ShopByReferenceRequest request)
        {
            return Store.FindShop(request.Reference) ?? throw HttpError.NotFound("No shop " + request.Reference + ".");
        }

        public List<SearchResult> Get(ShopSearchRequest request)
        {
            return Store.SearchShops(request.Term, request.Count, request.ActiveOnly, request.SelectableOnly);
        }

        public List<GeoCountryInfo> Get(GeoCountryInfosRequest request)
        {
            return Store.Countries;
        }

        public List<GeoTerritoryInfo> Get(GeoTerritoryInfosRequest request)
        {
            return Store.Territories;
        }
    }
}
