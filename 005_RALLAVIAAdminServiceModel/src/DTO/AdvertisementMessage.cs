/*
 * Message record tied to an advertisement event. Its two flags control whether the advertiser and
 * the customer can each see it.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class AdvertisementMessage
    {
        public string EventCode { get; set; }
        public string Message { get; set; }
        public object AdditionalData { get; set; }
        public string Kind { get; set; }
        public DateTime Sent { get; set; }

        public bool VisibleForAdvertiser { get; set; }
        public bool VisibleForCustomer { get; set; }
    }
}
