/*
 * Declares a GET at /country/list that takes no parameters and returns the countries in Items,
 * with a ServiceStack ResponseStatus for errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// Service voor het opvragen van landen
    /// </summary>
    [Route("/country/list", Verbs = "GET", Summary = "Lijst met landen")]
    public class GetCountryList : IReturn<GetCountryListResponse>
    {
    }

    public class GetCountryListResponse : IHasResponseStatus
    {
        public List<Country> Items { get; set; }
        /// <summary>
        /// ServiceStack fills this when the request fails.
        /// </summary>
        public ResponseStatus ResponseStatus { get; set; }
    }
}
