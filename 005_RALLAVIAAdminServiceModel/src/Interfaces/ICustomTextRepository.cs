/*
 * Custom text storage and list contract with company-scoped lookups; a text is addressed by
 * company and language plus either a type id or a code string.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICustomTextRepository : IDbRepository<CustomText>, IRequestListRepository<GetCustomTexts, CustomText>
    {
        List<CustomText> GetByIdCompany(int idCompany);

        /// <summary>
        /// Takes a type id where GetCustomText takes a code string.
        /// </summary>
        CustomText GetNewCustomText(int idCompany, int idCustomTextType, int idLanguage);

        CustomText GetCustomText(int idCompany, string customTextCode, int idLanguage);
    }
}
