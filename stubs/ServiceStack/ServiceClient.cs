// Stand-in for ServiceStack.Client's IServiceClient and WebServiceException (not served by NuGet
// here): a client sends a request DTO to the route its [Route] gives and reads the reply as the
// DTO's IReturn type; an error reply becomes a WebServiceException.
namespace ServiceStack
{
    public interface IServiceClient
    {
        TResponse Get<TResponse>(IReturn<TResponse> requestDto);

        TResponse Post<TResponse>(IReturn<TResponse> requestDto);

        Task<TResponse> PostAsync<TResponse>(IReturn<TResponse> requestDto);

        Task PostAsync(IReturnVoid requestDto);
    }

    /// <summary>
    /// An error answer: its HTTP status and the ResponseStatus it carried.
    /// </summary>
    public class WebServiceException : Exception
    {
        public WebServiceException(int statusCode, string statusDescription, ResponseStatus responseStatus)
            : base(responseStatus?.Message ?? statusDescription)
        {
            StatusCode = statusCode;
            StatusDescription = statusDescription;
            ResponseStatus = responseStatus;
        }

        public int StatusCode { get; }

        public string StatusDescription { get; }

        public ResponseStatus ResponseStatus { get; }

        /// <summary>
        /// The ResponseStatus's error code, else the status description.
        /// </summary>
        public string ErrorCode
        {
            get { return ResponseStatus?.ErrorCode ?? StatusDescription; }
        }
    }
}
