/*
 * Group storage and list contract that manages two link sets, group users and group companies,
 * each with mapped, unmapped, delete and bulk-add operations.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IGroupRepository : IDbRepository<Group>, IRequestListRepository<GetGroups, Group>
    {
        List<User> GetUsers(int idGroup);
        List<User> GetUnmappedUsers(int idGroup);
        void DeleteGroupUser(int idUser, int idGroup);
        void AddUsers(int idGroup, List<int> userIds);

        List<CompanyGroup> GetCompanies(int idGroup);
        List<Company> GetUnmappedCompanies(int idGroup);
        /// <summary>
        /// Removes a company link by one id, whereas user links are removed by a user id and group
        /// id pair.
        /// </summary>
        void DeleteCompanyGroup(int id);
        /// <summary>
        /// One access level value accompanies the whole company id list.
        /// </summary>
        void AddCompanies(int idGroup, List<int> companyIds, int accessLevel);
    }
}
