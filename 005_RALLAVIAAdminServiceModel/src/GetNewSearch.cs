/*
 * GET request with no parameters for the data of a new search. Its route carries Priority = 1. The
 * response holds one Search and a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/search/new", Verbs = "GET", Summary = "Opvragen gegevens nieuwe zoekopdracht", Priority = 1)]
    public class GetNewSearch : IReturn<GetNewSearchResponse>
    {
    }

    public class GetNewSearchResponse : IHasResponseStatus
    {
        public Search Search { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
