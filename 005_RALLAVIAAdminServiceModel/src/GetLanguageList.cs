/*
 * GET request with no parameters that returns a list of Language items. ServiceStack fills
 * ResponseStatus with error details when the call fails.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using System.Collections.Generic;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/language/list", Summary = "Lijst met landen", Verbs = "GET")]
    public class GetLanguageList : IReturn<GetLanguageListResponse>
    {
    }
    
    public class GetLanguageListResponse : IHasResponseStatus
    {
        public List<Language> Items { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

}
