// Stand-in for ServiceStack's cache client types (not served by NuGet here).
using System.Collections.Concurrent;

namespace ServiceStack.Caching
{
    /// <summary>
    /// This stub has three members; ServiceStack's ICacheClient also has Add, Replace, Increment,
    /// Decrement and FlushAll.
    /// </summary>
    public interface ICacheClient
    {
        T Get<T>(string key);

        bool Set<T>(string key, T value, TimeSpan expiresIn);

        bool Remove(string key);
    }

    /// <summary>
    /// Keeps entries in this process until they expire.
    /// </summary>
    public class MemoryCacheClient : ICacheClient
    {
        private readonly ConcurrentDictionary<string, (object Value, DateTime ExpiresAt)> entries = new();

        public T Get<T>(string key)
        {
            if (entries.TryGetValue(key, out var entry))
            {
                if (entry.ExpiresAt > DateTime.UtcNow)
                {
                    return (T)entry.Value;
                }

                entries.TryRemove(key, out _);
            }

            return default;
        }

        public bool Set<T>(string key, T value, TimeSpan expiresIn)
        {
            entries[key] = (value, DateTime.UtcNow.Add(expiresIn));
            return true;
        }

        public bool Remove(string key)
        {
            return entries.TryRemove(key, out _);
        }
    }
}

namespace ServiceStack.Messaging
{
    /// <summary>
    /// This stub is empty, unlike ServiceStack's IMessage&lt;T&gt;, which exposes the message body.
    /// </summary>
    public interface IMessage<T>
    {
    }
}

namespace ServiceStack
{
    public static class UrnId
    {
        /// <summary>
        /// ("A.B", "GetAll") gives "urn:A.B:GetAll".
        /// </summary>
        public static string CreateWithParts(string objectTypeName, params string[] keyParts)
        {
            return "urn:" + objectTypeName + ":" + string.Join(":", keyParts);
        }
    }
}
