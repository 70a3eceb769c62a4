/*
 * GET request on the unmapped route for group IdGroup. It returns Company objects, unlike
 * GetGroupCompanies, which returns CompanyGroup entries. The reply adds Items to the common
 * ResponseBase fields.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/group/companies/unmapped", "GET", Summary = "Opvragen lijst met niet gekoppelde bedrijven van een groep")]
    public class GetUnmappedGroupCompanies : IReturn<GetUnmappedGroupCompaniesResponse>
    {
        public int IdGroup { get; set; }
    }

    public class GetUnmappedGroupCompaniesResponse : ResponseBase
    {
        public List<Company> Items { get; set; }
    }
}
