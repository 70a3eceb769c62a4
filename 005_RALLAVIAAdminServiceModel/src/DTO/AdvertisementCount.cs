/*
 * The number of advertisements counted for one advertisement state id.
 */
namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class AdvertisementCount
    {
        public int IdAdvertisementState { get; set; }
        public int Count { get; set; }
    }
}
