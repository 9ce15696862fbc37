// Stands in for the phone's main (UI) thread: one looper thread running a queue of work; what it is sent from
// another thread runs in turn and is waited for.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.Stub
{
    internal sealed class UiThread : SynchronizationContext
    {
        private static readonly Lazy<UiThread> _Instance = new Lazy<UiThread>(() => new UiThread());
        private readonly BlockingCollection<Action> _Queue = new BlockingCollection<Action>();
        private readonly Thread _Thread;

        private UiThread()
        {
            _Thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _Thread.Start();
        }

        public static UiThread Instance => _Instance.Value;

        public bool IsCurrent => Thread.CurrentThread == _Thread;

        // Nothing is waiting to run.
        internal bool Idle => _Queue.Count == 0;

        public override void Post(SendOrPostCallback d, object state)
        {
            _Queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            ExceptionDispatchInfo tError = null;
            using (ManualResetEventSlim tDone = new ManualResetEventSlim())
            {
                _Queue.Add(() =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        tError = ExceptionDispatchInfo.Capture(e);
                    }
                    finally
                    {
                        tDone.Set();
                    }
                });
                tDone.Wait();
            }
            tError?.Throw();
        }

        public override SynchronizationContext CreateCopy() => this;

        private void Loop()
        {
            SetSynchronizationContext(this);
            foreach (Action tWork in _Queue.GetConsumingEnumerable())
            {
                try
                {
                    tWork();
                }
                catch (Exception e)
                {
                    // On a phone this would stop the app; here it is shown and the looper goes on.
                    Phone.Report("CRASH: " + e.GetType().Name + ": " + e.Message);
                }
            }
        }
    }
}
