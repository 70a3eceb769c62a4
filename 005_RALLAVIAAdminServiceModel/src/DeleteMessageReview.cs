/*
 * POST request that deletes the message review with the given Id. The outcome comes back as a
 * ResponseBase.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/messagereview/delete", Verbs = "POST", Summary = "MessageReview verwijderen")]
    public class DeleteMessageReview : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
}
