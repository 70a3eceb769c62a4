/*
 * GET /title/list takes no parameters and answers with a list of Title items plus the ServiceStack
 * status field.
 */
using ServiceStack;
using System.Collections.Generic;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/title/list", Summary = "Lijst met titels", Verbs = "GET")]
    public class GetTitleList : IReturn<GetTitleListResponse>
    {
    }

    public class GetTitleListResponse : IHasResponseStatus
    {
        public List<Title> Items { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
