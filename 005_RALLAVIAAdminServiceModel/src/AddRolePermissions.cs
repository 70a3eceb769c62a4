/*
 * POST request that pairs the permission type ids in PermissionTypeIds with the role IdRole. The
 * reply is the common ResponseBase.
 */
using System.Collections.Generic;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/permissions/add", "POST", Summary = "Toevoegen gebruikers aan een rol")]
    public class AddRolePermissions : IReturn<ResponseBase>
    {
        public int IdRole { get; set; }
        public List<int> PermissionTypeIds { get; set; }
    }
}
