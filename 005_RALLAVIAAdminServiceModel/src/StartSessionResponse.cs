/*
 * Response that carries the VisitorSession for a started session, plus the ServiceStack error
 * status.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    public class StartSessionResponse : IHasResponseStatus
    {
        public VisitorSession VisitorSession { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
