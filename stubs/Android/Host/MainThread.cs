// Stand-in for the Android framework (Mono.Android): the device's main thread (Looper).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.Host
{
    /// <summary>
    /// The main (UI) thread: one dedicated thread draining a queue, with a SynchronizationContext
    /// installed so that an await in activity code resumes on it, as on Android. Lifecycle calls,
    /// broadcasts, RunOnUiThread and service callbacks all run here.
    /// </summary>
    public static class MainThread
    {
        static Looper current;

        public static bool IsCurrent => current != null && System.Threading.Thread.CurrentThread == current.thread;
        public static bool IsRunning => current != null;

        /// <summary>Queues an action; dropped when the main thread is not running.</summary>
        public static void Post(Action action) => current?.Enqueue(action);

        /// <summary>Runs an action on the main thread and waits; its exception is rethrown here.</summary>
        public static void Invoke(Action action) => Invoke<object>(() => { action(); return null; });

        public static T Invoke<T>(Func<T> func)
        {
            if (IsCurrent) return func();
            Looper l = current ?? throw new InvalidOperationException("The main thread is not running.");
            T result = default;
            Exception error = null;
            using var done = new ManualResetEventSlim();
            if (!l.Enqueue(() => { try { result = func(); } catch (Exception e) { error = e; } finally { done.Set(); } }, false))
                throw new InvalidOperationException("The main thread has stopped.");
            done.Wait();
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        /// <summary>
        /// Waits until the app is idle: the queue empty, no async void method of the main thread
        /// pending, no IntentService or filter working and no HTTP request in flight, for a short
        /// quiet spell. False on timeout.
        /// </summary>
        public static bool WaitIdle(int timeoutMillis = 10000)
        {
            var clock = Stopwatch.StartNew();
            int quiet = 0;
            while (clock.ElapsedMilliseconds < timeoutMillis)
            {
                Looper l = current;
                bool busy = l != null && (l.queue.Count > 0 || l.executing > 0 || l.asyncOps > 0)
                    || l != null && Volatile.Read(ref l.background) > 0 || HttpWatch.InFlight > 0;
                quiet = busy ? 0 : quiet + 1;
                if (quiet >= 3) return true;
                System.Threading.Thread.Sleep(15);
            }
            return false;
        }

        /// <summary>Waits until a condition, evaluated on the main thread, holds. False on timeout.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMillis = 10000)
        {
            var clock = Stopwatch.StartNew();
            do
            {
                if (Invoke(condition)) return true;
                System.Threading.Thread.Sleep(20);
            } while (clock.ElapsedMilliseconds < timeoutMillis);
            return false;
        }

        /// <summary>Background work (IntentService, Filter) counted by WaitIdle; EndWork takes BeginWork's token.</summary>
        internal static object BeginWork()
        {
            Looper l = current;
            if (l != null) Interlocked.Increment(ref l.background);
            return l;
        }

        internal static void EndWork(object token)
        {
            if (token is Looper l) Interlocked.Decrement(ref l.background);
        }

        internal static void Start()
        {
            if (current != null) return;
            HttpWatch.Enable();
            current = new Looper();
        }

        /// <summary>Stops the thread after what it is running; posted work still queued is dropped.</summary>
        internal static void Stop()
        {
            Looper l = current;
            current = null;
            if (l == null) return;
            l.stopped = true;
            l.queue.CompleteAdding();
            if (System.Threading.Thread.CurrentThread != l.thread) l.thread.Join(5000);
        }

        sealed class Looper : SynchronizationContext
        {
            internal readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            internal readonly System.Threading.Thread thread;
            internal int executing, asyncOps, background;
            internal volatile bool stopped;

            internal Looper()
            {
                thread = new System.Threading.Thread(Loop) { IsBackground = true, Name = "main" };
                thread.Start();
            }

            /// <summary>Posted work reports its exception as a crash; Invoke's own wrapper passes it back.</summary>
            internal bool Enqueue(Action action, bool post = true)
            {
                try { queue.Add(post ? () => Run(action) : action); return true; }
                catch (InvalidOperationException) { return false; }
            }

            void Run(Action action)
            {
                if (stopped) return;
                try { action(); }
                catch (Exception e) { Device.ReportCrash(e); }
            }

            void Loop()
            {
                SetSynchronizationContext(this);
                foreach (Action a in queue.GetConsumingEnumerable())
                {
                    Interlocked.Increment(ref executing);
                    try { a(); }
                    finally { Interlocked.Decrement(ref executing); }
                }
            }

            public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
            public override void OperationStarted() => Interlocked.Increment(ref asyncOps);
            public override void OperationCompleted() => Interlocked.Decrement(ref asyncOps);
        }

        /// <summary>Counts HttpClient requests in flight through the runtime's diagnostic events.</summary>
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            static int inFlight;
            static IDisposable subscription;
            internal static int InFlight => Volatile.Read(ref inFlight);

            internal static void Enable() => subscription ??= DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref inFlight);
                else if (e.Key == "System.Net.Http.Response") Interlocked.Decrement(ref inFlight);
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
