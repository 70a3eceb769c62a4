/*
 * POST request that links the companies in CompanyIds to the group IdGroup at a single AccessLevel
 * shared by all of them. The common ResponseBase reply reports the outcome.
 */
using System.Collections.Generic;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/group/companies/add", "POST", Summary = "Toevoegen bedrijven aan een groep")]
    public class AddGroupCompanies : IReturn<ResponseBase>
    {
        public int IdGroup { get; set; }
        public int AccessLevel { get; set; }
        public List<int> CompanyIds { get; set; }

    }
}
