/*
 * POST request that is itself a Role, so the role's fields arrive flat in the body. RoleValidator
 * targets this type. The response returns one Role and a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/save", Verbs = "POST", Summary = "Rol opslaan")]
    public class SaveRole : Role, IReturn<SaveRoleResponse>
    {
    }

    public class SaveRoleResponse : IHasResponseStatus
    {
        public Role Role { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
