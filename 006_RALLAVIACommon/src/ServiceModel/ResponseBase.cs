/*
 * Minimal response type carrying only a ResponseStatus, for services that return no data.
 */
using ServiceStack;

namespace RALLAVIA.Common.ServiceModel
{
    public class ResponseBase : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
