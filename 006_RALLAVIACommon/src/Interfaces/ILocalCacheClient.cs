using ServiceStack.Caching;

namespace RALLAVIA.Common.Interfaces
{
    /// <summary>
    /// A cache kept in this process, apart from any shared cache.
    /// </summary>
    public interface ILocalCacheClient : ICacheClient
    {
    }
}
