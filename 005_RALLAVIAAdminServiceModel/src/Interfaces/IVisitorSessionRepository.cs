/*
 * Visitor session storage contract, adding lookup by session id together with the visitor's IP
 * address.
 */
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IVisitorSessionRepository : IDbRepository<VisitorSession>
    {
        VisitorSession GetBySessionId(string sessionId, string ipAddress);
    }
}
