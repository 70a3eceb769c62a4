/*
 * POST request that removes one permission type from one role. Both ids are needed to name the
 * pair, and an omitted id stays 0.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{

    [Route("/role/permissions/delete", "POST", Summary = "Rolgebruiker verwijderen")]
    public class DeleteRolePermission : IReturn<ResponseBase>
    {
        public int IdPermissionType { get; set; }
        public int IdRole { get; set; }
    }
}
