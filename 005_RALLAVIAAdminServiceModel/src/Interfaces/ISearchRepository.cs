/*
 * Search storage and list contract, adding retrieval of all searches for one customer id.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ISearchRepository : IDbRepository<Search>, IRequestListRepository<GetSearches, Search>
    {
        List<Search> GetByIdCustomer(int idCustomer);
    }
}
