/*
 * Push message types: PushNotification sends one payload to a list of endpoints, while
 * FCMNotification addresses a single recipient in To. Both carry a PushPayload with title, message
 * and URL.
 */
using System.Collections.Generic;
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class PushNotification
    {
        public PushPayload Payload { get; set; }
        public List<string> EndPoints { get; set; }
    }

    public class FCMNotification
    {
        public string To { get; set; }
        public PushPayload Data { get; set; }
    }

    public class PushPayload
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Url { get; set; }
    }
}
