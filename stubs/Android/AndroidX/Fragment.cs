// Stands in for Xamarin.AndroidX.Fragment (AndroidX.Fragment.App) and AndroidX.Activity / AndroidX.Core.App's
// ComponentActivity: fragments follow their activity's lifecycle; added to a container, a fragment's view goes in it.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Core.App
{
    public class ComponentActivity : global::Android.App.Activity
    {
    }
}

namespace AndroidX.Activity
{
    public class ComponentActivity : AndroidX.Core.App.ComponentActivity
    {
    }
}

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        internal FragmentManager Manager { get; set; }

        internal ViewGroup Container { get; set; }

        internal string Tag { get; set; }

        internal int State { get; set; }

        internal View View { get; set; }

        public FragmentActivity Activity => Manager?.Activity;

        public Bundle Arguments { get; set; }

        public bool RetainInstance { get; set; }

        /// <summary>
        /// A fragment that is not added has a null Activity, so this throws NullReferenceException,
        /// where AndroidX throws IllegalStateException for a fragment not attached to an activity.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    public class DialogFragment : Fragment
    {
    }

    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.MoveTo(FragmentManager.ViewCreated);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.MoveTo(FragmentManager.Started);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SupportFragmentManager.MoveTo(FragmentManager.Resumed);
        }

        protected override void OnPause()
        {
            base.OnPause();
            SupportFragmentManager.MoveTo(FragmentManager.Started);
        }

        protected override void OnStop()
        {
            base.OnStop();
            SupportFragmentManager.MoveTo(FragmentManager.ViewCreated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SupportFragmentManager.MoveTo(FragmentManager.None);
        }
    }

    // Keeps the added fragments at the activity's state: None -> Created (OnCreate) -> ViewCreated (OnCreateView, the
    // view placed in its container) -> Started (OnStart) -> Resumed (OnResume), and back down through OnPause, OnStop,
    // OnDestroyView and OnDestroy.
    public class FragmentManager : Java.Lang.Object
    {
        internal const int None = 0;
        internal const int Created = 1;
        internal const int ViewCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;
        private readonly List<Fragment> _Added = new List<Fragment>();
        private int _State;

        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; }

        public Fragment FindFragmentById(int id) => _Added.LastOrDefault(f => f.Container?.Id == id);

        public Fragment FindFragmentByTag(string tag) => _Added.LastOrDefault(f => f.Tag == tag);

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(ViewGroup container, Fragment fragment, string tag)
        {
            fragment.Manager = this;
            fragment.Container = container;
            fragment.Tag = tag;
            _Added.Add(fragment);
            MoveTo(fragment, _State);
        }

        internal void Remove(Fragment fragment)
        {
            if (_Added.Remove(fragment))
            {
                MoveTo(fragment, None);
                fragment.Manager = null;
            }
        }

        internal void MoveTo(int state)
        {
            _State = state;
            foreach (Fragment tFragment in _Added.ToList())
            {
                MoveTo(tFragment, state);
            }
        }

        private void MoveTo(Fragment fragment, int state)
        {
            while (fragment.State < state)
            {
                switch (++fragment.State)
                {
                    case Created:
                        // Every fragment is created with a null saved state, whereas AndroidX
                        // passes the state saved before the activity was recreated.
                        fragment.OnCreate(null);
                        break;
                    case ViewCreated:
                        fragment.View = fragment.OnCreateView(LayoutInflater.From(Activity), fragment.Container, null);
                        if (fragment.View != null)
                        {
                            fragment.Container?.AddView(fragment.View);
                        }
                        break;
                    case Started:
                        fragment.OnStart();
                        break;
                    case Resumed:
                        fragment.OnResume();
                        break;
                }
            }
            while (fragment.State > state)
            {
                switch (fragment.State--)
                {
                    case Resumed:
                        fragment.OnPause();
                        break;
                    case Started:
                        fragment.OnStop();
                        break;
                    case ViewCreated:
                        fragment.OnDestroyView();
                        if (fragment.View != null)
                        {
                            fragment.Container?.RemoveView(fragment.View);
                            fragment.View = null;
                        }
                        break;
                    case Created:
                        fragment.OnDestroy();
                        break;
                }
            }
        }
    }

    // Runs its operations in order: on commit, as the next piece of work of the UI thread; on commit-now, at once.
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _Manager;
        private readonly List<System.Action> _Operations = new List<System.Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _Manager = manager;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            _Operations.Add(() =>
            {
                ViewGroup tContainer = (ViewGroup)_Manager.Activity.FindViewById(containerViewId);
                Fragment tOld;
                while ((tOld = _Manager.FindFragmentById(containerViewId)) != null)
                {
                    _Manager.Remove(tOld);
                }
                _Manager.Add(tContainer, fragment, tag);
            });
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _Operations.Add(() => _Manager.Remove(fragment));
            return this;
        }

        public int Commit()
        {
            Android.Stub.UiThread.Instance.Post(_ => CommitNowAllowingStateLoss(), null);
            // This always returns 0, whereas AndroidX returns the back stack entry id, or a
            // negative number when the transaction was not added to the back stack.
            return 0;
        }

        public void CommitNowAllowingStateLoss()
        {
            foreach (System.Action tOperation in _Operations)
            {
                tOperation();
            }
        }
    }

    // Each page is a fragment added to the pager under the tag "android:switcher:<pager id>:<position>"; a page whose
    // fragment is already there gets that fragment back.
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        private readonly FragmentManager _Manager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _Manager = fm;
        }

        public abstract Fragment GetItem(int position);

        /// <summary>
        /// Fragments are added directly and never detached, so a page keeps its view once created.
        /// AndroidX's FragmentPagerAdapter adds or attaches them in a transaction committed in
        /// finishUpdate, and its destroyItem detaches pages that leave the offscreen range.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            string tTag = "android:switcher:" + container.Id + ":" + position;
            Fragment tFragment = _Manager.FindFragmentByTag(tTag);
            if (tFragment == null)
            {
                tFragment = GetItem(position);
                _Manager.Add(container, tFragment, tTag);
            }
            return tFragment;
        }

        internal override View PageView(Java.Lang.Object item) => ((Fragment)item).View;
    }
}
