/*
 * IP address storage contract, adding lookup by value with an autoCreate flag.
 */
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IIPAddressRepository : IDbRepository<IPAddress>
    {
        IPAddress GetByValue(string ipAddress, bool autoCreate);
    }
}
