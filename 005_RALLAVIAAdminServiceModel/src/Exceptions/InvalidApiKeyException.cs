/*
 * Exception that passes its caller-supplied message straight to the base.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class InvalidApiKeyException : Exception
    {
        public InvalidApiKeyException(string message) : base(message)
        {
        }

    }
}
