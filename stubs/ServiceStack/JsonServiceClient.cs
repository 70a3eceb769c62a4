// Stand-in for ServiceStack.Client's JsonServiceClient (not served by NuGet here): JSON over
// HttpClient, serialized with ServiceStack.Text.
namespace ServiceStack
{
    public partial class JsonServiceClient : IDisposable
    {
        private readonly HttpClient httpClient = new HttpClient();

        public JsonServiceClient() { }

        public JsonServiceClient(string baseUri)
        {
            BaseUri = baseUri;
        }

        public string BaseUri { get; set; }

        /// <summary>
        /// GET of an absolute URL, the JSON reply read as T.
        /// </summary>
        public T Get<T>(string absoluteUrl)
        {
            var json = httpClient.GetStringAsync(absoluteUrl).GetAwaiter().GetResult();
            return json.FromJson<T>();
        }

        public void Dispose()
        {
            httpClient.Dispose();
        }
    }
}
