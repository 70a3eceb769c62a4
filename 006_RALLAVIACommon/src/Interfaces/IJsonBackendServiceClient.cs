using ServiceStack;

namespace RALLAVIA.Common.Interfaces
{
    /// <summary>
    /// The service client aimed at the back office; the repositories send it the back office's
    /// request DTOs. The host registers one.
    /// </summary>
    public interface IJsonBackendServiceClient : IServiceClient
    {
    }
}
