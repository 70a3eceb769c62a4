/*
 * GET or POST request for a list of message reviews, taking its list parameters from RequestList.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/messagereview/list", Verbs = "GET, POST")]
    public class GetMessageReviews : RequestList, IReturn<ResponseList<MessageReview>>
    {
    }
}
