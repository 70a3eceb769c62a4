/*
 * Tests two caches by counting loader runs and holding loads open with gates. AsyncCache serves
 * one value: the first read loads on the caller, and once the refresh time has passed a read
 * returns the held value while one reload runs in the background; failures are retried on later
 * reads. Its static Get keeps the holder in a cache client by key. WaitToFinishMemoryCache lets
 * concurrent callers for one key share a single loader, drops entries after their lifetime or on
 * ClearCache, and passes failures to the caller without storing them. WaitUntil polls for
 * background work to finish.
 */
using Obdalor.Common.Caching;
using ServiceStack.Caching;

namespace ObdalorCommon.Tests;

public class AsyncCacheTests
{
    internal static void WaitUntil(Func<bool> condition)
    {
        // Polls every 10 ms and fails the test once ten seconds have passed.
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < until, "condition not met within 10 s");
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void ServesTheOldValueWhileOneRefreshRuns()
    {
        var loads = 0;
        // Holds the second load open, so the test can read while a refresh is running.
        var gate = new ManualResetEventSlim();
        // The loader counts its calls: the first returns v1 at once, and later ones block until
        // the gate opens; the refresh time is 500 ms.
        var cache = new AsyncCache<string>(() =>
        {
            var n = Interlocked.Increment(ref loads);
            if (n > 1)
            {
                gate.Wait();
            }
            return "v" + n;
        }, TimeSpan.FromMilliseconds(500));

        Assert.Equal("v1", cache.Data);
        Assert.Equal("v1", cache.Data);
        // Within 500 ms both reads reuse v1 without loading again.
        Assert.Equal(1, loads);

        // Past the refresh time, this read still gets v1 and starts a reload.
        Thread.Sleep(600);
        Assert.Equal("v1", cache.Data);
        // The reload is running and held by the gate; reads meanwhile return v1 and start no third
        // load.
        WaitUntil(() => loads == 2);
        Assert.Equal("v1", cache.Data);
        Assert.Equal("v1", cache.Data);
        Assert.Equal(2, loads);

        gate.Set();
        // Once released, the reload's v2 replaces the old value.
        WaitUntil(() => cache.Data == "v2");
    }

    [Fact]
    public void InitialDataIsServedUntilInvalidateStartsARefresh()
    {
        var loads = 0;
        // With initial data and no refresh time given, reading loads nothing.
        var cache = new AsyncCache<string>(() => "v" + Interlocked.Increment(ref loads), initialData: "init");

        Assert.Equal("init", cache.Data);
        Assert.Equal(0, loads);

        cache.Invalidate();
        // Invalidate starts a background reload, and the initial value is served until that reload
        // finishes.
        Assert.Equal("init", cache.Data);
        WaitUntil(() => cache.Data == "v1");
        Assert.Equal(1, loads);
    }

    [Fact]
    public void AFailedLoadIsTriedAgainOnALaterRead()
    {
        var loads = 0;
        var cache = new AsyncCache<string>(() =>
        {
            var n = Interlocked.Increment(ref loads);
            // Odd-numbered loads throw, so loads 1 and 3 fail and loads 2 and 4 return v2 and v4.
            if (n % 2 == 1)
            {
                throw new InvalidOperationException("source down");
            }
            return "v" + n;
        }, TimeSpan.FromMilliseconds(100));

        // The first load runs on the caller, so its failure reaches the caller.
        Assert.Throws<InvalidOperationException>(() => cache.Data);
        // After the failed first load, this read loads again and gets v2 straight away.
        Assert.Equal("v2", cache.Data);

        // The third load fails in the background: the old value stays and a later read refreshes again.
        Thread.Sleep(200);
        Assert.Equal("v2", cache.Data);
        WaitUntil(() => cache.Data == "v4");
    }

    [Fact]
    public void GetKeepsTheHolderInTheCacheClientForItsCacheTime()
    {
        // A memory cache client holds the AsyncCache holders by key.
        var client = new MemoryCacheClient();

        // Within 500 ms the same key returns the held value and ignores the new loader, while
        // another key gets a holder of its own.
        Assert.Equal("a", AsyncCache<string>.Get("spots", client, TimeSpan.FromMinutes(1), TimeSpan.FromMilliseconds(500), () => "a"));
        Assert.Equal("a", AsyncCache<string>.Get("spots", client, TimeSpan.FromMinutes(1), TimeSpan.FromMilliseconds(500), () => "b"));
        Assert.Equal("b", AsyncCache<string>.Get("shops", client, TimeSpan.FromMinutes(1), TimeSpan.FromMilliseconds(500), () => "b"));

        Thread.Sleep(600);
        // Past 500 ms the holder has left the client, so a new one is built with the new loader
        // and loads on the caller.
        Assert.Equal("c", AsyncCache<string>.Get("spots", client, TimeSpan.FromMinutes(1), TimeSpan.FromMilliseconds(500), () => "c"));
    }
}

public class WaitToFinishMemoryCacheTests
{
    [Fact]
    public async Task ConcurrentCallersForOneKeyWaitForASingleLoader()
    {
        var cache = new WaitToFinishMemoryCache<string>();
        var loads = 0;
        var gate = new TaskCompletionSource();
        // Twenty callers ask for one key while the loader waits on the gate.
        var callers = Enumerable.Range(0, 20).Select(_ => cache.GetOrCreateAsync("spots", async () =>
        {
            // A single run here means every caller awaited the same load.
            Interlocked.Increment(ref loads);
            await gate.Task;
            return "spots list";
        })).ToArray();

        gate.SetResult();
        Assert.All(await Task.WhenAll(callers), value => Assert.Equal("spots list", value));
        Assert.Equal(1, loads);

        // The sync form reads the same entries; another key loads on its own.
        Assert.Equal("spots list", cache.GetOrCreate("spots", () => throw new InvalidOperationException("not called")));
        Assert.Equal("shops list", cache.GetOrCreate("shops", () => "shops list"));
    }

    [Fact]
    public async Task EntriesGoAfterTheirTimeOrClearCache()
    {
        var cache = new WaitToFinishMemoryCache<string>();
        var loads = 0;
        // Every run yields a new value, so each reload shows as the next number.
        Func<Task<string>> load = () => Task.FromResult("v" + Interlocked.Increment(ref loads));

        // The entry lives 500 ms, so a second call within that time reuses v1.
        Assert.Equal("v1", await cache.GetOrCreateAsync("spots", load, TimeSpan.FromMilliseconds(500)));
        Assert.Equal("v1", await cache.GetOrCreateAsync("spots", load, TimeSpan.FromMilliseconds(500)));
        await Task.Delay(600);
        // After the entry expires the key loads anew, here with no lifetime given.
        Assert.Equal("v2", await cache.GetOrCreateAsync("spots", load));

        // ClearCache empties the entries, so the next call loads v3.
        cache.ClearCache();
        Assert.Equal("v3", await cache.GetOrCreateAsync("spots", load));
    }

    [Fact]
    public async Task AFailingLoaderReachesItsCallerAndTheNextCallerLoads()
    {
        var cache = new WaitToFinishMemoryCache<string>();

        // A failure is not cached: the caller sees the exception, and the next call runs its own
        // loader.
        await Assert.ThrowsAsync<InvalidOperationException>(() => cache.GetOrCreateAsync("spots", () => throw new InvalidOperationException("db down")));
        Assert.Equal("spots list", await cache.GetOrCreateAsync("spots", () => Task.FromResult("spots list")));

        // The sync form behaves the same with a throwing loader.
        Assert.Throws<InvalidOperationException>(() => cache.GetOrCreate("shops", () => throw new InvalidOperationException("db down")));
        Assert.Equal("shops list", cache.GetOrCreate("shops", () => "shops list"));
    }
}

// Its own class so that the minute it waits runs beside the other tests.
public class WaitToFinishMemoryCacheTimeoutTests
{
    [Fact]
    public async Task ACallerWaitingLongerThanAMinuteLoadsItself()
    {
        var cache = new WaitToFinishMemoryCache<string>();
        var slowLoad = new TaskCompletionSource<string>();
        // Not awaited: the first caller's load stays pending until slowLoad is completed.
        var first = cache.GetOrCreateAsync("spots", () => slowLoad.Task);

        var started = DateTime.UtcNow;
        // The second caller waits for the pending load, gives up after about WaitMilliseconds and
        // runs its own loader; the check allows a second of slack.
        Assert.Equal("second loader", await cache.GetOrCreateAsync("spots", () => Task.FromResult("second loader")));
        Assert.True(DateTime.UtcNow - started >= TimeSpan.FromMilliseconds(WaitToFinishMemoryCache<string>.WaitMilliseconds - 1000));

        // Completing the first load later still hands its value to its own caller.
        slowLoad.SetResult("spots list");
        Assert.Equal("spots list", await first);
        // Afterwards the key holds the late first value, not the second loader's.
        Assert.Equal("spots list", await cache.GetOrCreateAsync("spots", () => Task.FromResult("second loader")));
    }
}
