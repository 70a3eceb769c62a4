// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik server's spot, search and weather services.
using LanreVik.Backend.Data;
using LanreVik.ServiceModel;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace LanreVik.Backend.Services
{
    /// <summary>
    /// The routes of the spot pages: a spot by reference (with its media) and its composite info,
    /// spots by references, near a position and of a discovery item, a discovery item's title, a
    /// spot's images, the tag periods, the search and the weather at a position. Each answer is
    /// made from the request and the store; none needs a signed-in user.
    /// </summary>
    public class SpotService : Service
    {
        public LanreVikStore Store { get; set; }

        public Spot Get(SpotByReferenceRequest request)
        {
            return Store.SpotDetails(Find(request.Reference));
        }

        public CompositeSpotInfo Get(CompositeSpotByReferenceRequest request)
        {
            return Store.CompositeInfo(Find(request.Reference), request.Culture);
        }

        public ResponseList<SpotLookup> Get(SpotLookupByReferencesRequest request)
        {
            return Store.SpotsByReferences(request.References ?? new List<string>(), request.Skip ?? 0);
        }

        public ResponseList<SpotLookupWithDistance> Get(SpotNearRequest request)
        {
            return Store.SpotsNear(request.Lat, request.Lng, request.MaxDistance, request.Skip ?? 0, request.Take ?? int.MaxValue, request.Exclude);
        }

        public ResponseList<SpotLookupWithDistance> Get(DiscoveryItemSpotsRequest request)
        {
            return Store.DiscoverySpots(request.Reference, request.Lat, request.Lng, request.Skip ?? 0, request.Take ?? int.MaxValue)
                ?? throw HttpError.NotFound("No discovery item " + request.Reference + ".");
        }

        public DiscoveryDetails Get(DiscoveryItemDetailsRequest request)
        {
            return Store.DiscoveryItemDetails(request.Reference)
                ?? throw HttpError.NotFound("No discovery item " + request.Reference + ".");
        }

        public List<SpotImage> Get(SpotImagesRequest request)
        {
            return Store.SpotImages(Find(request.Reference));
        }

        public List<SpotTagPeriod> Get(SpotTagsRequest request)
        {
            return Store.SpotTagPeriods();
        }

        public List<SearchResult> Get(SearchRequest request)
        {
            return Store.Search(request);
        }

        /// <summary>
        /// The weather at the position now.
        /// </summary>
        public WeatherInfo Get(WeatherRequest request)
        {
            return Store.Weather(request.Latitude, request.Longitude, DateTime.UtcNow);
        }

        private Spot Find(string reference)
        {
            return Store.FindSpot(reference) ?? throw HttpError.NotFound("No spot " + reference + ".");
        }
    }
}
