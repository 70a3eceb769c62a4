// Stand-in for ServiceStack.Client's JsonServiceClient (not served by NuGet here): JSON over
// HttpClient, serialized with ServiceStack.Text. A request DTO goes to the path of its [Route]
// with the {Var}s filled from it; its other values travel in the query string (GET, DELETE) or as
// a JSON body (POST, PUT, PATCH). A bearer token, when set, goes along on every call.
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using ServiceStack.Host;
using ServiceStack.Text;

namespace ServiceStack
{
    public class ErrorResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class JsonServiceClient : IServiceClient, IDisposable
    {
        private readonly HttpClient httpClient = new HttpClient();

        public JsonServiceClient() { }

        public JsonServiceClient(string baseUri)
        {
            BaseUri = baseUri;
        }

        public string BaseUri { get; set; }

        /// <summary>
        /// Sent as "Authorization: Bearer {token}" when set.
        /// </summary>
        public string BearerToken { get; set; }

        /// <summary>
        /// GET of a URL (absolute, or relative to BaseUri), the JSON reply read as T.
        /// </summary>
        public T Get<T>(string relativeOrAbsoluteUrl)
        {
            return Send<T>(new HttpRequestMessage(HttpMethod.Get, ToUrl(relativeOrAbsoluteUrl)));
        }

        public TResponse Get<TResponse>(IReturn<TResponse> requestDto) => Send<TResponse>(Prepare("GET", requestDto));

        public TResponse Get<TResponse>(object requestDto) => Send<TResponse>(Prepare("GET", requestDto));

        public TResponse Post<TResponse>(IReturn<TResponse> requestDto) => Send<TResponse>(Prepare("POST", requestDto));

        public Task<TResponse> GetAsync<TResponse>(IReturn<TResponse> requestDto) => SendAsync<TResponse>(Prepare("GET", requestDto));

        public Task<TResponse> PostAsync<TResponse>(IReturn<TResponse> requestDto) => SendAsync<TResponse>(Prepare("POST", requestDto));

        public Task PostAsync(IReturnVoid requestDto) => SendAsync<byte[]>(Prepare("POST", requestDto));

        public Task<TResponse> DeleteAsync<TResponse>(IReturn<TResponse> requestDto) => SendAsync<TResponse>(Prepare("DELETE", requestDto));

        /// <summary>
        /// POSTs the request's route as multipart/form-data: the request's values as form fields
        /// and the file under fieldName.
        /// </summary>
        public TResponse PostFileWithRequest<TResponse>(Stream fileToUpload, string fileName, object request, string fieldName = "upload")
        {
            return Send<TResponse>(PrepareUpload(fileToUpload, fileName, request, fieldName));
        }

        public Task<TResponse> PostFileWithRequestAsync<TResponse>(Stream fileToUpload, string fileName, object request, string fieldName = "upload")
        {
            return SendAsync<TResponse>(PrepareUpload(fileToUpload, fileName, request, fieldName));
        }

        public void Dispose()
        {
            httpClient.Dispose();
        }

        private string ToUrl(string relativeOrAbsoluteUrl)
        {
            if (Uri.IsWellFormedUriString(relativeOrAbsoluteUrl, UriKind.Absolute) || BaseUri == null)
            {
                return relativeOrAbsoluteUrl;
            }

            return BaseUri.TrimEnd('/') + "/" + relativeOrAbsoluteUrl.TrimStart('/');
        }

        /// <summary>
        /// The route for the verb whose {Var}s the request fills, the one with most of them.
        /// </summary>
        private static RestPath ChooseRoute(string verb, object request)
        {
            return RestPath.For(request.GetType())
                .Where(r => r.AllowsVerb(verb) && r.Fill(request) != null)
                .OrderByDescending(r => r.VariableNames.Count)
                .FirstOrDefault()
                ?? throw new InvalidOperationException("No [Route] of " + request.GetType().Name + " takes " + verb + " with the values given.");
        }

        /// <summary>
        /// The request's values outside the route's path, as text.
        /// </summary>
        private static List<KeyValuePair<string, string>> OtherValues(RestPath route, object request)
        {
            return request.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                    && !route.VariableNames.Contains(p.Name, StringComparer.OrdinalIgnoreCase))
                .Select(p => new KeyValuePair<string, string>(p.Name, ValueText.ToText(p.GetValue(request))))
                .Where(v => v.Value != null)
                .ToList();
        }

        private HttpRequestMessage Prepare(string verb, object request)
        {
            var route = ChooseRoute(verb, request);
            var url = ToUrl(route.Fill(request));
            var message = new HttpRequestMessage(new HttpMethod(verb), url);
            if (verb == "GET" || verb == "DELETE")
            {
                var query = string.Join("&", OtherValues(route, request)
                    .Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(v.Value)));
                if (query.Length > 0)
                {
                    message.RequestUri = new Uri(url + (url.Contains('?') ? "&" : "?") + query);
                }
            }
            else
            {
                message.Content = new StringContent(JsonSerializer.SerializeToString(request, request.GetType()), Encoding.UTF8, "application/json");
            }

            return message;
        }

        private HttpRequestMessage PrepareUpload(Stream fileToUpload, string fileName, object request, string fieldName)
        {
            var route = ChooseRoute("POST", request);
            var form = new MultipartFormDataContent();
            foreach (var value in OtherValues(route, request))
            {
                form.Add(new StringContent(value.Value), value.Key);
            }

            form.Add(new StreamContent(fileToUpload), fieldName, fileName);
            return new HttpRequestMessage(HttpMethod.Post, ToUrl(route.Fill(request))) { Content = form };
        }

        private T Send<T>(HttpRequestMessage message)
        {
            Authorize(message);
            using var response = httpClient.Send(message);
            using var body = new MemoryStream();
            response.Content.ReadAsStream().CopyTo(body);
            return Read<T>(response, body.ToArray());
        }

        private async Task<T> SendAsync<T>(HttpRequestMessage message)
        {
            Authorize(message);
            using var response = await httpClient.SendAsync(message).ConfigureAwait(false);
            var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            return Read<T>(response, body);
        }

        private void Authorize(HttpRequestMessage message)
        {
            message.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (!string.IsNullOrEmpty(BearerToken))
            {
                message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", BearerToken);
            }
        }

        /// <summary>
        /// A success as T (a string or byte[] as sent, an empty body as default); an error as a
        /// WebServiceException with the ResponseStatus the body carries.
        /// </summary>
        private static T Read<T>(HttpResponseMessage response, byte[] body)
        {
            var text = Encoding.UTF8.GetString(body);
            if (!response.IsSuccessStatusCode)
            {
                ResponseStatus status = null;
                try
                {
                    status = text.FromJson<ErrorResponse>()?.ResponseStatus;
                }
                catch (Exception)
                {
                    // Not a ServiceStack error body: the status line is all there is.
                }

                throw new WebServiceException((int)response.StatusCode, response.ReasonPhrase, status);
            }

            if (typeof(T) == typeof(byte[]))
            {
                return (T)(object)body;
            }

            if (body.Length == 0)
            {
                return default;
            }

            return typeof(T) == typeof(string) ? (T)(object)text : text.FromJson<T>();
        }
    }
}
