/*
 * GET request that takes a list of advertisement ids. The reply is a Dictionary with int keys and
 * int values.
 */
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/advertisement/impressions", "GET")]
    public class GetAdvertisementListImpression : IReturn<Dictionary<int, int>>
    {
        public List<int> AdvertisementIds { get; set; }
    }
}
