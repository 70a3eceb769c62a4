/*
 * GET request whose reply is a single int for the advertisement named in the path.
 */
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/advertisement/impressions/{IdAdvertisement}", "GET")]
    public class GetAdvertisementImpression : IReturn<int>
    {
        public int IdAdvertisement { get; set; }
    }
}
