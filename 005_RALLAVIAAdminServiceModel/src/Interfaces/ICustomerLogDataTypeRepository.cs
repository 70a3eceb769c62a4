/*
 * Storage contract for customer log data types, adding lookup by code string.
 */
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICustomerLogDataTypeRepository : IDbRepository<CustomerLogDataType>
    {
        CustomerLogDataType GetByCode(string code);
    }
}
