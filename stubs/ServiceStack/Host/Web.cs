// Stand-in for ServiceStack.Web's request and response (ServiceStack.Interfaces, not served by
// NuGet here): the members the services read and write. The host fills them.
using System.Collections.Specialized;

namespace ServiceStack.Web
{
    public interface IRequest
    {
        NameValueCollection Headers { get; }

        string UserHostAddress { get; }

        string RemoteIp { get; }
    }

    public interface IResponse
    {
        int StatusCode { get; set; }

        void AddHeader(string name, string value);

        void EndRequest(bool skipHeaders = false);
    }
}
