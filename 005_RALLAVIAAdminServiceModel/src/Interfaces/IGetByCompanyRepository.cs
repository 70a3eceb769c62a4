/*
 * Generic contract for fetching every item of type T belonging to one company.
 */
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IGetByCompanyRepository<T> 
    {
        List<T> GetByIdCompany(int idCompany);
    }
}
