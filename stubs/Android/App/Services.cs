// Stands in for Android.App (services, the activity manager) and Android.App.Job of Mono.Android. The app never
// starts its background services; these only carry what its classes declare.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        internal ActivityManager()
        {
        }

        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            // Only TotalMem is set, and from the .NET GC's available memory rather than the
            // device's total RAM, which Android reports here.
            outInfo.TotalMem = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        }

        public class MemoryInfo : Java.Lang.Object
        {
            public long TotalMem { get; internal set; }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }

        public string Permission { get; set; }
    }

    [Flags]
    public enum StartCommandFlags
    {
    }

    public enum StartCommandResult
    {
        Sticky = 1
    }

    public abstract class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnDestroy()
        {
        }
    }
}

namespace Android.App.Job
{
    public enum NetworkType
    {
        Any = 1
    }

    public class JobInfo : Java.Lang.Object
    {
        private JobInfo()
        {
        }

        public sealed class Builder : Java.Lang.Object
        {
            public Builder(int jobId, ComponentName jobService)
            {
            }

            public Builder SetMinimumLatency(long minLatencyMillis) => this;

            public Builder SetOverrideDeadline(long maxExecutionDelayMillis) => this;

            public Builder SetRequiredNetworkType(NetworkType networkType) => this;

            public JobInfo Build() => new JobInfo();
        }
    }

    public sealed class JobParameters : Java.Lang.Object
    {
    }

    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultSuccess = 1;

        internal JobScheduler()
        {
        }

        /// <summary>
        /// Nothing is scheduled or run, yet success is returned. Android would later start the job
        /// service.
        /// </summary>
        public int Schedule(JobInfo job) => ResultSuccess;

        public void Cancel(int jobId)
        {
        }
    }

    public abstract class JobService : Service
    {
        public override IBinder OnBind(Intent intent) => null;

        public abstract bool OnStartJob(JobParameters @params);

        public abstract bool OnStopJob(JobParameters @params);

        public void JobFinished(JobParameters @params, bool wantsReschedule)
        {
        }
    }
}
