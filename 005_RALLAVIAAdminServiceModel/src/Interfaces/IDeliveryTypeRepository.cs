/*
 * Delivery type storage and list contract, plus retrieval of all delivery types belonging to one
 * company.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IDeliveryTypeRepository : IDbRepository<DeliveryType>, IRequestListRepository<GetDeliveryTypes, DeliveryType>
    {
        List<DeliveryType> GetByIdCompany(int idCompany);
    }
}
