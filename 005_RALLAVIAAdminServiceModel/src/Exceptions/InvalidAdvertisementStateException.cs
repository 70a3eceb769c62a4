/*
 * Exception that carries a caller-written message about an advertisement state.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class InvalidAdvertisementStateException : Exception
    {
        public InvalidAdvertisementStateException(string message) : base(message)
        {
        }
    }
}
