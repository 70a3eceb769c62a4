/*
 * POST request that sets the state of the message review Id to IdMessageReviewState. Both are ints
 * that default to 0 when omitted.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/messagereview/updatestate", Verbs = "POST")]
    public class UpdateStateMessageReview : IReturn<ResponseBase>
    {
        public int Id { get; set; }
        public int IdMessageReviewState { get; set; }
    }
}
