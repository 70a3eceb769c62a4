using ServiceStack;

namespace RALLAVIA.Common.Interfaces
{
    /// <summary>
    /// The service client aimed at the CDN. The host registers one.
    /// </summary>
    public interface ICDNServiceClient : IServiceClient
    {
    }
}
