/*
 * Exception whose message names the advertisement and the customer whose remark was marked as
 * spam.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class RemarksSpamException : Exception
    {
        public RemarksSpamException(int idAdvertisement, int idCustomer)
            : base($"Remark for advertisement {idAdvertisement} from customer {idCustomer} marked as spam") { }
    }
}
