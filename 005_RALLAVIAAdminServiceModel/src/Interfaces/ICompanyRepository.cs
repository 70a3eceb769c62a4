/*
 * Declares the company data contract: storage and paged list queries for Company, plus the system
 * company, unmapped custom text types and data copying.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICompanyRepository : IDbRepository<Company>, IRequestListRepository<GetCompanies, Company>
    {
        Company GetSystemCompany();

        List<CustomTextType> GetUnmappedCustomTextTypes(int idCompany, int? idLanguage);

        /// <summary>
        /// Argument order sets direction: data is copied from the first company id into the second.
        /// </summary>
        void CopyDataFrom(int idCompanyCopyFrom, int idCompanyCopyTo);
    }
}
