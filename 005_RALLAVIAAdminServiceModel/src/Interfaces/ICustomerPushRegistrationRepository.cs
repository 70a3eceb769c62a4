/*
 * Links customers to push endpoints: list by customer, resolve a customer id from an endpoint
 * string, and register a customer-endpoint pair.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICustomerPushRegistrationRepository : IDbRepository<CustomerPushRegistration>
    {
        List<CustomerPushRegistration> GetByIdCustomer(int idCustomer);
        /// <summary>
        /// Returns a plain int, so a missing endpoint cannot be signalled by null.
        /// </summary>
        int GetIdCustomer(string endPoint);
        CustomerPushRegistration Register(int idCustomer, string endPoint);
    }
}
