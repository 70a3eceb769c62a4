/*
 * Exception whose message names the advertisement, the customer and the direction string of a
 * message marked as spam.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class MessageSpamException : Exception
    {
        public MessageSpamException(int idAdvertisement, int idCustomer, string direction)
            : base($"Message for advertisement {idAdvertisement} and customer {idCustomer} marked as spam ({direction}")
        {
        }
    }
}
