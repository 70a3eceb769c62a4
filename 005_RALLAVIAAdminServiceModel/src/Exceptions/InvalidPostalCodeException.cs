/*
 * The message names the country, postal code and house number; a null house number prints as an
 * empty gap in the text.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.Exceptions
{
    public class InvalidPostalCodeException : Exception
    {
        public InvalidPostalCodeException(string countryCode, string postalCode, int? houseNumber)
            : base($"Postalcode {postalCode} and houseNumber {houseNumber} is not valid for country {countryCode}")
        {
        }
    }
}
