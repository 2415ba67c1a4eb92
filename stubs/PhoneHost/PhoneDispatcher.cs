// Stand-in for the phone's main (UI) thread: one thread that runs posted work and timers in order.
using System.Runtime.ExceptionServices;
using Microsoft.Maui.Animations;

namespace PhoneHost;

/// <summary>
/// The main thread's loop: MAUI's dispatcher (bindings, timers, MainThread) and the thread's
/// SynchronizationContext (awaits in the app come back here) both post to it. The host's own work
/// (printing the screen) runs here too but does not count as the app being busy.
/// </summary>
public sealed class PhoneDispatcher : IDispatcher, IDispatcherProvider
{
    private readonly record struct Work(Action Action, bool Host);

    private readonly Thread _thread = Thread.CurrentThread;
    private readonly object _gate = new();
    private readonly PriorityQueue<Work, (long Due, long Seq)> _queue = new();
    private long _seq;
    private bool _running = true;
    private int _busy;
    private long _lastWork = Now;

    private static long Now => Environment.TickCount64;

    /// <summary>When the app's last work item on the main thread ended (milliseconds tick).</summary>
    public long LastWork { get { lock (_gate) return _lastWork; } }

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action) => Post(action, TimeSpan.Zero, host: false);

    public bool DispatchDelayed(TimeSpan delay, Action action) => Post(action, delay, host: false);

    public IDispatcherTimer CreateTimer() => new PhoneTimer(this);

    /// <summary>Only the main thread has a dispatcher, as on the phone.</summary>
    public IDispatcher? GetForCurrentThread() => IsDispatchRequired ? null : this;

    /// <summary>
    /// Runs work on the main thread and waits for it: the app's work (a tap) or the host's own
    /// (printing the screen), which does not count as the app being busy.
    /// </summary>
    public T Run<T>(Func<T> func, bool host)
    {
        if (!IsDispatchRequired)
        {
            return func();
        }

        T result = default!;
        ExceptionDispatchInfo? error = null;
        using var done = new ManualResetEventSlim();
        var posted = Post(() =>
        {
            try { result = func(); }
            catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            finally { done.Set(); }
        }, TimeSpan.Zero, host);
        if (!posted)
        {
            return result;
        }

        done.Wait();
        error?.Throw();
        return result;
    }

    /// <summary>Posts the host's own work (not counted as the app being busy).</summary>
    public bool DispatchHost(TimeSpan delay, Action action) => Post(action, delay, host: true);

    private bool Post(Action action, TimeSpan delay, bool host)
    {
        lock (_gate)
        {
            if (!_running)
            {
                return false;
            }

            _queue.Enqueue(new Work(action, host), (Now + (long)Math.Max(0, delay.TotalMilliseconds), _seq++));
            Monitor.PulseAll(_gate);
            return true;
        }
    }

    /// <summary>Runs the loop on the calling thread (the one that created the dispatcher) until Stop.</summary>
    public void Run()
    {
        SynchronizationContext.SetSynchronizationContext(new PhoneSynchronizationContext(this));
        while (true)
        {
            Work work;
            lock (_gate)
            {
                while (true)
                {
                    if (!_running)
                    {
                        return;
                    }

                    if (_queue.TryPeek(out work, out var key))
                    {
                        var wait = key.Due - Now;
                        if (wait <= 0)
                        {
                            _queue.Dequeue();
                            break;
                        }

                        Monitor.Wait(_gate, TimeSpan.FromMilliseconds(wait));
                    }
                    else
                    {
                        Monitor.Wait(_gate);
                    }
                }

                if (!work.Host)
                {
                    _busy++;
                }
            }

            try
            {
                work.Action();
            }
            catch (Exception e)
            {
                // On the phone this would end the app; here it is shown and the loop goes on.
                Console.WriteLine($"[phone] unhandled exception on the main thread: {e}");
            }
            finally
            {
                if (!work.Host)
                {
                    lock (_gate)
                    {
                        _busy--;
                        _lastWork = Now;
                        Monitor.PulseAll(_gate);
                    }
                }
            }
        }
    }

    public void Stop()
    {
        lock (_gate)
        {
            _running = false;
            Monitor.PulseAll(_gate);
        }
    }

    /// <summary>
    /// Waits (off the main thread) until the app has had no work on the main thread for quietMs,
    /// none is due within that time, and none is running; gives up after maxMs.
    /// </summary>
    public bool WaitIdle(int quietMs, int maxMs)
    {
        var end = Now + maxMs;
        lock (_gate)
        {
            while (true)
            {
                var now = Now;
                var dueSoon = _queue.UnorderedItems.Any(x => !x.Element.Host && x.Priority.Due <= now + quietMs);
                var quietFor = now - _lastWork;
                if (_busy == 0 && !dueSoon && quietFor >= quietMs)
                {
                    return true;
                }

                if (now >= end || !_running)
                {
                    return false;
                }

                Monitor.Wait(_gate, TimeSpan.FromMilliseconds(Math.Clamp(quietMs - quietFor, 10, quietMs)));
            }
        }
    }

    /// <summary>Waits (off the main thread) until the app has done work after the given tick.</summary>
    public void WaitForWorkAfter(long tick)
    {
        lock (_gate)
        {
            while (_running && _lastWork <= tick && _busy == 0)
            {
                Monitor.Wait(_gate);
            }
        }
    }

    private sealed class PhoneTimer(PhoneDispatcher dispatcher) : IDispatcherTimer
    {
        private int _generation;

        public TimeSpan Interval { get; set; }

        public bool IsRepeating { get; set; } = true;

        public bool IsRunning { get; private set; }

        public event EventHandler? Tick;

        public void Start()
        {
            if (IsRunning)
            {
                return;
            }

            IsRunning = true;
            Schedule(++_generation);
        }

        public void Stop()
        {
            IsRunning = false;
            _generation++;
        }

        /// <summary>
        /// A timer that ticks at the display's frame rate (60 a second) draws an animation's frames,
        /// as the phone's frame clock does: the host's work, so an endless animation does not keep
        /// the app busy.
        /// </summary>
        private bool IsFrameTimer => Interval.TotalMilliseconds <= 1000.0 / 60;

        private void Schedule(int generation) => dispatcher.Post(() =>
        {
            if (generation != _generation || !IsRunning)
            {
                return;
            }

            if (!IsRepeating)
            {
                IsRunning = false;
            }

            Tick?.Invoke(this, EventArgs.Empty);
            if (IsRunning && generation == _generation)
            {
                Schedule(generation);
            }
        }, Interval, host: IsFrameTimer);
    }

    /// <summary>
    /// The phone's animation frames: Fire runs on the main thread MaxFps times a second while
    /// started. Frames are the host's work, so an endless animation does not keep the app busy.
    /// </summary>
    public sealed class PhoneTicker(PhoneDispatcher dispatcher) : ITicker
    {
        private int _generation;

        public bool IsRunning { get; private set; }

        public bool SystemEnabled => true;

        public int MaxFps { get; set; } = 60;

        public Action? Fire { get; set; }

        public void Start()
        {
            if (IsRunning)
            {
                return;
            }

            IsRunning = true;
            Frame(++_generation);
        }

        public void Stop()
        {
            IsRunning = false;
            _generation++;
        }

        private void Frame(int generation) => dispatcher.DispatchHost(TimeSpan.FromMilliseconds(1000.0 / MaxFps), () =>
        {
            if (generation != _generation)
            {
                return;
            }

            Fire?.Invoke();
            if (generation == _generation)
            {
                Frame(generation);
            }
        });
    }

    private sealed class PhoneSynchronizationContext(PhoneDispatcher dispatcher) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object? state) => dispatcher.Dispatch(() => callback(state));

        public override void Send(SendOrPostCallback callback, object? state)
        {
            if (!dispatcher.IsDispatchRequired)
            {
                callback(state);
                return;
            }

            ExceptionDispatchInfo? error = null;
            using var done = new ManualResetEventSlim();
            dispatcher.Dispatch(() =>
            {
                try { callback(state); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally { done.Set(); }
            });
            done.Wait();
            error?.Throw();
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}
