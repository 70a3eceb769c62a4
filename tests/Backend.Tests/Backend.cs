using LanreVik.Backend;
using LanreVik.Backend.BackOffice;
using LanreVik.ServiceModel;
using Microsoft.AspNetCore.Builder;
using ServiceStack;

namespace Backend.Tests;

/// <summary>
/// The backend stand-in on a free port of 127.0.0.1, in this process, and clients that send it
/// 004's requests as the app's DGBackendService does.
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

    public static string NewEmail()
    {
        return "diver" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@lanrevik.test";
    }

    /// <summary>
    /// Registers the address and signs in; the bearer token.
    /// </summary>
    public string SignUp(string email, string password = "Zeeland2024")
    {
        Register(email, password);
        return Client().Post(new LoginRequest { UserName = email, Password = password }).BearerToken;
    }

    public AccountRegisterResponse Register(string email, string password)
    {
        return Client().Post(new AccountRegister { Email = email, Password = password, FirstName = "New", LastName = "Diver", Language = "en" });
    }

    /// <summary>
    /// What the password reset mail would carry, read from the back office's store.
    /// </summary>
    public static string ResetKey(string email)
    {
        return HostContext.Resolve<BackOfficeStore>().Locked(customers => customers.Single(c => c.Customer.Email == email).Customer.PasswordResetKey);
    }
}
