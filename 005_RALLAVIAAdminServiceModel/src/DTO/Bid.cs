/*
 * Bid records. BidBase holds the bidder, amount, state and timestamps, and Bid adds the id of the
 * advertisement the bid belongs to.
 */
using System;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// IHasId&lt;int&gt; exposes Id to ServiceStack's generic id-based helpers.
    /// </summary>
    public class BidBase : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCustomer { get; set; }

        public decimal Amount { get; set; }

        public int IdBidState { get; set; }

        public DateTime Created { get; set; }
        public DateTime? Modified { get; set; }
        public string CustomerDisplayName { get; set; }
        public int IdCompany { get; set; }
    }

    public class Bid : BidBase
    {
        public int IdAdvertisement { get; set; }
    }
}
