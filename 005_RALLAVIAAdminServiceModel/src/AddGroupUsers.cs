/*
 * POST request that adds the users listed in UserIds to the group IdGroup. It is answered with the
 * common ResponseBase.
 */
using System.Collections.Generic;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/group/users/add", "POST", Summary = "Toevoegen gebruikers aan een groep")]
    public class AddGroupUsers : IReturn<ResponseBase>
    {
        public int IdGroup { get; set; }
        public List<int> UserIds { get; set; }
    }
}
