/*
 * GET request on the unmapped route for role IdRole. It returns User objects, matching the item
 * type of GetRoleUsers. The reply adds Items to the common ResponseBase fields.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/users/unmapped", "GET", Summary = "Opvragen lijst met niet gekoppelde gebruikers van een rol")]
    public class GetUnmappedRoleUsers : IReturn<GetUnmappedRoleUsersResponse>
    {
        public int IdRole { get; set; }
    }

    public class GetUnmappedRoleUsersResponse : ResponseBase
    {
        public List<User> Items { get; set; }

    }
}
