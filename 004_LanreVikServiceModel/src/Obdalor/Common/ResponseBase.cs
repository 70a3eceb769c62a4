/*
 * Base response carrying ServiceStack's ResponseStatus, where error details go.
 */
using ServiceStack;

namespace Obdalor.Common
{
    public class ResponseBase : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
