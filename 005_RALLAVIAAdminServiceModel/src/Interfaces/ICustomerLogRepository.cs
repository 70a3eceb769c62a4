/*
 * Customer log storage and list contract, with a selection overload that can exclude additional
 * data, the last push payload per customer, and chat messages since a given time.
 */
using System.Collections.Generic;
using Obdalor.Common;
using Obdalor.Common.Interfaces;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface ICustomerLogRepository : IDbRepository<CustomerLog>, IRequestListRepository<GetCustomerLogs, CustomerLog>
    {
        ResponseList<CustomerLog> GetSelection(RequestList request, long? totalCount, bool excludeAdditionalData);

        PushPayload GetLastPushPayload(int customerId);

        List<CustomerLog> GetRecentCustomerChatMessages(int idCustomer, System.DateTime since);
    }
}
