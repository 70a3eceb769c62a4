// Stand-in for ServiceStack's Service base class and its session helpers (ServiceStack.dll, not
// served by NuGet here): what 006's services and the backend's services call. A session is kept in
// HostContext.Cache under its id, and a request finds it again by the bearer token it carries
// (the token is the session id).
using System.Security.Cryptography;
using ServiceStack.Auth;
using ServiceStack.Web;

namespace ServiceStack
{
    public interface IServiceBase
    {
    }

    /// <summary>
    /// The per-user session store a service writes into (Service.SessionBag).
    /// </summary>
    public interface ISession
    {
        void Set<T>(string key, T value);
    }

    /// <summary>
    /// Marks a service (or one of its methods) that only an authenticated session may call; the
    /// host answers 401 to anyone else.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true)]
    public class AuthenticateAttribute : Attribute { }

    public class Service : IServiceBase, IDisposable
    {
        public IRequest Request { get; set; }

        public IResponse Response { get; set; }

        public ISession SessionBag
        {
            get { return new CacheSessionBag(Request.GetSession().Id); }
        }

        /// <summary>
        /// The request's session (a new, unauthenticated one when it carries no valid token).
        /// </summary>
        public T SessionAs<T>()
        {
            var session = Request.GetSession();
            return session is T typed ? typed : session.ConvertTo<T>();
        }

        /// <summary>
        /// Another service, made for this same request with the container's values filled in.
        /// </summary>
        public T ResolveService<T>() where T : Service
        {
            var service = (T)Activator.CreateInstance(typeof(T));
            service.Request = Request;
            service.Response = Response;
            HostContext.Container.AutoWire(service);
            return service;
        }

        public virtual void Dispose() { }

        private sealed class CacheSessionBag : ISession
        {
            private readonly string sessionId;

            public CacheSessionBag(string sessionId)
            {
                this.sessionId = sessionId;
            }

            public void Set<T>(string key, T value)
            {
                HostContext.Cache.Set("urn:sessionbag:" + sessionId + ":" + key, value, HostContext.SessionExpiry);
            }
        }
    }

    public static class RequestExtensions
    {
        private const string SessionItem = "__session";

        private static string SessionKey(string sessionId)
        {
            return "urn:iauthsession:" + sessionId;
        }

        /// <summary>
        /// The token of an "Authorization: Bearer ..." header, or null.
        /// </summary>
        public static string GetBearerToken(this IRequest request)
        {
            var authorization = request.Headers["Authorization"];
            if (authorization != null && authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return authorization.Substring("Bearer ".Length).Trim();
            }

            return null;
        }

        /// <summary>
        /// The session the request's bearer token names; without one, a new session from
        /// HostContext.SessionFactory (OnCreated called), kept for the rest of the request.
        /// </summary>
        public static IAuthSession GetSession(this IRequest request)
        {
            if (request.Items.TryGetValue(SessionItem, out var cached))
            {
                return (IAuthSession)cached;
            }

            var token = request.GetBearerToken();
            var session = token == null ? null : HostContext.Cache.Get<IAuthSession>(SessionKey(token));
            if (session == null)
            {
                session = HostContext.SessionFactory();
                session.Id = SessionExtensions.CreateRandomSessionId();
                (session as AuthUserSession)?.OnCreated(request);
            }

            request.Items[SessionItem] = session;
            return session;
        }

        public static Task SaveSessionAsync(this IRequest request, IAuthSession session)
        {
            HostContext.Cache.Set(SessionKey(session.Id), session, HostContext.SessionExpiry);
            request.Items[SessionItem] = session;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Ends the request's session: its token no longer finds it.
        /// </summary>
        public static void RemoveSession(this IRequest request)
        {
            HostContext.Cache.Remove(SessionKey(request.GetSession().Id));
            request.Items.Remove(SessionItem);
        }
    }

    public static class SessionExtensions
    {
        /// <summary>
        /// 24 random bytes, URL-safe base64: the session id, handed out as the bearer token.
        /// </summary>
        public static string CreateRandomSessionId()
        {
            return Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)).Replace('+', '-').Replace('/', '_');
        }
    }
}

namespace ServiceStack.Logging
{
    public interface ILog
    {
    }

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new TypeLog();
        }

        private sealed class TypeLog : ILog
        {
        }
    }
}
