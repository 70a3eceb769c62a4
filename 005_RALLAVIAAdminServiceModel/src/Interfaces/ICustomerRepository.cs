/*
 * Customer storage and list contract with company-scoped lookups, key-based flows for password
 * reset and email confirmation, and per-customer advertisement counts, last update time and
 * company customer counts.
 */
using System.Collections.Generic;
using System.Data;
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICustomerRepository : IDbRepository<Customer>, IRequestListRepository<GetCustomers, Customer>
    {
        /// <summary>
        /// The only lookup here that takes an IDbConnection from the caller, so it can run on a
        /// connection the caller already holds.
        /// </summary>
        Customer GetByIdCompanyAndCustomerReference(int idCompany, string customerReference, IDbConnection db);
        Customer GetByIdCompanyAndEmail(int idCompany, string email);
        Customer GetByIdCompanyAndIdCustomer(int idCompany, int idCustomer);

        /// <summary>
        /// Link generators take a base URL; the matching GetByPasswordResetKey and
        /// GetByConfirmationKey lookups resolve the customer back from a key.
        /// </summary>
        string GeneratePasswordResetLink(Customer customer, string baseUrl);
        string GenerateTemporaryPassword(Customer customer);
        Customer GetByPasswordResetKey(string key);

        string GenerateEmailConfirmLink(Customer customer, string baseUrl);
        Customer GetByConfirmationKey(string key);

        List<AdvertisementCount> GetAdvertisementCounts(int idCustomer);

        /// <summary>
        /// The nullable result leaves room for a customer with no recorded update time.
        /// </summary>
        System.DateTime? GetLastUpdated(int idCustomer);

        int CustomerCount(int idCompany);
    }
}
