/*
 * GET request that lists the users of role IdRole. The reply extends ResponseBase with Items, a
 * list of User objects.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/users/list", "GET", Summary = "Opvragen lijst met gebruikers van een rol")]
    public class GetRoleUsers : IReturn<GetRoleUsersResponse>
    {
        public int IdRole { get; set; }
    }

    public class GetRoleUsersResponse : ResponseBase
    {
        public List<User> Items { get; set; }

    }
}
