/*
 * Declares conversation queries keyed by customer and advertisement, plus per-customer archive and
 * read-state changes; unlike most repositories here, it extends no shared storage contract.
 */
using System.Collections.Generic;
using RALLAVIA.Admin.ServiceModel.DTO;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IConversationRepository
    {
        List<Conversation> GetByIdCustomer(int idCustomer);
        Conversation GetByIdAdvertisementAndIdCustomer(int idAdvertisement, int idCustomer);
        AdvertisementConversation GetAdvertisementConversation(Advertisement advertisement, Customer Customer);
        /// <summary>
        /// ArchiveMessages and MarkAsRead both take the customer id alongside id, so each change is
        /// scoped to one customer.
        /// </summary>
        void ArchiveMessages(int id, int idCustomer);
        void MarkAsRead(int id, int idCustomer);
        List<CustomerSmall> GetAdvertisementInterestedCustomers(int id);
    }
}
