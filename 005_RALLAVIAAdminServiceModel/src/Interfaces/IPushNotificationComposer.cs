/*
 * Builds a PushNotification from a company, text code, language and data, addressed to a list of
 * endpoint strings.
 */
using System.Collections.Generic;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IPushNotificationComposer
    {
        PushNotification Compose(int idCompany, string code, int idLanguage, object data, List<string> endPoints, List<AdditionalValue> additionalValues = null);
    }
}
