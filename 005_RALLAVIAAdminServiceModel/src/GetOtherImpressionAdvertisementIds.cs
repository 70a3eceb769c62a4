/*
 * GET request that takes an advertisement id, a session id and an IP address. The reply is a plain
 * list of int ids.
 */
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{

    [Route("/advertisement/impressions/otheradvertisements", "GET")]
    public class GetOtherImpressionAdvertisementIds : IReturn<List<int>>
    {
        public int IdAdvertisement { get; set; }
        public string SessionId { get; set; }
        public string IPAddress { get; set; }

    }
}
