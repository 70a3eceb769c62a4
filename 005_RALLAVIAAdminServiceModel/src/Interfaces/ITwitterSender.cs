/*
 * Posts a tweet for one Advertisement.
 */
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ITwitterSender
    {
        void TweetAdvertisement(Advertisement advertisement);
    }
}
