// Part of the backend stand-in (stubs/Backend, see README): stands in for the app's API server, put together.
using LanreVik.Backend.BackOffice;
using LanreVik.Backend.Data;
using LanreVik.Backend.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using RALLAVIA.Common;
using RALLAVIA.Common.Interfaces;
using RALLAVIA.Common.Repositories;
using RALLAVIA.Common.ServiceClients;
using RALLAVIA.Common.Services;
using ServiceStack;
using ServiceStack.Caching;
using ServiceStack.Host;

namespace LanreVik.Backend
{
    /// <summary>
    /// Puts the backend together: the container that 006 resolves from, the back office it talks to
    /// (in this process), the stores loaded from the seed file, and the services on their routes.
    /// </summary>
    public static class BackendHost
    {
        /// <summary>
        /// Starts the backend on the URL (port 0 takes a free port); the CDN addresses it hands out
        /// point at where it really listens.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string url)
        {
            var seed = Seed.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var container = HostContext.Container;
            container.Register<ICacheClient>(new MemoryCacheClient());
            container.Register<ILocalCacheClient>(new LocalCacheClient());
            container.Register(new BackOfficeStore(seed.Addresses));
            var store = new LanreVikStore(seed);
            container.Register(store);

            container.Register<IJsonBackendServiceClient>(new BackOfficeClient(new ServiceController(typeof(BackOfficeService))));
            var cdn = new CDNServiceClient();
            container.Register<ICDNServiceClient>(cdn);
            var customers = new CustomerAuthRepository();
            container.AutoWire(customers);
            container.Register<ICustomerAuthRepository>(customers);
            var validation = new ValidationRepository();
            container.AutoWire(validation);
            container.Register<IValidationRepository>(validation);
            HostContext.SessionFactory = () => new UserSession();

            // The LanreVik services come first: where 004 and 006 declare the same route, 004's
            // request (the shape the app reads) is answered, through 006's service.
            var lanreVikServices = typeof(BackendHost).Assembly.GetTypes()
                .Where(t => t.Namespace == typeof(AccountService).Namespace && typeof(Service).IsAssignableFrom(t))
                .OrderBy(t => t.Name);
            var controller = new ServiceController(lanreVikServices
                .Concat(new[] { typeof(AcccountService), typeof(ValidateService), typeof(AuthenticateService) }).ToArray());

            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            app.Urls.Add(url);
            app.Run(context => ServiceStackHandler.Handle(context, controller));
            await app.StartAsync();

            store.CdnUrl = Url(app);
            cdn.BaseUri = store.CdnUrl;
            return app;
        }

        /// <summary>
        /// Where the backend listens, ending in a slash.
        /// </summary>
        public static string Url(WebApplication app)
        {
            var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return address.TrimEnd('/') + "/";
        }

        private sealed class LocalCacheClient : MemoryCacheClient, ILocalCacheClient { }

        private sealed class BackOfficeClient : InProcessServiceClient, IJsonBackendServiceClient
        {
            public BackOfficeClient(ServiceController backOffice) : base(backOffice) { }
        }
    }
}