/*
 * GET request that records one impression of an advertisement for a session and IP address; it
 * returns no body.
 */
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/advertisement/impressions/add", "GET")]
    public class AddAdvertisementImpression : IReturnVoid
    {
        public int IdAdvertisement { get; set; }
        public string SessionId { get; set; }
        public string IPAddress { get; set; }

    }
}
