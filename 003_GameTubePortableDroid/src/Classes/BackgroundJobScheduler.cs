/*
 * Runs a background upload job and schedules or cancels it through Android's JobScheduler.
 * Initialize must be called first: it stores the context and builds a JobInfo with job id 99, a
 * minimum delay and a deadline taken from GameTubeConfiguration, and any network type.
 * ArrangeJobSchedule then hands that JobInfo to the system service or cancels it by the same id.
 * When the system starts the job, it creates this class as the service and calls OnStartJob, which
 * runs BackgroundTask.PostData on a worker thread.
 */
using Android;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidApp = Android.App.Application;
using GameTubePortable.ViewModels;
using Android.Views;
using Android.Widget;
using System.Linq;
using System.Threading.Tasks;

namespace GameTubePortable.Droid.Classes
{
    /// <summary>
    /// Android requires a JobService to be protected by the BIND_JOB_SERVICE permission so that
    /// only the system can bind to it.
    /// </summary>
    [Service(Exported = true, Permission = "android.permission.BIND_JOB_SERVICE")]
    public class BackgroundJobScheduler : JobService
    {
        /// <summary>
        /// The same id is used to build the JobInfo and to cancel it, so both must keep matching.
        /// </summary>
        const int _SelfDefJobID = 99;
        private JobInfo _JobInfo = null;
        private Context _ParentContext = null;

        public override bool OnStartJob(JobParameters jobParams)
        {
            // The work runs off the main thread; returning true tells the scheduler the job is
            // still running until JobFinished is called, and passing true asks for a reschedule.
            Task.Run(() =>
            {
                BackgroundTask _Task = new BackgroundTask();
                _Task.PostData(base.BaseContext);
                JobFinished(jobParams, true);
            });
            return true;
        }

        public override bool OnStopJob(JobParameters jobParams)
        {
            // Returning true from OnStopJob asks the system to reschedule the stopped job.
            Task.Run(() =>
            {
                JobFinished(jobParams, true);
            });
            return true;
        }

        public JobInfo.Builder CreateJobBuilderUsingJobId<T>(Context _Context, int jobId) where T : JobService
        {
            // The ComponentName points at the JobService type T, so the system creates an instance
            // of T to run the job.
            return new JobInfo.Builder(jobId, new ComponentName(_Context, Java.Lang.Class.FromType(typeof(T))));
        }

        public void Initialize(Context _Context)
        {
            _ParentContext = _Context;

            SetParameters();

            CreateJobInfo();
        }

        PersistableBundle CreateJobParameters()
        {
            PersistableBundle persistableBundle = new PersistableBundle();

            return persistableBundle;
        }

        void SetParameters()
        {
        }

        public JobInfo GetJobInfo()
        {
            return _JobInfo;
        }

        /// <summary>
        /// Needs Initialize to have run, since both _ParentContext and _JobInfo come from it.
        /// Enabling returns true only when Schedule reports ResultSuccess; disabling always returns
        /// true.
        /// </summary>
        public bool ArrangeJobSchedule(bool _Enable)
        {
            var _JobScheduler = (JobScheduler)_ParentContext.GetSystemService(Context.JobSchedulerService);

            if (_Enable)
            {
                var _Res = _JobScheduler.Schedule(_JobInfo);
                if (JobScheduler.ResultSuccess == _Res)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                _JobScheduler.Cancel(_SelfDefJobID);
                return true;
            }
        }

        private void CreateJobInfo()
        {
            // The job targets this same class, so the scheduled work comes back to OnStartJob
            // above.
            var builder = CreateJobBuilderUsingJobId<BackgroundJobScheduler>(_ParentContext, _SelfDefJobID);
            _JobInfo = builder.SetMinimumLatency(GameTubeConfiguration.REFRESH_BACKGROUND_SERVICE_MIN)
                         .SetOverrideDeadline(GameTubeConfiguration.REFRESH_BACKGROUND_SERVICE_MAX)
                         .SetRequiredNetworkType(NetworkType.Any)
                         .Build();
        }

    }
}
