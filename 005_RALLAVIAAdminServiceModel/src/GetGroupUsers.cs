/*
 * GET request that lists the users of group IdGroup. The reply extends ResponseBase with Items, a
 * list of User objects.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/group/users/list", "GET", Summary = "Opvragen lijst met gebruikers van een groep")]
    public class GetGroupUsers : IReturn<GetGroupUsersResponse>
    {
        public int IdGroup { get; set; }
    }

    public class GetGroupUsersResponse : ResponseBase
    {
        public List<User> Items { get; set; }

    }
}
