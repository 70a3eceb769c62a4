/*
 * Resolves the backend JSON and CDN service clients from the ServiceStack host container on every
 * call, and holds a settable local cache client.
 */
using RALLAVIA.Common.Interfaces;
using ServiceStack;

namespace RALLAVIA.Common.Repositories
{
    public class AdminRepository
    {
        public ILocalCacheClient cacheClient { get; set; }

        public IJsonBackendServiceClient GetBackendClient()
        {
            return HostContext.Resolve<IJsonBackendServiceClient>();
        }

        public ICDNServiceClient GetCdnClient()
        {
            return HostContext.Resolve<ICDNServiceClient>();
        }
    }
}
