/*
 * Runs a single background post job as an Android started service that cannot be bound. The first
 * start command creates a BackgroundTask and blocks a worker until its ExecutePost finishes.
 * OnDestroy asks that task to stop.
 */
using Android.App;
using GameTubePortable.Droid.Classes;
using Java.Lang;
using System.Threading;
using System.Threading.Tasks;
using Object = Java.Lang.Object;
using Thread = Java.Lang.Thread;

using Android.Accounts;
using Android.Content;
using Android.OS;

namespace GameTubePortable.Droid.Classes.Services
{
    [Service]
    public class PostService : Android.App.Service
    {
        CancellationTokenSource _cts;
        /// <summary>
        /// Static, so it is shared by all service instances, and OnDestroy stops whichever task was
        /// created last.
        /// </summary>
        static BackgroundTask _BackgroundService;
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (_BackgroundService != null)
                _BackgroundService.StopService();
        }
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) {
            // _cts is set on the first start, so repeat start commands return without launching a
            // second job.
            if (_cts != null)
                return StartCommandResult.Sticky;
            _cts = new CancellationTokenSource();
            Thread _ExecuteBackgroundTask = new Thread(new System.Action(() =>
            {
                // The Java thread only starts this Task. Wait then blocks a pool thread until
                // ExecutePost ends, and any cancellation exception is swallowed.
                Task.Run(() =>
                {
                    try
                    {
                        _BackgroundService = new BackgroundTask();
                        _BackgroundService.ExecutePost(_cts.Token, ApplicationContext).Wait();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally {
                        if (_cts.IsCancellationRequested == true)
                        {

                        }
                    }
                }, _cts.Token);
                
            }));

            _ExecuteBackgroundTask.Start();
            
            // Sticky lets the system restart the service after it has been killed.
            return StartCommandResult.Sticky;
        }
    }
}
