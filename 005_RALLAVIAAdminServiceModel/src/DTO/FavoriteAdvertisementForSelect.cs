/*
 * Extends a favorite with a company id and an attached small advertisement object.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class FavoriteAdvertisementForSelect : FavoriteAdvertisement
    {
        public int IdCompany { get; set; }
        public AdvertisementSmall Advertisement { get; set; }
    }
}
