/*
 * GET request that looks up location details from strings for country code, postal code, state and
 * city, any of which may stay null. The response wraps one LocationInfo together with a
 * ResponseStatus that ServiceStack fills on errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using System;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/location", Summary = "Ophalen lokatie op basis plaatsnaam of provincie", Verbs = "GET")]
    public class GetLocation : IReturn<GetLocationResponse>
    {
        public String CountryCode { get; set; }

        public String PostalCode { get; set; }
        public String State { get; set; }
        public String City { get; set; }
    }

    public class GetLocationResponse : IHasResponseStatus
    {
        public LocationInfo Location { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

}
