/*
 * Exception whose message appends the given country code to a fixed not-supported text.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class GetAddressNotSupportedException : Exception
    {
        public GetAddressNotSupportedException(string countryCode) : base("GetAddress not supported for countyCode " + countryCode)
        {
        }
    }
}
