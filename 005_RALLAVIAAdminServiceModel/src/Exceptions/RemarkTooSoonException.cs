/*
 * Exception whose message names the advertisement and the customer whose remark followed the
 * previous one too soon.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class RemarkTooSoonException : Exception
    {
        public RemarkTooSoonException(int idAdvertisement, int idCustomer)
            : base($"Remark for advertisement {idAdvertisement} from customer {idCustomer} too soon after last remark") { }
    }
}
