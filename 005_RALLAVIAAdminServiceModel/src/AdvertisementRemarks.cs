/*
 * Request and response contracts for listing the remarks on an advertisement and for adding one,
 * with the advertisement id bound from the URL path. Adding a remark declares the same response
 * type as listing, so a client gets back a list of remarks.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/remark/{IdAdvertisement}/list", Verbs = "GET")]
    public class GetAdvertisementRemarksRequest : IReturn<GetAdvertisementRemarksResponse>
    {
        public int IdAdvertisement { get; set; }
    }

    public class GetAdvertisementRemarksResponse : IHasResponseStatus
    {
        public List<AdvertisementRemark> Items { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/remark/{IdAdvertisement}/add", Verbs = "POST")]
    public class AddAdvertisementRemarksRequest : IReturn<GetAdvertisementRemarksResponse>
    {
        public int IdAdvertisement { get; set; }
        public int IdCustomer { get; set; }
        public string Remark { get; set; }
    }
}
