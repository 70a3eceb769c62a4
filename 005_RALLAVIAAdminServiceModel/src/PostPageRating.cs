/*
 * POST request that stores a rating for a page, keyed by an IP address and a location string, with
 * Rating as a plain int. PageRatingResponse, declared here and shared with GetPageRating, returns
 * one PageRating plus a ResponseStatus for errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;
using System;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/rate/page", Summary = "Waardering voor een pagina", Verbs = "POST")]
    public class PostPageRating : IReturn<PageRatingResponse>
    {
        public String IPAddress { get; set; }
        public String Location { get; set; }
        public int Rating { get; set; }
    }

    public class PageRatingResponse : IHasResponseStatus
    {
        public PageRating Rating { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
