/*
 * Conversation summary for one customer and advertisement. It holds the last message and its date,
 * an unread count, whether the advertisement is the customer's own, and visibility flags per
 * party.
 */
using System;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Conversation
    {
        public int Id { get; set; } // IdCustomerMessage in C# alsof het IdConversation is


        public int IdCustomer { get; set; }
        public string CustomerDisplayName { get; set; }

        public AdvertisementSmall Advertisement { get; set; }

        public DateTime LastMessageDate { get; set; }
        public AdvertisementMessage LastMessage { get; set; }
        public bool IsOwnAdvertisement { get; set; }
        public int IdCustomerMessages { get; set; }

        /// <summary>
        /// Count of unread messages in the conversation, which is zero when there are none.
        /// </summary>
        public int MessageUnreadCount { get; set; }

        public int? IdCompanyOrigin { get; set; }

        public bool VisibleForCustomer { get; set; }
        public bool VisibleForAdvertiser { get; set; }

    }
}
