/*
 * GET request with no parameters for the data of a new role. Its route carries Priority = 1. The
 * response holds one Role and a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/new", Verbs = "GET", Summary = "Opvragen gegevens nieuwe rol", Priority = 1)]
    public class GetNewRole : IReturn<GetNewRoleResponse>
    {
    }

    public class GetNewRoleResponse : IHasResponseStatus
    {
        public Role Role { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
