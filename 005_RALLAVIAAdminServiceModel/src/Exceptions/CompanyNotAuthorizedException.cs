/*
 * Exception that forwards a caller-built message to the base Exception unchanged.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class CompanyNotAuthorizedException : Exception
    {
        public CompanyNotAuthorizedException(string message) : base(message)
        {
        }
    }
}
