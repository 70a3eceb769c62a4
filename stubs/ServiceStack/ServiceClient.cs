// Stand-in for ServiceStack.Client's IServiceClient (not served by NuGet here): a client sends a
// request DTO to the route its [Route] gives and reads the reply as the DTO's IReturn type.
// JsonServiceClient's working bodies for these come with the backend stand-in; until then they
// throw NotSupportedException.
namespace ServiceStack
{
    public interface IServiceClient
    {
        TResponse Get<TResponse>(IReturn<TResponse> requestDto);

        TResponse Post<TResponse>(IReturn<TResponse> requestDto);

        Task<TResponse> GetAsync<TResponse>(IReturn<TResponse> requestDto);

        Task<TResponse> PostAsync<TResponse>(IReturn<TResponse> requestDto);

        Task PostAsync(IReturnVoid requestDto);
    }

    public partial class JsonServiceClient : IServiceClient
    {
        public TResponse Get<TResponse>(IReturn<TResponse> requestDto)
        {
            throw HostStandIn.NotYet("JsonServiceClient.Get");
        }

        public TResponse Post<TResponse>(IReturn<TResponse> requestDto)
        {
            throw HostStandIn.NotYet("JsonServiceClient.Post");
        }

        public Task<TResponse> GetAsync<TResponse>(IReturn<TResponse> requestDto)
        {
            throw HostStandIn.NotYet("JsonServiceClient.GetAsync");
        }

        public Task<TResponse> PostAsync<TResponse>(IReturn<TResponse> requestDto)
        {
            throw HostStandIn.NotYet("JsonServiceClient.PostAsync");
        }

        public Task PostAsync(IReturnVoid requestDto)
        {
            throw HostStandIn.NotYet("JsonServiceClient.PostAsync");
        }
    }
}
