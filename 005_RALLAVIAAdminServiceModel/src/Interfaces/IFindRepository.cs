/*
 * Asynchronous advertisement search by terms, location and maximum distance, returning matching
 * ids.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IFindRepository
    {
        Task<List<int>> SearchAdvertisementsAsync(string[] searchTerms, string location, int maxDistance);
    }
}
