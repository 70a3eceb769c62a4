/*
 * Service client that copies all content from one code to another.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICDNServiceClient : IServiceClient
    {
        void CopyAll(string codeFrom, string codeTo);
    }
}
