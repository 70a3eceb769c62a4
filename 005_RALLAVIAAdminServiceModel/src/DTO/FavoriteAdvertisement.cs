/*
 * Records a customer marking an advertisement as a favorite, keyed by an integer Id through
 * IHasId, with its creation time.
 */
using System;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;
using ServiceStack.Text;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class FavoriteAdvertisement : IHasId<int>
    {
        public int Id { get; set; }
        public int IdAdvertisement { get; set; }
        public int IdCustomer { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Both bid fields are nullable, so a favorite can exist with no bid amount or bid time.
        /// </summary>
        public decimal? BidAmount { get; set; }
        public DateTime? BidMadeAt { get; set; }
    }
}
