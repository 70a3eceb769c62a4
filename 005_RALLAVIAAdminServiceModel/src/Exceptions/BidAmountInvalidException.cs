/*
 * The message names the advertisement, the offered bid and the minimum, with both amounts in the
 * current culture's currency format.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class BidAmountInvalidException : Exception
    {
        public BidAmountInvalidException(int idAdvertisment, decimal amount, decimal minAmount)
            : base($"Cannot place of bid of {amount:c2} on advertisement {idAdvertisment}. The minimum amount is {minAmount:c2}")
        {
        }
    }
}
