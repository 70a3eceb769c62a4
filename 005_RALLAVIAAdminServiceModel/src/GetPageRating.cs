/*
 * GET request for a page rating, keyed by an IP address and a location string. It shares
 * PageRatingResponse with PostPageRating.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/rate/page", Summary = "Waardering voor een pagina", Verbs = "GET")]
    public class GetPageRating : IReturn<PageRatingResponse>
    {
        public String IPAddress { get; set; }
        public String Location { get; set; }
    }
}
