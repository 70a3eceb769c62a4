/*
 * Province storage contract: lookup by name within one country, and a list of all province infos.
 */
using System.Collections.Generic;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IProvinceRepository : IDbRepository<Province>
    {
        Province GetByName(int idCountry, string name);

        List<Province> AllProvinceInfos();
    }
}
