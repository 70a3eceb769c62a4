/*
 * Log entry of a customer event within a company. It has optional links to an advertisement and a
 * user, free-form details and extra data, stored customer and advertisement names, and visibility
 * flags per party.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using System;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerLog : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public int IdCustomer { get; set; }

        public string EventCode { get; set; }

        public int? IdAdvertisement { get; set; }

        public int? IdUser { get; set; }

        public DateTime LogDate { get; set; }

        public string Details { get; set; }

        /// <summary>
        /// Typed as object here, unlike the string AdditionalData of CustomerLogForSelect.
        /// </summary>
        public object AdditionalData { get; set; }

        public string AdvertisementTitle { get; set; }

        public int? IdCompanyOrigin { get; set; }

        public int? IdCustomerLogDataType { get; set; }

        public string CustomerLogDataTypeCode { get; set; }

        public string CustomerDisplayName { get; set; }

        public string CustomerEmail { get; set; }

        /// <summary>
        /// A stored value here, whereas CustomerLogForSelect and CustomerLogSmall compute
        /// CustomerName from display name and email.
        /// </summary>
        public string CustomerName { get; set; }

        public bool VisibleForCustomer { get; set; }
        public bool VisibleForAdvertiser { get; set; }
    }
}
