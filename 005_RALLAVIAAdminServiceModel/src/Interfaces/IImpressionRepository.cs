/*
 * Impression storage contract that records advertisement views per visitor session and reports
 * counts, some asynchronously, as dictionaries keyed by int.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IImpressionRepository : IDbRepository<Impression>
    {
        Impression AddImpression(int idAdvertisement, int idVisitorSession);
        Task<int> GetCount(int idAdvertisement);
        List<int> GetOtherImpressionAdvertisementIds(int idAdvertisement, int idVisitorSession);
        /// <summary>
        /// minDate is nullable, so callers may pass no date.
        /// </summary>
        Dictionary<int, int> GetList(System.DateTime? minDate);
        Task<Dictionary<int, int>> GetCounts(List<int> advertisementIds);
    }
}
