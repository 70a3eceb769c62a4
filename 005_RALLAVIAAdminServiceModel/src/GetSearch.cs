/*
 * GET request that fetches one search by Id, read from the query string. The response holds one
 * Search and a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/search", Verbs = "GET")]
    public class GetSearch : IReturn<GetSearchResponse>
    {
        public int Id { get; set; }
    }

    public class GetSearchResponse : IHasResponseStatus
    {
        public Search Search { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
