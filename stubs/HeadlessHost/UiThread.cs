// Part of the stand-in for the phone: the app's single UI thread and its dispatcher.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace WELNOVEX.HeadlessHost;

/// <summary>
/// One thread runs every UI action in order; async view-model code resumes on it, as on a device.
/// Counting async void operations tells when the app has nothing left to do.
/// </summary>
public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> _queue = new();
    readonly Thread _thread;
    int _operations;
    int _running;

    public UiThread()
    {
        _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
        _thread.Start();
    }

    void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var action in _queue.GetConsumingEnumerable())
        {
            _running = 1;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("UI thread: " + ex);
            }
            finally
            {
                _running = 0;
            }
        }
    }

    public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

    public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return true; });

    public override void OperationStarted() => Interlocked.Increment(ref _operations);

    public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

    public override SynchronizationContext CreateCopy() => this;

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action)
    {
        _queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => _queue.Add(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    public IDispatcher GetForCurrentThread() => this;

    /// <summary>
    /// Runs the function on the UI thread and returns its result.
    /// </summary>
    public T Invoke<T>(Func<T> function)
    {
        if (!IsDispatchRequired)
        {
            return function();
        }
        var result = new TaskCompletionSource<T>();
        _queue.Add(() =>
        {
            try { result.SetResult(function()); }
            catch (Exception ex) { result.SetException(ex); }
        });
        return result.Task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// Waits until no action is queued or running and no async operation is pending.
    /// </summary>
    public bool WaitIdle(TimeSpan timeout)
    {
        var end = DateTime.UtcNow + timeout;
        var quiet = 0;
        while (DateTime.UtcNow < end)
        {
            quiet = _queue.Count == 0 && _running == 0 && Volatile.Read(ref _operations) <= 0 ? quiet + 1 : 0;
            if (quiet >= 3)
            {
                return true;
            }
            Thread.Sleep(15);
        }
        return false;
    }

    sealed class UiTimer : IDispatcherTimer
    {
        readonly UiThread _ui;
        Timer _timer;

        public UiTimer(UiThread ui) => _ui = ui;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            _timer = new Timer(_ => _ui.Dispatch(() =>
            {
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}
