/*
 * GET request that lists the Province items of the country named by IdCountry in the path. The
 * response carries Items and a ResponseStatus that ServiceStack fills on errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using System.Collections.Generic;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/country/{IdCountry}/provinces", Summary = "Lijst met provincies in een land", Verbs = "GET")]
    public class GetProvinceList : IReturn<GetProvinceListResponse>
    {
        public int IdCountry { get; set; }
    }
    
    public class GetProvinceListResponse : IHasResponseStatus
    {
        public List<Province> Items { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

}
