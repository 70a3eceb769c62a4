/*
 * Exception whose message is passed in unchanged by the caller.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class AddToMailingListException : Exception
    {
        public AddToMailingListException(string message) : base(message)
        {
        }
    }
}
