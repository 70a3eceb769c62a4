/*
 * Page storage contract, adding lookup by location with an autoCreate flag.
 */
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IPageRepository : IDbRepository<Page>
    {
        Page GetByLocation(string location, bool autoCreate);
    }
}
