/*
 * Marks a conversation's messages as read for one customer through a POST to
 * /conversation/markasread; the response carries only a status.
 */
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/conversation/markasread", Verbs = "POST", Summary = "Mark messages of a conversation for a particular customeras \"read\"")]
    public class ConversationMarkAsReadRequest : IReturn<ConversationMarkAsReadResponse>
    {
        public int Id { get; set; }
        /// <summary>
        /// Identifies the customer whose read state changes.
        /// </summary>
        public int IdCustomer { get; set; }
    }

    public class ConversationMarkAsReadResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
