/*
 * Defines the POST /conversation/archive request, which names a conversation and a customer, and
 * its response, which carries only a ResponseStatus.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/conversation/archive", "POST", Summary = "Archive messages of a conversation for a particular customer")]
    public class ConversationArchiveRequest : IReturn<ConversationArchiveResponse>
    {
        /// <summary>
        /// The conversation whose messages are archived.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The customer whose messages in that conversation are archived.
        /// </summary>
        public int IdCustomer { get; set; }
    }

    public class ConversationArchiveResponse
        : IHasResponseStatus
    {
        /// <summary>
        /// ServiceStack fills this with error details when the call fails.
        /// </summary>
        public ResponseStatus ResponseStatus { get; set; }
    }
}
