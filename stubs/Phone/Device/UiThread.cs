// Stand-in for what a phone gives the app to run on: one UI thread with its SynchronizationContext
// and the MAUI dispatcher over it.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace LanreVik.Phone;

/// <summary>
/// One thread that runs posted work in order, as a UI thread does. Run hands it work and waits
/// for it; WaitIdle waits until nothing is queued or running. An exception that escapes posted
/// work (an async void handler that throws) would end the app on a phone; here it is kept in
/// Unhandled for the host to report.
/// </summary>
public sealed class UiThread : SynchronizationContext, IDisposable
{
    private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new();
    private readonly Thread thread;
    private int busy;

    public ConcurrentQueue<Exception> Unhandled { get; } = new();

    public UiThread()
    {
        thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
        thread.Start();
    }

    public bool IsCurrent => Thread.CurrentThread == thread;

    public override void Post(SendOrPostCallback d, object state)
    {
        Interlocked.Increment(ref busy);
        try
        {
            queue.Add((d, state));
        }
        catch (InvalidOperationException)
        {
            // The thread has ended, as an app's does when it is closed: what comes late is dropped.
            Interlocked.Decrement(ref busy);
        }
    }

    public override void Send(SendOrPostCallback d, object state)
    {
        if (IsCurrent)
        {
            d(state);
            return;
        }
        Run(() => { d(state); return Task.CompletedTask; }).GetAwaiter().GetResult();
    }

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>
    /// Runs the action on the UI thread as the platform calls into the app (not inside an async
    /// method, so what it sets on the thread, such as its culture, stays) and waits for it.
    /// </summary>
    public void Invoke(Action action)
    {
        if (IsCurrent)
        {
            action();
            return;
        }
        Exception fault = null;
        using var done = new ManualResetEventSlim();
        Post(_ =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                fault = e;
            }
            finally
            {
                done.Set();
            }
        }, null);
        done.Wait();
        if (fault != null)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(fault).Throw();
        }
    }

    /// <summary>
    /// Runs the work on the UI thread; the task ends when the work and what it awaits end.
    /// </summary>
    public Task Run(Func<Task> work)
    {
        var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Post(async _ =>
        {
            try
            {
                await work();
                done.SetResult();
            }
            catch (Exception e)
            {
                done.SetException(e);
            }
        }, null);
        return done.Task;
    }

    /// <summary>
    /// Waits until the UI thread has had nothing to do for a moment, or the timeout passes.
    /// </summary>
    public bool WaitIdle(TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        var quietSince = DateTime.UtcNow;
        while (DateTime.UtcNow < end)
        {
            if (Volatile.Read(ref busy) > 0)
            {
                quietSince = DateTime.UtcNow;
            }
            else if (DateTime.UtcNow - quietSince > TimeSpan.FromMilliseconds(200))
            {
                return true;
            }
            Thread.Sleep(10);
        }
        return false;
    }

    private void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var (callback, state) in queue.GetConsumingEnumerable())
        {
            try
            {
                callback(state);
            }
            catch (Exception e)
            {
                Unhandled.Enqueue(e);
            }
            finally
            {
                Interlocked.Decrement(ref busy);
            }
        }
    }

    public void Dispose() => queue.CompleteAdding();
}

/// <summary>
/// MAUI's dispatcher over the UI thread; every thread gets it, as on a phone with one UI thread.
/// </summary>
public sealed class UiDispatcher : IDispatcher, IDispatcherProvider
{
    private readonly UiThread ui;

    public UiDispatcher(UiThread ui) => this.ui = ui;

    public bool IsDispatchRequired => !ui.IsCurrent;

    public IDispatcher GetForCurrentThread() => this;

    public bool Dispatch(Action action)
    {
        ui.Post(_ => action(), null);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    private sealed class UiTimer : IDispatcherTimer
    {
        private readonly UiDispatcher dispatcher;
        private Timer timer;

        public UiTimer(UiDispatcher dispatcher) => this.dispatcher = dispatcher;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;

        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new Timer(_ => dispatcher.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }

        private void OnTick()
        {
            if (!IsRepeating)
            {
                Stop();
            }
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
