/*
 * Plain exception; the caller supplies the whole message text.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class AddressNotFoundException : Exception
    {
        public AddressNotFoundException(string message) : base(message)
        {
        }
    }
}
