/*
 * Request for checking a postal code, given by country, postal code, house number and addition.
 */
using ServiceStack;
using RALLAVIA.Common.DTO;


namespace RALLAVIA.Common.ServiceModel
{
    /// <summary>
    /// The route lists no HTTP verb, so any verb matches it.
    /// </summary>
    [Route("/validate/postalcode")]
    public class ValidatePostalcodeRequest : IReturn
    {
        public string CountryCode { get; set; }

        public string PostalCode { get; set; }

        public string HouseNumber { get; set; }

        public string HouseNumberAddition { get; set; }
    }
}
