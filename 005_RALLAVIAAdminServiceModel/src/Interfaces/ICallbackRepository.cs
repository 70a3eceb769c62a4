/*
 * Callback storage with request lists and lookup by object type and id.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common.Interfaces;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICallbackRepository : IDbRepository<Callback>, IRequestListRepository<GetCallbacks, Callback>
    {
        Callback GetByObjectTypeAndId(string objectType, int id);
    }
}
