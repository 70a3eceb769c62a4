/*
 * User storage and list contract covering passwords, API key lookup, permissions and allowed
 * companies, session-bound login links, and user-group links.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IUserRepository : IDbRepository<User>, IRequestListRepository<GetUsers, User>
    {
        void SavePassword(int id, string password);
        User GetByEmailAndPassword(string email, string password);
        User GetByApiKey(string apiKey);

        List<string> GetPermissions(int id);
        List<AllowedCompany> GetAllowedCompanies(int id);

        /// <summary>
        /// GenerateLoginLink and GetViaLoginLink both take a session id, alongside the email or the
        /// key.
        /// </summary>
        LoginLink GenerateLoginLink(string sessionId, string email, string baseUrl);
        User GetViaLoginLink(string sessionId, string key);

        List<Group> GetGroups(int idUser);
        List<Group> GetUnmappedGroups(int idUser);
        /// <summary>
        /// Parameter order is group then user, the reverse of the user-first order in GetGroups and
        /// AddGroups.
        /// </summary>
        void DeleteUserGroup(int idGroup, int idUser);
        void AddGroups(int idUser, List<int> groupIds);
    }
}
