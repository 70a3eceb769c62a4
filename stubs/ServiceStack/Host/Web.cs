// Stand-in for ServiceStack.Web's request and response (ServiceStack.Interfaces, not served by
// NuGet here): the members the services and the host read and write. The host fills them, from an
// HTTP request or, for a call inside the process, directly.
using System.Collections.Specialized;

namespace ServiceStack.Web
{
    public interface IRequest
    {
        string Verb { get; }

        NameValueCollection Headers { get; }

        string UserHostAddress { get; }

        string RemoteIp { get; }

        /// <summary>
        /// Values kept for the length of one request, such as its session.
        /// </summary>
        Dictionary<string, object> Items { get; }

        IHttpFile[] Files { get; }
    }

    public interface IResponse
    {
        int StatusCode { get; set; }

        void AddHeader(string name, string value);

        void EndRequest(bool skipHeaders = false);
    }

    /// <summary>
    /// A file sent with a request (multipart/form-data).
    /// </summary>
    public interface IHttpFile
    {
        string FileName { get; }

        Stream InputStream { get; }
    }
}

namespace ServiceStack.Host
{
    using ServiceStack.Web;

    public class BasicRequest : IRequest
    {
        public string Verb { get; set; } = "GET";

        public string PathInfo { get; set; }

        public NameValueCollection Headers { get; } = new NameValueCollection(StringComparer.OrdinalIgnoreCase);

        public string UserHostAddress { get; set; }

        public string RemoteIp { get; set; }

        public Dictionary<string, object> Items { get; } = new Dictionary<string, object>();

        public IHttpFile[] Files { get; set; } = Array.Empty<IHttpFile>();
    }

    public class BasicResponse : IResponse
    {
        public int StatusCode { get; set; } = 200;

        public NameValueCollection Headers { get; } = new NameValueCollection(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Set once a service has ended the request itself (a redirect): nothing more is written.
        /// </summary>
        public bool IsClosed { get; private set; }

        public void AddHeader(string name, string value)
        {
            Headers[name] = value;
        }

        public void EndRequest(bool skipHeaders = false)
        {
            IsClosed = true;
        }
    }

    public class HttpFile : IHttpFile
    {
        public string Name { get; set; }

        public string FileName { get; set; }

        public long ContentLength { get; set; }

        public string ContentType { get; set; }

        public Stream InputStream { get; set; }
    }
}
