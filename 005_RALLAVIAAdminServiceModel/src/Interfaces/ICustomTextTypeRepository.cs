/*
 * Custom text type storage contract that also manages which companies each type is linked to:
 * insert with company ids, list linked and unlinked companies, add links, remove one link.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICustomTextTypeRepository : IDbRepository<CustomTextType>, IRequestListRepository<GetCustomTextTypeList, CustomTextType>
    {
        CustomTextType Insert(CustomTextType entity, List<int> companyIds);

        List<Company> GetUnmappedCompanies(int id);

        List<CustomTextTypeCompany> GetCompanies(int idCustomTextType);
        void AddCompanies(int idCustomTextType, List<int> companyIds);

        /// <summary>
        /// Takes one id, unlike AddCompanies, which takes a type id and a list.
        /// </summary>
        void DeleteCustomTextTypeCompany(int id);
    }
}
