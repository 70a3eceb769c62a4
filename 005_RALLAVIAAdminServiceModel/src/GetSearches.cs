/*
 * List request for searches. IdCustomer is nullable, so leaving it out gives null rather than 0.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/search/list", Verbs = "GET, POST")]
    public class GetSearches : RequestList, IReturn<ResponseList<Search>>
    {
        public int? IdCustomer { get; set; }
    }
}
