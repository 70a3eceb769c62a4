/*
 * GET request for a newsletter's HTML. Id comes either from the query string on /newsletter/html
 * or from the /newsletter/html/{Id} path, with priorities 1 and 2. The response returns the markup
 * as a string plus a ResponseStatus.
 */
using ServiceStack;
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletter/html", "GET", Summary = "Opvragen html van een nieuwsbrief", Priority = 1)]
    [Route("/newsletter/html/{Id}", "GET", Summary = "Opvragen details van een nieuwsbrief", Priority = 2)]
    public class GetNewsLetterHtml : IReturn<GetNewsLetterHtmlResponse>
    {
        public int Id { get; set; }
    }

    public class GetNewsLetterHtmlResponse : IHasResponseStatus
    {
        public string Html { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
