/*
 * Rejects any request whose remote IP appears in a downloaded list by answering 403 with an empty
 * body, without calling the rest of the pipeline. Requests that have no remote address pass
 * through unchecked. The list is fetched over HTTP, parsed and held in a static cache under one
 * fixed key, so all middleware instances share it. The constructor starts a fetch in the
 * background so that the first request is less likely to wait for it. UseBotFilter registers the
 * middleware.
 */
using Obdalor.Common.Caching;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public class BotFilterMiddleware
{
    private readonly RequestDelegate _next;

    public BotFilterMiddleware(RequestDelegate next)
    {
        _next = next;
        // The returned task is discarded; InvokeAsync goes through the same cache key, so a
        // request that arrives before this finishes still gets the list from it.
        _ = Task.Run(() => GetBotIPs());
    }

    public async Task InvokeAsync(HttpContext context)
    {
        var remoteIp = context.Connection.RemoteIpAddress;
        var response = context.Response;
        if (remoteIp != null)
        {
            var ip = remoteIp.ToString();
            if (await IsBadBotIp(ip).ConfigureAwait(false))
            {
                response.StatusCode = (int)HttpStatusCode.Forbidden;
                response.ContentLength = 0;
                return;
            }
        }

        await _next(context).ConfigureAwait(false);
    }

    private static readonly WaitToFinishMemoryCache<List<string>> botIPsCache = new WaitToFinishMemoryCache<List<string>>();

    private static async Task<List<string>> GetBotIPs()
    {
        const string cacheKey = "bot-ips-7d";

        // The download runs only through this factory, and the four-hour span is handed to the
        // shared static cache along with the fixed key.
        var result = await botIPsCache.GetOrCreateAsync(cacheKey, async () =>
        {
            return await DownloadBitIPsList().ConfigureAwait(false);
        }, TimeSpan.FromHours(4));

        return result;
    }

    private static HttpClient httpClient = new HttpClient();
    private static async Task<List<string>> DownloadBitIPsList()
    {       
        List<string> result = new List<string>();
        try
        {
            var text = string.Empty;
            // The setting LANREVIK_BOT_IPS_URL names where the list is read; without it, the published list.
            var url = Environment.GetEnvironmentVariable("LANREVIK_BOT_IPS_URL") ?? "https://botlist.example/data/bot-ips-7d.txt";
            using (HttpResponseMessage response = await httpClient.GetAsync(url).ConfigureAwait(false))
            using (HttpContent content = response.Content)
            {
                text = await content.ReadAsStringAsync().ConfigureAwait(false);
            }

            string[] lines = text.Split('\n');

            bool headersFound = false;
            foreach (string line in lines)
            {
                if (!headersFound)
                {
                    if (line.Equals("ip_address;autonomous_system"))
                        headersFound = true;
                }
                else
                {
                    string[] parts = line.Split(';');
                    result.Add(parts[0]);
                }
            }

            result.Sort();

        }
        catch (Exception e)
        {
            // Any failure is only logged, and whatever was collected so far is returned, so a
            // failed download lets requests through instead of throwing into the pipeline.
            Console.Error.WriteLine(e.Message);
        }

        return result;
    }

    private async Task<bool> IsBadBotIp(string ip)
    {
        var botIPs = await GetBotIPs().ConfigureAwait(false);
        // This is an exact ordinal string match against remoteIp.ToString(), so list entries must
        // use the same text form as the address.
        return botIPs.Contains(ip);
    }
}

public static class ApplicationBuilderExtensions_BotFilter
{
    public static void UseBotFilter(this IApplicationBuilder app)
    {
        app.UseMiddleware<BotFilterMiddleware>();
    }
}
