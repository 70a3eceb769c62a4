// Stand-in for ServiceStack's Service base class and its helpers (ServiceStack.dll, not served by
// NuGet here): what 006's services call. Sessions and service resolution come with the backend
// stand-in; until then they throw NotSupportedException.
using ServiceStack.Auth;
using ServiceStack.Web;

namespace ServiceStack
{
    public interface IServiceBase
    {
        IRequest Request { get; }
    }

    /// <summary>
    /// The per-user session store a service writes into (Service.SessionBag).
    /// </summary>
    public interface ISession
    {
        void Set<T>(string key, T value);
    }

    /// <summary>
    /// Marks a service method that only an authenticated session may call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true)]
    public class AuthenticateAttribute : Attribute { }

    public class Service : IServiceBase, IDisposable
    {
        public IRequest Request { get; set; }

        public IResponse Response { get; set; }

        public ISession SessionBag
        {
            get { throw HostStandIn.NotYet("Service.SessionBag"); }
        }

        public T SessionAs<T>()
        {
            throw HostStandIn.NotYet("Service.SessionAs");
        }

        public T ResolveService<T>() where T : Service
        {
            throw HostStandIn.NotYet("Service.ResolveService");
        }

        public virtual void Dispose() { }
    }

    public static class RequestExtensions
    {
        public static Task SaveSessionAsync(this IRequest request, IAuthSession session)
        {
            throw HostStandIn.NotYet("IRequest.SaveSessionAsync");
        }
    }
}

namespace ServiceStack.Logging
{
    public interface ILog
    {
        string Name { get; }
    }

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new TypeLog(type.FullName);
        }

        private sealed class TypeLog : ILog
        {
            public TypeLog(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}
