/*
 * GET request that lists the permission types attached to role IdRole. The reply extends
 * ResponseBase with Items, a list of PermissionType objects.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/permissions/list", "GET", Summary = "Opvragen lijst met gebruikers van een rol")]
    public class GetRolePermissions : IReturn<GetRolePermissionsResponse>
    {
        public int IdRole { get; set; }
    }

    public class GetRolePermissionsResponse : ResponseBase
    {
        public List<PermissionType> Items { get; set; }

    }
}
