using LanreVik.Backend;
using LanreVik.ServiceModel;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

namespace DiveLogs.Tests;

/// <summary>
/// The backend stand-in on a free port of 127.0.0.1, in this process (one for all the tests: its
/// container is the host's one), and clients that send it 004's requests.
/// </summary>
public sealed class Backend : IAsyncLifetime
{
    private WebApplication app;

    public string Url { get; private set; }

    public async Task InitializeAsync()
    {
        app = await BackendHost.StartAsync("http://127.0.0.1:0");
        Url = BackendHost.Url(app);
    }

    public async Task DisposeAsync()
    {
        await app.DisposeAsync();
    }

    public JsonServiceClient Client(string bearerToken = null)
    {
        return new JsonServiceClient(Url) { BearerToken = bearerToken };
    }

    /// <summary>
    /// Registers a new address and signs in; the bearer token.
    /// </summary>
    public string SignUp(string email = null, string password = "Zeeland2024")
    {
        email ??= "diver" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@lanrevik.test";
        Client().Post(new AccountRegister { Email = email, Password = password, FirstName = "New", LastName = "Diver", DisplayName = "New Diver", Language = "en" });
        return Client().Post(new LoginRequest { UserName = email, Password = password }).BearerToken;
    }
}

[CollectionDefinition(nameof(BackendCollection))]
public class BackendCollection : ICollectionFixture<Backend>
{
}
