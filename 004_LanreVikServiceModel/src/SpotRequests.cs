using ServiceStack;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// One spot with its lookup ids and media, as ISpotRepository.GetByReference reads it.
    /// </summary>
    [Route("/spots/{Reference}", "GET", Summary = "Get a spot by reference")]
    public class SpotByReferenceRequest : IReturn<Spot>
    {
        public string Reference { get; set; }
    }

    /// <summary>
    /// The spots of one discovery item (its DiscoveryItemSpot rows); with Lat and Lng they come
    /// nearest first with their distance, without them by name.
    /// </summary>
    [Route("/discoveries/items/{Reference}/spots", "GET", Summary = "Get the spots of a discovery item")]
    public class DiscoveryItemSpotsRequest : IReturn<ResponseList<SpotLookupWithDistance>>
    {
        public string Reference { get; set; }

        public double? Lat { get; set; }

        public double? Lng { get; set; }

        public int? Skip { get; set; }

        public int? Take { get; set; }
    }
}
