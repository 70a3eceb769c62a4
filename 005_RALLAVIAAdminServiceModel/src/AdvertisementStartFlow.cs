/*
 * Void POST request that starts an advertisement's workflow, reachable under both the
 * advertisement and items routes, carrying the advertisement id and an optional creation date.
 */
using ServiceStack;
using System;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/advertisement/startflow", Verbs = "POST", Summary = "Start de workflow voor en advertentie")]
    [Route("/items/startflow", Verbs = "POST", Summary = "Start de workflow voor en advertentie")]
    public class AdvertisementStartFlow : IReturnVoid
    {
        [ApiMember(Name = "Id", Description = "Id van de advertentie", DataType = "string", IsRequired = true)]
        public int Id { get; set; }

        [ApiMember(Name = "Created", Description = "Aanmaakdatum van de advertentie", DataType = "date", IsRequired = false)]
        public DateTime? Created { get; set; }
    }
}
