using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common.Interfaces;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    /// <summary>
    /// Storage for cities.
    /// </summary>
    public interface ICityRepository : IDbRepository<City>
    {
        City GetByName(int idCountry, string name);

        /// <summary>
        /// Returns a list of all cityinfos (cityname+glc) 
        /// </summary>
        List<City> AllCityInfos();
    }
}
