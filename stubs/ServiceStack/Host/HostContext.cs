// Stand-in for ServiceStack's host context and its Funq container (ServiceStack.dll, not served by
// NuGet here): the container that the services, repositories and validators resolve from.
using System.Collections.Concurrent;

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
    }
}

namespace ServiceStack
{
    public static class HostContext
    {
        public static Funq.Container Container { get; } = new Funq.Container();

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }
    }

    /// <summary>
    /// Members of the ServiceStack host whose working bodies come with the backend stand-in.
    /// </summary>
    internal static class HostStandIn
    {
        public static NotSupportedException NotYet(string member)
        {
            return new NotSupportedException(member + " is not there yet: it comes with the backend stand-in (stubs/Backend).");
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
