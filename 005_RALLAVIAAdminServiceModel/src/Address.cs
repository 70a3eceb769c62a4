/*
 * Declares the ServiceStack request and response DTOs for address lookups. GetAddress is bound to
 * GET /address/ and answers with an Address plus a ResponseStatus. GetPostalCode takes only a
 * Location string and returns PostalCode information.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel {
    [Route("/address/", Summary = "Ophalen adres op basis van postcode en huisnummer", Verbs = "GET")]
    public class GetAddress : IReturn<GetAddressResponse> {
        public string PostalCode { get; set; }

        public string Street { get; set; }

        /// <summary>
        /// Nullable, so an omitted house number stays null rather than becoming 0.
        /// </summary>
        public int? HouseNumber { get; set; }

        public string CountryCode { get; set; }

        public int? IdCountry { get; set; }
    }

    public class GetAddressResponse : IHasResponseStatus {
        public Address Address { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/address/postcalcode", Summary = "Ophalen postcode informatie", Verbs = "GET")]
    public class GetPostalCode : IReturn<GetPostalCodeResponse> {
        public string Location { get; set; }
    }

    public class GetPostalCodeResponse {
        public PostalCode PostalCode { get; set; }
    }
}
