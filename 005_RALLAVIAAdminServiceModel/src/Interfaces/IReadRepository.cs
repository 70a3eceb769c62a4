/*
 * Generic read contract: all items for a company, or one item by id.
 */
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IReadRepository<T> 
    {
        List<T> GetAll(int idCompany);
        T GetById(int id);
    }
}
