// Stand-in for ServiceStack's host context and its Funq container (ServiceStack.dll, not served by
// NuGet here): the container that the services, repositories and validators resolve from, and the
// host's session settings.
using System.Collections.Concurrent;
using System.Reflection;
using ServiceStack.Auth;
using ServiceStack.Caching;

namespace Funq
{
    /// <summary>
    /// Holds one instance per registered type; the host (or a test) registers, callers resolve.
    /// </summary>
    public class Container
    {
        private readonly ConcurrentDictionary<Type, object> instances = new();

        public void Register<T>(T instance)
        {
            instances[typeof(T)] = instance;
        }

        public T Resolve<T>()
        {
            if (!instances.TryGetValue(typeof(T), out var instance))
            {
                throw new InvalidOperationException("No " + typeof(T).FullName + " is registered in the host container.");
            }

            return (T)instance;
        }

        public T TryResolve<T>()
        {
            return (T)TryResolve(typeof(T));
        }

        public object TryResolve(Type type)
        {
            return instances.TryGetValue(type, out var instance) ? instance : null;
        }

        /// <summary>
        /// Fills the instance's public settable properties that are still empty and whose type is
        /// registered, as the host does for every service it makes.
        /// </summary>
        public void AutoWire(object instance)
        {
            foreach (var property in instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0 || property.GetValue(instance) != null)
                {
                    continue;
                }

                var registered = TryResolve(property.PropertyType);
                if (registered != null)
                {
                    property.SetValue(instance, registered);
                }
            }
        }
    }
}

namespace ServiceStack
{
    public static class HostContext
    {
        private static readonly ICacheClient DefaultCache = new MemoryCacheClient();

        public static Funq.Container Container { get; } = new Funq.Container();

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        /// <summary>
        /// Makes the session of a request that has none yet; the host sets its own session type.
        /// </summary>
        public static Func<IAuthSession> SessionFactory { get; set; } = () => new AuthUserSession();

        /// <summary>
        /// How long a saved session lives without being saved again.
        /// </summary>
        public static TimeSpan SessionExpiry { get; set; } = TimeSpan.FromDays(14);

        /// <summary>
        /// Where sessions are kept: the registered cache client, else one in this process.
        /// </summary>
        public static ICacheClient Cache
        {
            get { return Container.TryResolve<ICacheClient>() ?? DefaultCache; }
        }
    }

    public static class ObjectExtensions
    {
        public static T ThrowIfNull<T>(this T obj, string varName)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(varName ?? "object");
            }

            return obj;
        }
    }
}
