/*
 * Starts two local web apps on ports the system picks: one serves a bot address list and counts
 * its downloads, and the other runs the bot filter and the ETag middleware in front of three spot
 * endpoints. The list's address goes into an environment variable before the filtered app starts,
 * and that variable is cleared again on dispose. The tests send some requests from a socket bound
 * to a listed address and expect 403 for every method. Requests from the normal loopback address
 * show ETags on successful GETs and 304 for a matching If-None-Match.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace ObdalorCommon.Tests;

/// <summary>
/// A host pipeline as a server would build it (UseBotFilter, UseETagger, endpoints) on 127.0.0.1, and a
/// small server beside it that serves the bot address list that LANREVIK_BOT_IPS_URL points at.
/// </summary>
public sealed class WebPipeline : IAsyncLifetime
{
    /// <summary>
    /// Incremented atomically by the list endpoint; tests expect a single download across every
    /// request made in this fixture.
    /// </summary>
    public int ListDownloads;
    /// <summary>
    /// Base address of the filtered app, known only once it has started on port 0.
    /// </summary>
    public string Url;
    public HttpClient Client = new HttpClient();
    /// <summary>
    /// Serves the list; it is disposed after the app that reads it.
    /// </summary>
    private WebApplication listServer;
    private WebApplication app;

    private static async Task<WebApplication> Start(Action<WebApplication> configure)
    {
        var builder = WebApplication.CreateBuilder();
        // Logging providers are cleared to keep test output quiet.
        builder.Logging.ClearProviders();
        var web = builder.Build();
        // Port 0 lets the system pick a free port; after StartAsync, Urls holds the bound address.
        web.Urls.Add("http://127.0.0.1:0");
        // Routes and middleware are configured before StartAsync.
        configure(web);
        await web.StartAsync();
        return web;
    }

    public async Task InitializeAsync()
    {
        listServer = await Start(web => web.MapGet("/data/bot-ips-7d.txt", () =>
        {
            Interlocked.Increment(ref ListDownloads);
            return "# bot addresses seen in the last 7 days\nip_address;autonomous_system\n127.0.0.2;AS64500\n127.0.0.3;AS64501\n";
        }));
        // Set before the filtered app is started.
        Environment.SetEnvironmentVariable("LANREVIK_BOT_IPS_URL", listServer.Urls.First() + "/data/bot-ips-7d.txt");

        app = await Start(web =>
        {
            // The bot filter is added ahead of the ETagger and the endpoints.
            web.UseBotFilter();
            web.UseETagger();
            web.MapGet("/spots", (string name) => "spots near " + name);
            web.MapPost("/spots", () => "saved");
            // A 404 with a body, to show that failed responses get no tag.
            web.MapGet("/spots/missing", () => Results.NotFound("no such spot"));
        });
        Url = app.Urls.First();
    }

    public async Task DisposeAsync()
    {
        Client.Dispose();
        // The app is disposed before the list server, and then the variable is cleared so it does
        // not carry over to other tests in the process.
        await app.DisposeAsync();
        await listServer.DisposeAsync();
        Environment.SetEnvironmentVariable("LANREVIK_BOT_IPS_URL", null);
    }
}

public class WebPipelineTests : IClassFixture<WebPipeline>
{
    private readonly WebPipeline web;

    public WebPipelineTests(WebPipeline web)
    {
        this.web = web;
    }

    /// <summary>
    /// GET through the shared client from the default loopback address; If-None-Match is added
    /// without validation so lists and weak forms are sent as written.
    /// </summary>
    private Task<HttpResponseMessage> Get(string path, string ifNoneMatch = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, web.Url + path);
        if (ifNoneMatch != null)
        {
            request.Headers.TryAddWithoutValidation("If-None-Match", ifNoneMatch);
        }
        return web.Client.SendAsync(request);
    }

    [Fact]
    public async Task AListedClientAddressGets403AndTheListIsReadOnce()
    {
        // A client whose connection comes from 127.0.0.2, an address on the served list.
        using var listed = new HttpClient(new SocketsHttpHandler
        {
            ConnectCallback = async (context, token) =>
            {
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0));
                await socket.ConnectAsync(context.DnsEndPoint, token);
                return new NetworkStream(socket, true);
            }
        });

        var blocked = await listed.GetAsync(web.Url + "/spots?name=reef");
        Assert.Equal(HttpStatusCode.Forbidden, blocked.StatusCode);
        // The 403 comes with an empty body.
        Assert.Equal("", await blocked.Content.ReadAsStringAsync());

        var passed = await Get("/spots?name=reef");
        Assert.Equal(HttpStatusCode.OK, passed.StatusCode);
        Assert.Equal("spots near reef", await passed.Content.ReadAsStringAsync());

        // A POST from the listed address is blocked too.
        Assert.Equal(HttpStatusCode.Forbidden, (await listed.PostAsync(web.Url + "/spots", null)).StatusCode);
        // The count covers the whole fixture, so no other test in this class may cause another
        // download either.
        Assert.Equal(1, web.ListDownloads);
    }

    [Fact]
    public async Task GetResponsesCarryAnETagAndAMatchingIfNoneMatchGets304()
    {
        var first = await Get("/spots?name=reef");
        Assert.Equal(HttpStatusCode.OK, first.StatusCode);
        Assert.NotNull(first.Headers.ETag);

        // The tag as the header prints it, with its quotes, sent back as If-None-Match.
        var again = await Get("/spots?name=reef", first.Headers.ETag.ToString());
        Assert.Equal(HttpStatusCode.NotModified, again.StatusCode);
        // The 304 carries no body.
        Assert.Equal("", await again.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task OnlySuccessfulGetsAreTaggedAndOnlyTheirOwnTagMatches()
    {
        var reef = (await Get("/spots?name=reef")).Headers.ETag.Tag;

        // A different query sent with another response's tag gets a 200 with a tag of its own.
        var wreck = await Get("/spots?name=wreck", reef);
        Assert.Equal(HttpStatusCode.OK, wreck.StatusCode);
        Assert.NotEqual(reef, wreck.Headers.ETag.Tag);
        Assert.Equal("spots near wreck", await wreck.Content.ReadAsStringAsync());

        // A list of tags, or the tag in its weak form, matches as well.
        Assert.Equal(HttpStatusCode.NotModified, (await Get("/spots?name=reef", "\"other\", W/" + reef)).StatusCode);

        var posted = await web.Client.PostAsync(web.Url + "/spots", null);
        Assert.Equal("saved", await posted.Content.ReadAsStringAsync());
        // A POST response gets no ETag.
        Assert.Null(posted.Headers.ETag);

        var missing = await Get("/spots/missing");
        Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        Assert.Null(missing.Headers.ETag);
    }
}
