/*
 * GET request for one role's details. Id comes either from the query string on /role or from the
 * /role/{Id} path, with priorities 1 and 2. The response holds one Role and a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role", Verbs = "GET", Summary = "Opvragen details van een rol", Priority = 1)]
    [Route("/role/{Id}", Verbs = "GET", Summary = "Opvragen details van een rol", Priority = 2)]
    public class GetRole : IReturn<GetRoleResponse>
    {
        public int Id { get; set; }
    }

    public class GetRoleResponse : IHasResponseStatus
    {
        public Role Role { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
