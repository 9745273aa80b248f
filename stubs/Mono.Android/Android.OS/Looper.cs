// Stand-in for the Android host (Xamarin.Android API), no pixels: the UI thread's message queue on a virtual clock.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        [ThreadStatic] private static Looper _mine;
        private readonly List<(long At, long Seq, Action Run)> _queue = new List<(long, long, Action)>();
        private long _seq;
        private int _operations;

        private Looper()
        {
            Thread = Thread.CurrentThread;
        }

        public static Looper MainLooper { get; private set; }

        public Thread Thread { get; }

        // Virtual milliseconds; only the phone moves them on (Advance).
        internal long Now { get; private set; }

        // async void operations begun on this thread and not yet finished.
        internal int Operations { get { return Volatile.Read(ref _operations); } }

        public static Looper MyLooper()
        {
            return _mine;
        }

        internal static Looper PrepareMainLooper()
        {
            MainLooper = _mine = new Looper();
            SynchronizationContext.SetSynchronizationContext(new LooperContext(MainLooper));
            return MainLooper;
        }

        internal void Post(Action run, long delayMillis)
        {
            lock (_queue)
            {
                _queue.Add((Now + Math.Max(0, delayMillis), _seq++, run));
                Monitor.PulseAll(_queue);
            }
        }

        // Runs the earliest message that is due now; false when none is.
        internal bool RunOne()
        {
            (long At, long Seq, Action Run) next;
            lock (_queue)
            {
                if (_queue.Count == 0)
                {
                    return false;
                }
                next = _queue[0];
                foreach (var m in _queue)
                {
                    if (m.At < next.At || m.At == next.At && m.Seq < next.Seq)
                    {
                        next = m;
                    }
                }
                if (next.At > Now)
                {
                    return false;
                }
                _queue.Remove(next);
            }
            next.Run();
            return true;
        }

        // Runs what is due, then moves the clock to each later message up to millis from now.
        internal void Advance(long millis)
        {
            var end = Now + millis;
            while (true)
            {
                while (RunOne())
                {
                }
                long at;
                lock (_queue)
                {
                    at = _queue.Count == 0 ? long.MaxValue : Min();
                }
                if (at > end)
                {
                    Now = end;
                    return;
                }
                Now = at;
            }
        }

        private long Min()
        {
            var min = long.MaxValue;
            foreach (var m in _queue)
            {
                min = Math.Min(min, m.At);
            }
            return min;
        }

        // Waits for a post from another thread; false when none came within millis.
        internal bool WaitForPost(int millis)
        {
            lock (_queue)
            {
                foreach (var m in _queue)
                {
                    if (m.At <= Now)
                    {
                        return true;
                    }
                }
                return Monitor.Wait(_queue, millis);
            }
        }

        private sealed class LooperContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _looper.Post(() => d(state), 0);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == _looper.Thread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    _looper.Post(() => { d(state); done.Set(); }, 0);
                    done.Wait();
                }
            }

            public override void OperationStarted()
            {
                Interlocked.Increment(ref _looper._operations);
            }

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref _looper._operations);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;

        public Handler() : this(Looper.MyLooper())
        {
        }

        public Handler(Looper looper)
        {
            _looper = looper ?? throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
        }

        public bool Post(Action action)
        {
            _looper.Post(action, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            _looper.Post(action, delayMillis);
            return true;
        }
    }

    public static class SystemClock
    {
        public static long UptimeMillis()
        {
            return Looper.MainLooper.Now;
        }
    }

    public interface IBinder
    {
    }
}
