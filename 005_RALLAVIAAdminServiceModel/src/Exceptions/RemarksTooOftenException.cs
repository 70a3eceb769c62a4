/*
 * Exception whose message names the advertisement and the customer who wrote its last two remarks.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class RemarksTooOftenException : Exception
    {
        public RemarksTooOftenException(int idAdvertisement, int idCustomer)
            : base($"Spammy remark prevented for advertisement {idAdvertisement} since last two remarks are from customer {idCustomer}") { }
    }
}
