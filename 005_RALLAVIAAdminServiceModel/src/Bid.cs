/*
 * Service contracts for bids: listing the bids of one advertisement, placing a bid for a customer
 * with an amount, and changing a bid's state. Each response extends ResponseBase and carries
 * either the bid list or the single bid affected.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.DataAnnotations;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// Listing is bound to POST even though it only reads, so the advertisement id travels in the
    /// body.
    /// </summary>
    [Route("/bid/list", Verbs = "POST", Summary = @"Get a list of bids per advertisement")]
    public class BidListRequest : IReturn<BidListResponse>
    {
        public int IdAdvertisement { get; set; }
    }

    public class BidListResponse : ResponseBase
    {
        public List<Bid> Items { get; set; }
    }

    [Route("/bid/make", Verbs = "POST", Summary = @"Make a bid on an advertisement")]
    public class MakeBidRequest : IReturn<MakeBidResponse>
    {
        [Required]
        public int IdAdvertisement { get; set; }

        [Required]
        public int IdCustomer { get; set; }

        [Required]
        public decimal Amount { get; set; }
    }

    public class MakeBidResponse : ResponseBase
    {
        public Bid Bid { get; set; }
    }

    [Route("/bid/changestate", Verbs = "POST", Summary = "Status van een bid wijzigen")]
    public class ChangeBidStateRequest : IReturn<ChangeBidStateResponse>
    {
        [Required]
        public int Id { get; set; }

        /// <summary>
        /// Publishes the BidState enum members as the permitted values in the API metadata.
        /// </summary>
        [ApiAllowableValues("State", typeof(BidState))]
        public BidState State { get; set; }
    }

    public class ChangeBidStateResponse : ResponseBase
    {
        public Bid Bid { get; set; }
    }
}
