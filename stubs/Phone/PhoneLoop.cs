// The stand-in phone (host of the app): its UI thread. One thread pumps a queue of work; MAUI's
// dispatcher, MainThread and async continuations run on it in order, and the phone can wait until
// the app is idle (queue empty, no delayed work, no request in flight, quiet for a moment).
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace PhoneHost;

public sealed class PhoneLoop : SynchronizationContext, IDispatcher
{
    [ThreadStatic] static PhoneLoop current;
    readonly BlockingCollection<Action> queue = new();
    readonly Thread thread;
    int busy, delayed, requests;
    long lastWork = Environment.TickCount64;
    public Action<Exception> Error = e => Console.WriteLine("! " + e);

    public PhoneLoop()
    {
        thread = new Thread(Run) { IsBackground = true, Name = "phone UI" };
        thread.Start();
    }

    public static PhoneLoop ForCurrentThread => current;
    public bool IsUiThread => Thread.CurrentThread == thread;

    void Run()
    {
        current = this;
        SetSynchronizationContext(this);
        foreach (var work in queue.GetConsumingEnumerable())
        {
            try { work(); }
            catch (Exception e) { Error(e); }
            finally { Interlocked.Decrement(ref busy); lastWork = Environment.TickCount64; }
        }
    }

    public void Post(Action work)
    {
        Interlocked.Increment(ref busy);
        lastWork = Environment.TickCount64;
        if (!queue.IsAddingCompleted) queue.Add(work);
    }

    public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));
    public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
    public override SynchronizationContext CreateCopy() => this;

    /// <summary>Runs work on the UI thread and waits for it (the finger's touches go this way).</summary>
    public T Invoke<T>(Func<T> work)
    {
        if (IsUiThread) return work();
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Post(() => { try { done.SetResult(work()); } catch (Exception e) { done.SetException(e); } });
        return done.Task.GetAwaiter().GetResult();
    }

    public void Invoke(Action work) => Invoke(() => { work(); return 0; });

    /// <summary>An HTTP request or other outside work the app waits for.</summary>
    public IDisposable Outside()
    {
        Interlocked.Increment(ref requests);
        return new Done(() => { Interlocked.Decrement(ref requests); lastWork = Environment.TickCount64; });
    }

    /// <summary>Waits until nothing is queued or in flight and the app has been quiet for settle ms.</summary>
    public bool WaitIdle(int settleMs = 100, int timeoutMs = 30000)
    {
        var end = Environment.TickCount64 + timeoutMs;
        while (Environment.TickCount64 < end)
        {
            if (busy == 0 && delayed == 0 && requests == 0 && Environment.TickCount64 - lastWork >= settleMs)
                return true;
            Thread.Sleep(10);
        }
        return false;
    }

    public void Stop() => queue.CompleteAdding();

    // IDispatcher
    public bool IsDispatchRequired => !IsUiThread;
    public bool Dispatch(Action action) { Post(action); return true; }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Interlocked.Increment(ref delayed);
        Task.Delay(delay).ContinueWith(_ => { Post(action); Interlocked.Decrement(ref delayed); });
        return true;
    }

    public IDispatcherTimer CreateTimer() => new Timer(this);

    sealed class Done(Action end) : IDisposable
    {
        int ended;
        public void Dispose() { if (Interlocked.Exchange(ref ended, 1) == 0) end(); }
    }

    sealed class Timer(PhoneLoop loop) : IDispatcherTimer
    {
        System.Threading.Timer timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new System.Threading.Timer(_ => loop.Post(() =>
            {
                if (timer == null) return;
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop() { timer?.Dispose(); timer = null; }
    }
}

/// <summary>MAUI asks this for the dispatcher of a thread: the phone's UI thread has one.</summary>
sealed class PhoneDispatcherProvider : IDispatcherProvider
{
    public static readonly PhoneDispatcherProvider Instance = new();
    public IDispatcher GetForCurrentThread() => PhoneLoop.ForCurrentThread;
}
