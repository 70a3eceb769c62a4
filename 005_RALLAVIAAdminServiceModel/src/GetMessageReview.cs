/*
 * GET request that fetches one message review by Id. Because the route has no placeholder, Id
 * comes from the query string. The response carries the review and a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/messagereview", Verbs = "GET")]
    public class GetMessageReview : IReturn<GetMessageReviewResponse>
    {
        public int Id { get; set; }
    }

    public class GetMessageReviewResponse : IHasResponseStatus
    {
        public MessageReview MessageReview { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
