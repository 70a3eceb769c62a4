/*
 * POST request that is itself a Search, so the search's fields arrive flat in the body. The
 * response returns one Search and a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel 
{
    [Route("/search/save", Verbs = "POST", Summary = "Zoekopdracht opslaan")]
    public class SaveSearch : Search, IReturn<SaveSearchResponse>
    {
    }

    public class SaveSearchResponse : IHasResponseStatus
    {
        public Search Search { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
