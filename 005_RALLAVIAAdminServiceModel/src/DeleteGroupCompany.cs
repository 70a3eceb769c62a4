/*
 * POST request on the group-companies delete route that names its target by a single Id. The reply
 * is a ResponseBase.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{

    [Route("/group/companies/delete", "POST", Summary = "Bedrijven van groep verwijderen")]
    public class DeleteGroupCompany : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
}
