/*
 * GET request that lists the companies of group IdGroup. The reply extends ResponseBase with
 * Items, a list of CompanyGroup entries rather than plain Company objects.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/group/companies/list", "GET", Summary = "Opvragen lijst met bedrijven van een groep")]
    public class GetGroupCompanies : IReturn<GetGroupCompaniesResponse>
    {
        public int IdGroup { get; set; }
    }

    public class GetGroupCompaniesResponse : ResponseBase
    {
        public List<CompanyGroup> Items { get; set; }

    }
}
