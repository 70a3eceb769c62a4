/*
 * Consent storage and list contract; the extra GetSelection overload adds a company id to the list
 * request and optional count.
 */
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICustomerConsentRepository : IDbRepository<CustomerConsent>, IRequestListRepository<GetCustomerConsents, CustomerConsent>
    {
        ResponseList<CustomerConsent> GetSelection(RequestList request, long? totalCount, int idCompany);
    }
}
