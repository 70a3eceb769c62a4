/*
 * Plain ServiceStack JSON service client exposed through the CDN client interface.
 */
using RALLAVIA.Common.Interfaces;
using ServiceStack;

namespace RALLAVIA.Common.ServiceClients
{
    public class CDNServiceClient : JsonServiceClient, ICDNServiceClient
    {
        public CDNServiceClient()
        {

        }
    }
}
