/*
 * Sends a PushNotification, the type IPushNotificationComposer produces.
 */
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IPushNotificationSender
    {
        void Send(PushNotification message);
    }
}
