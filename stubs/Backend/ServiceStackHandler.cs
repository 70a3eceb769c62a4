// The ASP.NET Core end of the ServiceStack host stand-in (ServiceStack's AppHost for ASP.NET Core
// is not served by NuGet here): every HTTP request goes to the route the ServiceController finds
// for its verb and path. The request DTO is read from the JSON body or the form, then the query
// string, then the path's variables; the answer goes back as JSON (a string or bytes as they are,
// nothing as 204), an error as {"ResponseStatus":{...}} with the status ServiceStack would use.
using Microsoft.AspNetCore.Http;
using ServiceStack;
using ServiceStack.Host;
using ServiceStack.Text;

namespace LanreVik.Backend
{
    public static class ServiceStackHandler
    {
        public static async Task Handle(HttpContext context, ServiceController controller)
        {
            var request = new BasicRequest
            {
                Verb = context.Request.Method,
                PathInfo = context.Request.Path.Value,
                RemoteIp = context.Connection.RemoteIpAddress?.ToString(),
                UserHostAddress = context.Connection.RemoteIpAddress?.ToString(),
            };
            foreach (var header in context.Request.Headers)
            {
                request.Headers[header.Key] = header.Value.ToString();
            }

            var response = new BasicResponse();
            object result;
            try
            {
                var route = controller.FindRoute(request.Verb, request.PathInfo, out var variables)
                    ?? throw HttpError.NotFound("No route takes " + request.Verb + " " + request.PathInfo + ".");
                var requestDto = await Bind(context, request, route.RequestType, variables);
                result = await controller.ExecuteAsync(requestDto, request, response);
            }
            catch (Exception ex)
            {
                response.StatusCode = ServiceController.ToStatusCode(ex);
                result = new ErrorResponse { ResponseStatus = ServiceController.ToResponseStatus(ex) };
                if (response.StatusCode >= 500)
                {
                    Console.Error.WriteLine(request.Verb + " " + request.PathInfo + ": " + ex);
                }
            }

            context.Response.StatusCode = response.StatusCode;
            foreach (string name in response.Headers)
            {
                context.Response.Headers[name] = response.Headers[name];
            }

            switch (result)
            {
                case null when response.IsClosed:
                    return;
                case null:
                    context.Response.StatusCode = StatusCodes.Status204NoContent;
                    return;
                case string text:
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    await context.Response.WriteAsync(text);
                    return;
                case byte[] bytes:
                    context.Response.ContentType = "application/octet-stream";
                    await context.Response.Body.WriteAsync(bytes);
                    return;
                // Every other answer goes out as JSON here, whatever the Accept header or a
                // ?format= parameter asks for; ServiceStack's own host picks the format from
                // those, such as JSON, XML or CSV.
                default:
                    context.Response.ContentType = "application/json; charset=utf-8";
                    await context.Response.WriteAsync(JsonSerializer.SerializeToString(result, result.GetType()));
                    return;
            }
        }

        private static async Task<object> Bind(HttpContext context, BasicRequest request, Type requestType, Dictionary<string, string> variables)
        {
            object requestDto = null;
            if (context.Request.HasFormContentType)
            {
                var form = await context.Request.ReadFormAsync();
                requestDto = Activator.CreateInstance(requestType);
                Apply(requestDto, form.Select(f => new KeyValuePair<string, string>(f.Key, f.Value.ToString())));
                request.Files = form.Files.Select(f => (ServiceStack.Web.IHttpFile)new HttpFile
                {
                    Name = f.Name,
                    FileName = f.FileName,
                    ContentLength = f.Length,
                    ContentType = f.ContentType,
                    InputStream = f.OpenReadStream(),
                }).ToArray();
            }
            else
            {
                // A non-form body is always read as JSON here, whatever its Content-Type says;
                // ServiceStack's own host reads the body in the format its Content-Type names.
                var body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                if (!string.IsNullOrWhiteSpace(body))
                {
                    requestDto = JsonSerializer.DeserializeFromString(body, requestType);
                }
            }

            requestDto ??= Activator.CreateInstance(requestType);
            Apply(requestDto, context.Request.Query.Select(q => new KeyValuePair<string, string>(q.Key, q.Value.ToString())));
            Apply(requestDto, variables);
            return requestDto;
        }

        /// <summary>
        /// Sets the request's properties named by the values (any letter case); a value that does
        /// not fit its property is a bad request.
        /// </summary>
        private static void Apply(object requestDto, IEnumerable<KeyValuePair<string, string>> values)
        {
            foreach (var value in values)
            {
                var property = ValueText.Property(requestDto.GetType(), value.Key);
                if (property == null || !property.CanWrite)
                {
                    continue;
                }

                try
                {
                    property.SetValue(requestDto, ValueText.FromText(value.Value, property.PropertyType));
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException || ex is InvalidCastException)
                {
                    throw new ArgumentException("'" + value.Value + "' is not a value for " + property.Name + ".");
                }
            }
        }
    }
}
