/*
 * Declares a GET at /customercategory/list that takes no parameters; its response carries the
 * customer categories and a ServiceStack status for errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// Service voor het opvragen van klantcategorieen
    /// </summary>
    [Route("/customercategory/list", Verbs = "GET", Summary = "Lijst met titels")]
    public class GetCustomerCategoryList : IReturn<GetCustomerCategoryListResponse>
    {
    }

    public class GetCustomerCategoryListResponse : IHasResponseStatus
    {
        /// <summary>
        /// Holds the returned categories; the request has no filter.
        /// </summary>
        public List<CustomerCategory> Items { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
