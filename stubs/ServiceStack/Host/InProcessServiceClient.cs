// Stand-in for calling a ServiceStack host's services from inside the process (ServiceStack's
// in-process gateway, not served by NuGet here): an IServiceClient whose requests a
// ServiceController runs directly. Requests and replies go through JSON on the way, as they would
// over HTTP, and an error comes back as the WebServiceException an HTTP client would raise.
using ServiceStack.Text;

namespace ServiceStack.Host
{
    public class InProcessServiceClient : IServiceClient
    {
        private readonly ServiceController controller;

        public InProcessServiceClient(ServiceController controller)
        {
            this.controller = controller;
        }

        public TResponse Get<TResponse>(IReturn<TResponse> requestDto) => Send<TResponse>("GET", requestDto);

        public TResponse Post<TResponse>(IReturn<TResponse> requestDto) => Send<TResponse>("POST", requestDto);

        public Task<TResponse> PostAsync<TResponse>(IReturn<TResponse> requestDto) => SendAsync<TResponse>("POST", requestDto);

        public Task PostAsync(IReturnVoid requestDto) => SendAsync<object>("POST", requestDto);

        /// <summary>
        /// Completes before it returns (the services it runs are synchronous), so a caller that
        /// does not await still finds the work done.
        /// </summary>
        private Task<TResponse> SendAsync<TResponse>(string verb, object requestDto)
        {
            try
            {
                return Task.FromResult(Send<TResponse>(verb, requestDto));
            }
            catch (Exception ex)
            {
                return Task.FromException<TResponse>(ex);
            }
        }

        private TResponse Send<TResponse>(string verb, object requestDto)
        {
            var request = new BasicRequest { Verb = verb, RemoteIp = "127.0.0.1", UserHostAddress = "127.0.0.1" };
            var sent = JsonSerializer.DeserializeFromString(JsonSerializer.SerializeToString(requestDto, requestDto.GetType()), requestDto.GetType());
            object response;
            try
            {
                response = controller.ExecuteAsync(sent, request, new BasicResponse()).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                var status = ServiceController.ToStatusCode(ex);
                throw new WebServiceException(status, ((System.Net.HttpStatusCode)status).ToString(), ServiceController.ToResponseStatus(ex));
            }

            return response == null ? default : JsonSerializer.SerializeToString(response, response.GetType()).FromJson<TResponse>();
        }
    }
}
