/*
 * Favorite storage uses separate write and select types, FavoriteAdvertisement and
 * FavoriteAdvertisementForSelect; list queries return the select form.
 */
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IFavoriteAdvertisementRepository : IDbRepository<FavoriteAdvertisement, FavoriteAdvertisementForSelect>, IRequestListRepository<GetFavoriteAdvertisements, FavoriteAdvertisementForSelect>
    {
        FavoriteAdvertisement GetNew();
        /// <summary>
        /// Keyed by the advertisement and customer pair; bid amount and bid time are both nullable.
        /// </summary>
        void AddOrUpdate(int idAdvertisement, int idCustomer, decimal? bidAmount, System.DateTime? bidMadeAt);
        /// <summary>
        /// take and skip are optional paging values for the returned id list.
        /// </summary>
        ResponseList<int> GetFavoriteAdvertisementIdsByCustomerId(int idCustomer, int? take = null, int? skip = null);
    }
}
