/*
 * GET request on the unmapped route for role IdRole. It returns PermissionType objects, matching
 * the item type of GetRolePermissions. The reply adds Items to the common ResponseBase fields.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/permissions/unmapped", "GET", Summary = "Opvragen lijst met niet gekoppelde gebruikers van een rol")]
    public class GetUnmappedRolePermissions : IReturn<GetUnmappedRolePermissionsResponse>
    {
        public int IdRole { get; set; }
    }

    public class GetUnmappedRolePermissionsResponse : ResponseBase
    {
        public List<PermissionType> Items { get; set; }

    }
}
