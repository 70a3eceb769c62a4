/*
 * GET or POST request for the next message review awaiting confirmation. SkippedIds lists reviews
 * the caller passed over and may be left out. The declared reply type is
 * ResponseList<MessageReview>, while GetMessageReviewToBeConfirmedResponse pairs a single review
 * with a count.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/messagereview/tobeconfirmed", Verbs = "GET, POST", Summary = "Opvragen eerstvolgend te keuren message review (plus totaal)")]
    public class GetMessageReviewToBeConfirmed : IReturn<ResponseList<MessageReview>>
    {
        [ApiMember(Name = "SkippedIds", Description = "Lijst met te keuren messageReviews die zijn overgeslagen", IsRequired = false)]
        public List<int> SkippedIds { get; set; }
    }

    public class GetMessageReviewToBeConfirmedResponse
    {
        public MessageReview MessageReview { get; set; }
        /// <summary>
        /// Held as a long, separately from the single MessageReview, so it can report a total
        /// larger than the one review returned.
        /// </summary>
        public long TotalCount { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
