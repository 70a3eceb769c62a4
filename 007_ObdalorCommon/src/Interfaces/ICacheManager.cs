using System;

namespace Obdalor.Common.Interfaces;

public interface ICacheManager
{
    /// <summary>
    /// Clear on memory cache new implementation
    /// </summary>
    void FlushAll();

    /// <returns>Cache topic T</returns>
    T Get<T>(string topic, Func<T> getDataFunction, params object[] arguments);

    /// <returns>Cache topic T with expiration time in minutes</returns>
    T Get<T>(string topic, int minutesExpiration, Func<T> getDataFunction, params object[] arguments);

    /// <summary>
    /// Arguments are combined with the topic to address one entry.
    /// </summary>
    bool AddOrReplace(string topic, object data, params object[] arguments);

    /// <param name="minutesExpiration">Minutes cache backup expiration</param>
    bool AddOrReplace(string topic, object data, int minutesExpiration, params object[] arguments);

    /// <summary>
    /// Remove all cache matched precisely with arguments
    /// </summary>
    bool Remove(string topic, params object[] Arguments);
}
