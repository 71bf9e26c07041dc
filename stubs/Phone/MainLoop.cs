// Part of the phone stand-in: the phone's main (UI) thread. One thread runs, in order, the work posted to it and the
// timers that fall due; awaits made on it come back to it, as on a phone.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace PhoneStandIn
{
    public sealed class MainLoop : SynchronizationContext
    {
        readonly object gate = new object();
        readonly Queue<Action> work = new Queue<Action>();
        readonly List<LoopTimer> timers = new List<LoopTimer>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly Thread thread;
        bool stopped;
        bool running;
        TimeSpan lastWork;

        public MainLoop(Action<Exception> crashed)
        {
            Crashed = crashed;
            thread = new Thread(Loop) { IsBackground = true, Name = "phone main thread" };
            thread.Start();
        }

        /// <summary>Told of each exception that work on the main thread lets escape (on a phone, a crash).</summary>
        public Action<Exception> Crashed { get; }

        public bool IsLoopThread => Thread.CurrentThread == thread;

        public void Post(Action action)
        {
            lock (gate)
            {
                work.Enqueue(action);
                Monitor.Pulse(gate);
            }
        }

        public override void Post(SendOrPostCallback callback, object state) => Post(() => callback(state));

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (IsLoopThread)
                callback(state);
            else
                Invoke(() => { callback(state); return true; }, Timeout.InfiniteTimeSpan);
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs <paramref name="function"/> on the main thread and waits for its result.</summary>
        public T Invoke<T>(Func<T> function, TimeSpan limit)
        {
            if (IsLoopThread)
                return function();
            T result = default;
            Exception failure = null;
            using var done = new ManualResetEventSlim();
            Post(() =>
            {
                try { result = function(); }
                catch (Exception e) { failure = e; }
                finally { done.Set(); }
            });
            if (!done.Wait(limit))
                throw new TimeoutException($"the phone's main thread was busy for more than {limit.TotalSeconds:0} s");
            if (failure != null)
                throw new InvalidOperationException(failure.Message, failure);
            return result;
        }

        /// <summary>
        /// Calls <paramref name="callback"/> on the main thread every <paramref name="interval"/> while it returns true.
        /// A busy timer (an animation's) counts as work when the phone waits for the screen to settle.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback, bool busy = false)
        {
            lock (gate)
            {
                timers.Add(new LoopTimer { Due = clock.Elapsed + interval, Interval = interval, Callback = callback, Busy = busy });
                Monitor.Pulse(gate);
            }
        }

        /// <summary>
        /// Waits until the main thread has had no work for <paramref name="quiet"/>, or <paramref name="limit"/> has
        /// passed; work still running off the main thread (a server call) is not seen here.
        /// </summary>
        public void Settle(TimeSpan quiet, TimeSpan limit)
        {
            var end = clock.Elapsed + limit;
            while (clock.Elapsed < end)
            {
                lock (gate)
                {
                    if (!running && work.Count == 0 && clock.Elapsed - lastWork >= quiet)
                        return;
                }
                Thread.Sleep(10);
            }
        }

        public void Stop()
        {
            lock (gate)
            {
                stopped = true;
                Monitor.Pulse(gate);
            }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action next = null;
                LoopTimer timer = null;
                lock (gate)
                {
                    if (stopped)
                        return;
                    if (work.Count > 0)
                        next = work.Dequeue();
                    else
                    {
                        var now = clock.Elapsed;
                        var wait = TimeSpan.FromMilliseconds(500);
                        foreach (var candidate in timers)
                        {
                            if (candidate.Due <= now) { timer = candidate; break; }
                            if (candidate.Due - now < wait) wait = candidate.Due - now;
                        }
                        if (timer == null)
                        {
                            Monitor.Wait(gate, wait);
                            continue;
                        }
                        timers.Remove(timer);
                    }
                    running = next != null || timer.Busy;
                }
                try
                {
                    if (next != null)
                        next();
                    else if (timer.Callback())
                    {
                        lock (gate)
                        {
                            timer.Due = clock.Elapsed + timer.Interval;
                            timers.Add(timer);
                        }
                    }
                }
                catch (Exception e)
                {
                    Crashed(e);
                }
                lock (gate)
                {
                    if (running)
                        lastWork = clock.Elapsed;
                    running = false;
                }
            }
        }

        sealed class LoopTimer
        {
            public TimeSpan Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
            public bool Busy;
        }
    }
}
