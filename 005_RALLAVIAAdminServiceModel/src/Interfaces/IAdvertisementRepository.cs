/*
 * Advertisement data access contract. It combines generic database and request-list repositories
 * with lookup by company and code, a customer's active advertisements, matching saved searches,
 * search, latitude and longitude update, and extension-key handling.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using ServiceStack.Model;
using System.Collections.Generic;
using System.Data;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IAdvertisementRepository : IDbRepository<Advertisement>, IRequestListRepository<GetAdvertisementsBase, Advertisement>
    {
        Advertisement GetByIdCompanyAndCode(int idCompany, string code);
        List<Advertisement> GetActiveAdvertisements(int idCustomer);
        List<Search> GetInterestedSearches(Advertisement advertisement);
        /// <summary>
        /// There are two Search overloads: one takes location text, a maximum distance and an
        /// optional id; the other takes a category, postal code, house number and distance, and
        /// whether to match title and description.
        /// </summary>
        List<Advertisement> Search(int companyId, string term, string Location, int MaxDistance, int? id = default);
        List<Advertisement> Search(int companyId, string term, int? category, string postalCode, string houseNumber, int? distance, bool titleAndDesc);
        Advertisement UpdateLatLng(Advertisement advertisement);
        Advertisement GetByExtensionKey(string key);
        string GenerateExtensionKey(Advertisement advertisement);
        /// <summary>
        /// The id selection comes with and without an IDbConnection, so it can run on a connection
        /// the caller already holds; totalCount is optional in both.
        /// </summary>
        ResponseList<int> GetSelectionOfIds(RequestList request, IDbConnection db, long? totalCount = default);
        ResponseList<int> GetSelectionOfIds(RequestList request, long? totalCount = default);
    }
}
