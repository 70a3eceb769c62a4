/*
 * Role storage and list contract managing two link sets, role users and role permissions, each
 * with mapped, unmapped, delete and bulk-add operations.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IRoleRepository : IDbRepository<Role>, IRequestListRepository<GetRoles, Role>
    {
        List<User> GetUsers(int idRole);
        List<User> GetUnmappedUsers(int idRole);
        void DeleteRoleUser(int idUser, int idRole);
        void AddUsers(int idRole, List<int> userIds);

        List<PermissionType> GetPermissions(int idRole);
        List<PermissionType> GetUnmappedPermissions(int idRole);
        void DeleteRolePermission(int idUser, int idRole);
        /// <summary>
        /// Takes permission type ids, matching the PermissionType lists above.
        /// </summary>
        void AddPermissions(int idRole, List<int> permissionTypeIds);
    }
}
