/*
 * Exception whose message names the advertisement and the customer of a remark that was rejected
 * because that customer remarked on too many advertisements.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class RemarksTooManyAdvertisementsException : Exception
    {
        public RemarksTooManyAdvertisementsException(int idAdvertisement, int idCustomer)
            : base($"Remark for advertisement {idAdvertisement} from customer {idCustomer} rejected because the customer remarked on too many advertisements.") { }
    }
}
