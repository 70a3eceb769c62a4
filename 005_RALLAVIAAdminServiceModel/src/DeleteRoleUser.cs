/*
 * POST request that removes one user from one role. Both ids are needed to name the pair, and an
 * omitted id stays 0.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{

    [Route("/role/users/delete", "POST", Summary = "Rolgebruiker verwijderen")]
    public class DeleteRoleUser : IReturn<ResponseBase>
    {
        public int IdUser { get; set; }
        public int IdRole { get; set; }
    }
}
