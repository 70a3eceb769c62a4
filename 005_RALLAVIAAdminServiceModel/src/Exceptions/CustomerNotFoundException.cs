/*
 * Exception with a message supplied entirely by the caller.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class CustomerNotFoundException : Exception
    {
        public CustomerNotFoundException(string message) : base(message)
        {
        }
    }
}
