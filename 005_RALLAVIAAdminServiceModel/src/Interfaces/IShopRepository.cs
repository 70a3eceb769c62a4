/*
 * Shop storage and list contract, plus retrieval of all shops for one company id.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IShopRepository : IDbRepository<Shop>, IRequestListRepository<GetShops, Shop>
    {
        List<Shop> GetByIdCompany(int idCompany);
    }
}
