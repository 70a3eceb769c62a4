/*
 * A read-only view of one conversation about an advertisement: message and unread counts for each
 * side, the last message date, short summaries of the advertisement and both parties, and the
 * messages.
 */
using System;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    // Alleen bedoelt om te gebruiken als response en onderdeel van een getconversationresponse
    public class AdvertisementConversation
    {
        public int Id { get; set; }
        public int MessageCountAdvertiser { get; set; }
        public int MessageUnreadCountAdvertiser { get; set; }
        public int MessageCountCustomer { get; set; }
        public int MessageUnreadCountCustomer { get; set; }
        public DateTime LastMessageDate { get; set; }
        public AdvertisementSmall Advertisement { get; set; }
        public CustomerSmall Advertiser { get; set; }
        public CustomerSmall Customer { get; set; }
        /// <summary>
        /// Starts as an empty list, so a conversation without messages yields an empty list rather
        /// than null.
        /// </summary>
        public List<AdvertisementMessage> Messages { get; set; } = new List<AdvertisementMessage>();
    }
}
