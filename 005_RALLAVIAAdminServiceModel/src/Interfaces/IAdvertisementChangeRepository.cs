/*
 * Repository contract for advertisement changes: look one up by advertisement id, or fetch the
 * next batch while leaving out the ids the caller has skipped.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using ServiceStack.Model;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IAdvertisementChangeRepository : IDbRepository<AdvertisementChange>
    {
        AdvertisementChange GetByAdvertisementId(int advertisementId);
        ResponseList<AdvertisementChange> GetNext(List<int> skippedIds);
    }
}
