/*
 * Void message that names, by IdAdvertisement, the advertisement to expire; it declares no route.
 */
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    public class ExpireAdvertisement : IReturnVoid
    {
        public int IdAdvertisement { get; set; }
    }
}
