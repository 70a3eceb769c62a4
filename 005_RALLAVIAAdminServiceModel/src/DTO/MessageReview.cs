/*
 * A customer log message kept for review, linking company, customer, optional advertisement and
 * user with an event code, log date, details and untyped extra data.
 */
using System;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class MessageReview : IHasId<int>
    {
        /// <summary>
        /// The Alias attribute maps Id to a stored column named IdMessageReview, so the property
        /// name and the column name can differ.
        /// </summary>
        [Alias("IdMessageReview")]
        public int Id { get; set; }

        /// <summary>
        /// 1=Wachtend op review/correctie, 2=Wachtend op acceptatie, 3=Afgekeurd, 9=Geaccepteerd.
        /// </summary>
        public int IdMessageReviewState { get; set; }

        public int IdCompany { get; set; }
        public int IdCustomer { get; set; }
        public string EventCode { get; set; }
        public int? IdAdvertisement { get; set; }
        public int? IdUser { get; set; }
        public DateTime LogDate { get; set; }
        public string Details { get; set; }
        /// <summary>
        /// AdditionalData is dynamic, so its members are resolved only at run time.
        /// </summary>
        public dynamic AdditionalData { get; set; }
        public int? IdCompanyOrigin { get; set; }
        public int? IdCustomerLogDataType { get; set; }
        public int? IdCustomerLog { get; set; }

        //-- Sub objects
        public Customer Customer { get; set; }
        public Advertisement Advertisement { get; set; }
    }
}
