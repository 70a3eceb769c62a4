/*
 * POST request that removes one user from one group. It needs both IdUser and IdGroup, and an id
 * left out stays 0.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{

    [Route("/group/users/delete", "POST", Summary = "Gebruiker van groep verwijderen")]
    public class DeleteGroupUser : IReturn<ResponseBase>
    {
        public int IdUser { get; set; }
        public int IdGroup { get; set; }
    }
}
