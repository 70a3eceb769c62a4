/*
 * Remark left on an advertisement. It links advertiser and customer ids and carries the customer's
 * display name and a censorship flag.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class AdvertisementRemark
    {
        public int Id { get; set; }
        public int IdAdvertisement { get; set; }
        public DateTime Created { get; set; }
        public int IdAdvertiser { get; set; }
        public int IdCustomer { get; set; } // 0 is company remark
        public string CustomerDisplayName { get; set; }
        public string Remark { get; set; }
        public bool Censored { get; set; }
        /// <summary>
        /// Nullable, so null means no originating company is recorded.
        /// </summary>
        public int? IdCompanyOrigin { get; set; }
    }
}
