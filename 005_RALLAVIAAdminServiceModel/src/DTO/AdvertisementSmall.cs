/*
 * Compact advertisement summary for lists, holding the id and code, the owning customer's name and
 * city, a state id, the title, the highest bid and one image.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class AdvertisementSmall
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int IdCustomer { get; set; }

        public string CustomerDisplayName { get; set; }
        public string CustomerCity { get; set; }
        public DateTime Created { get; set; }

        public int IdAdvertisementState { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Nullable, unlike the non-nullable Amount on bids.
        /// </summary>
        public decimal? HighestBid { get; set; }

        public AdvertisementImage Image { get; set; }
    }
}
