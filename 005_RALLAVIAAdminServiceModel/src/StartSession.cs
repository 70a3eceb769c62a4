/*
 * Request on GET /session/start that carries a client IP address and session id and is answered
 * with StartSessionResponse.
 */
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/session/start", Verbs = "GET")]
    public class StartSession : IReturn<StartSessionResponse>
    {
        public string IPAddress { get; set; }
        public string SessionId { get; set; }
    }
} 
