/*
 * Request without a route attribute or response body that names a push notification code and a
 * customer. The advertisement id and the log data type id are nullable and optional.
 * AdditionalValues is a typed list, while AdditionalData accepts any object.
 */
namespace RALLAVIA.Admin.ServiceModel 
{
    using Obdalor.Common;
    using ServiceStack;
    using System;
    using System.Collections.Generic;

    public class SendPushNotificationToCustomer : IReturnVoid

    {
        public String PushNotificationCode { get; set; }
        public int IdCustomer { get; set; }
        public int? IdAdvertisement { get; set; }

        public List<RALLAVIA.Admin.ServiceModel.DTO.AdditionalValue> AdditionalValues { get; set; }
        public object AdditionalData { get; set; }
        public int? IdCustomerLogDataType { get; set; }


    }
}
