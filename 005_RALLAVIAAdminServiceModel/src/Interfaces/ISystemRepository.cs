/*
 * Resolves a Company three ways: from a user session, by id, or by API key.
 */
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ISystemRepository
    {
        Company GetCompany(UserSession session);
        Company GetCompanyById(int id);
        Company GetCompanyByApiKey(string apiKey);
    }
}
