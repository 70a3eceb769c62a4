using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Obdalor.Common.Caching;

/// <summary>
/// Memory cache in which concurrent callers for a missing key wait for one loader rather than all
/// loading.
/// </summary>
public sealed class WaitToFinishMemoryCache<T>
{
    /// <summary>
    /// One minute: the longest a caller waits for another loader of the same key.
    /// </summary>
    public const int WaitMilliseconds = 1 * 60 * 1000;

    private MemoryCache _cache = new MemoryCache(new MemoryCacheOptions());
    private ConcurrentDictionary<object, SemaphoreSlim> _locks = new ConcurrentDictionary<object, SemaphoreSlim>();
    private TimeSpan DefaultTimeSpan = TimeSpan.FromMinutes(15);
    public void ClearCache()
    {
        // The swap is atomic so readers always see a usable cache; the old instance is disposed
        // after the swap.
        var oldCache = Interlocked.Exchange(ref _cache, new MemoryCache(new MemoryCacheOptions()));
        oldCache?.Dispose();
    }

    public async Task<T> GetOrCreateAsync(object key, Func<Task<T>> createItem, TimeSpan? timeSpan = null)
    {
        if (!_cache.TryGetValue(key, out T cacheEntry))// Look for cache key.
        {
            // One semaphore per key lets different keys load in parallel.
            SemaphoreSlim mylock = _locks.GetOrAdd(key, new SemaphoreSlim(1, 1));

            //wait to finish waiting thread
            if (await mylock.WaitAsync(WaitMilliseconds).ConfigureAwait(false))
            {
                try
                {
                    // Rechecked because the previous holder of the lock may have just filled the
                    // cache.
                    if (!_cache.TryGetValue(key, out cacheEntry))
                    {
                        // Key not in cache, so get data.
                        cacheEntry = await createItem().ConfigureAwait(false);

                        // Save data in cache.
                        _cache.Set(key, cacheEntry, timeSpan ?? DefaultTimeSpan);
                    }
                }
                finally
                {
                    mylock.Release();
                    // The semaphore is dropped after use so that the dictionary does not grow with
                    // every key ever requested.
                    _locks.TryRemove(key, out mylock);
                }
            }
            else
            {
                // The other loader took too long, so this caller loads the item itself.
                cacheEntry = await createItem().ConfigureAwait(false);
            }
        }
        return cacheEntry;
    }

    public T GetOrCreate(object key, Func<T> createItem, TimeSpan? timeSpan = null)
    {
        if (!_cache.TryGetValue(key, out T cacheEntry))// Look for cache key.
        {
            SemaphoreSlim mylock = _locks.GetOrAdd(key, new SemaphoreSlim(1, 1));

            //wait to finish waiting thread
            if (mylock.Wait(WaitMilliseconds))
            {
                try
                {
                    if (!_cache.TryGetValue(key, out cacheEntry))
                    {
                        // Key not in cache, so get data.
                        cacheEntry = createItem();

                        // Save data in cache.

                        _cache.Set(key, cacheEntry, timeSpan ?? DefaultTimeSpan);
                    }
                }
                finally
                {
                    mylock.Release();
                    _locks.TryRemove(key, out mylock);
                }
            }
            else
            {
                // The other loader took too long, so this caller loads the item itself.
                cacheEntry = createItem();
            }
        }
        return cacheEntry;
    }

}
