using Microsoft.Extensions.Caching.Memory;
using ServiceStack.Caching;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Obdalor.Common.Caching;

/// <summary>
/// AsyncCache's goal is to return an object from the cache without waiting (unless the object has not been initialized).
/// It achieves this by:
///  - ensuring that the cached object is always queried from the memory (by its key).
///  - asynchronously refreshing it when its life time expires.
///  - doing lazy loading when the object is not in the cache yet.
/// </summary>
public class AsyncCache<T> where T : class
{
    readonly Func<T> GetData;

    /// <summary>
    /// Lifetime defaults to 10 minutes; passing initialData skips the first blocking load and
    /// starts the clock now.
    /// </summary>
    public AsyncCache(Func<T> getData, TimeSpan? lifeTime = null, T initialData = null)
    {
        this.GetData = getData;

        this.lifeTime = lifeTime ?? TimeSpan.FromMinutes(10);

        if (initialData != null)
        {
            InMemoryData = initialData;
            CurrentState = State.OnLine;
            RefreshedOn = DateTime.UtcNow;
        }
    }

    volatile State CurrentState;
    readonly TimeSpan lifeTime;
    /// <summary>
    /// All state changes happen under this lock; readers of OnLine and Refreshing never take it.
    /// </summary>
    volatile object StateLock = new object();
    DateTime RefreshedOn = DateTime.MinValue;

    enum State
    {
        Empty,
        OnLine,
        Refreshing
    }

    T InMemoryData { get; set; }

    public T Data 
    {
        get
        {
            // There are three possible situations.
            switch (CurrentState)
            {
                // 1) If the cache has never been initialized yet, build it and return the instance.
                case State.Empty:
                    // Double-checked so that only the first caller runs GetData; others wait on
                    // the lock and then read the loaded value.
                    lock (StateLock)
                    {
                        if (CurrentState == State.Empty)
                        {
                            InMemoryData = GetData();
                            RefreshedOn = DateTime.UtcNow;
                            CurrentState = State.OnLine;
                        }

                        return InMemoryData;
                    }

                case State.OnLine:
                    // 2) If more time than CacheLifeTime has ellapsed, change status to Refreshed and refresh data.
                    if (DateTime.UtcNow - RefreshedOn > lifeTime)
                    {
                        lock (StateLock)
                        {
                            if (CurrentState == State.OnLine)
                            {
                                CurrentState = State.Refreshing;
                                // Refresh runs off the caller's thread; until it finishes, callers
                                // get the old data.
                                Task.Factory.StartNew(Refresh);
                            }
                        }
                    }
                    // 3) In the time between the state is being Refreshed, return the instance in memory. Since it is refreshed, this value is always consistent.
                    return InMemoryData;
                default:
                    // If the state is Refreshing, return in-memory instance.
                    return InMemoryData;
            }
        }
    }

    /// <summary>
    /// GetData runs outside the lock so readers are not blocked; the result is swapped in together
    /// with the new time and state.
    /// </summary>
    void Refresh()
    {
        T data;
        try
        {
            data = GetData();
        }
        catch
        {
            // A failed refresh keeps the old data and leaves the next read to start another one.
            lock (StateLock)
            {
                CurrentState = State.OnLine;
            }
            throw;
        }
        lock (StateLock)
        {
            RefreshedOn = DateTime.UtcNow;
            CurrentState = State.OnLine;
            InMemoryData = data;
        }
    }

    /// <summary>
    /// Marks the data as expired without clearing it: the next read still returns the old value and
    /// starts a background refresh.
    /// </summary>
    public void Invalidate()
    {
        lock (StateLock)
        {
            RefreshedOn = DateTime.MinValue;
            CurrentState = State.OnLine;
        }
    }

    public static T Get(string cacheKey, ICacheClient cacheClient, Func<T> getData)
    {
        // Defaults: data is refreshed after 5 seconds, and the holder itself stays in the cache
        // client for 10 minutes.
        return Get(
            cacheKey, 
            cacheClient, 
            System.TimeSpan.FromSeconds(5), 
            System.TimeSpan.FromMinutes(10), 
            getData);
    }

    public static T Get(string cacheKey, ICacheClient cacheClient, System.TimeSpan lifeTime, System.TimeSpan cacheTime, Func<T> getData)
    {
        var c = cacheClient.Get<AsyncCache<T>>(cacheKey);

        if (c == null)
        {
            // Locking on the delegate serializes creation only among callers that pass the same
            // delegate instance.
            lock (getData)
            {
                c = cacheClient.Get<AsyncCache<T>>(cacheKey);
                if (c == null)
                {
                    // The holder is stored with cacheTime; once the cache client drops it, the
                    // next call builds a new one and loads synchronously again.
                    c = new AsyncCache<T>(getData, lifeTime); 
                    cacheClient.Set(cacheKey, c, cacheTime);
                }
            }
        }

        return c.Data;
    }


}
