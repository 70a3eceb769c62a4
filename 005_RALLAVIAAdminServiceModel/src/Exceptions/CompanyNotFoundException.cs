/*
 * Exception that carries only the message text given by the caller.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class CompanyNotFoundException : Exception
    {
        public CompanyNotFoundException(string message) : base(message)
        {
        }
    }
}
