using System.Security.Cryptography;
using Microsoft.AspNetCore.Http;
using Microsoft.Net.Http.Headers;

/// <summary>
/// Gives each successful GET response an ETag made from a hash of its body; a request whose
/// If-None-Match holds that tag gets 304 Not Modified without the body.
/// </summary>
public class ETagMiddleware
{
    private readonly RequestDelegate next;

    public ETagMiddleware(RequestDelegate next)
    {
        this.next = next;
    }

    public async Task InvokeAsync(HttpContext context)
    {
        if (!HttpMethods.IsGet(context.Request.Method))
        {
            await next(context);
            return;
        }

        var originalBody = context.Response.Body;
        using (var buffer = new MemoryStream())
        {
            context.Response.Body = buffer;
            try
            {
                await next(context);
            }
            finally
            {
                context.Response.Body = originalBody;
            }

            if (context.Response.StatusCode == StatusCodes.Status200OK && !context.Response.Headers.ContainsKey("ETag"))
            {
                var etag = new EntityTagHeaderValue("\"" + Convert.ToBase64String(SHA256.HashData(buffer.ToArray())) + "\"");
                context.Response.Headers["ETag"] = etag.ToString();
                // If-None-Match may list several tags and compares weakly (RFC 9110 13.1.2).
                if (context.Request.GetTypedHeaders().IfNoneMatch.Any(tag => tag.Equals(EntityTagHeaderValue.Any) || tag.Compare(etag, false)))
                {
                    context.Response.StatusCode = StatusCodes.Status304NotModified;
                    context.Response.ContentLength = null;
                    return;
                }
            }

            buffer.Position = 0;
            await buffer.CopyToAsync(originalBody);
        }
    }
}
