/*
 * POST request that adds the users in UserIds to the role IdRole. It is answered with the common
 * ResponseBase.
 */
using System.Collections.Generic;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/users/add", "POST", Summary = "Toevoegen gebruikers aan een rol")]
    public class AddRoleUsers : IReturn<ResponseBase>
    {
        public int IdRole { get; set; }
        public List<int> UserIds { get; set; }
    }
}
