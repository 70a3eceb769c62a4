/*
 * Country storage contract, adding lookup by code string and retrieval of a default country.
 */
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICountryRepository : IDbRepository<Country>
    {
        Country GetByCode(string code);

        Country GetDefaultCountry();
    }
}
