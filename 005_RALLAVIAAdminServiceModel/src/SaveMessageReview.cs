/*
 * POST request that is itself a MessageReview, so the review's fields arrive flat in the body.
 * MessageReviewValidator targets this type. The response returns one MessageReview and a
 * ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/messagereview/save", Verbs = "POST", Summary = "MessageReview opslaan")]
    public class SaveMessageReview : MessageReview, IReturn<SaveMessageReviewResponse>
    {
    }

    public class SaveMessageReviewResponse : IHasResponseStatus
    {
        public MessageReview MessageReview { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
