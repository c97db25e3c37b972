// Stand-in for the AndroidX libraries: fragments are attached at once, and the pager shows one
// page at a time.
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity
    {
        public FragmentManager SupportFragmentManager => field ??= new FragmentManager(this);
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatImageView : ImageView { }
}

namespace AndroidX.Fragment.App
{
    public class Fragment
    {
        readonly int _contentLayoutId;

        public Fragment() { }

        public Fragment(int contentLayoutId) => _contentLayoutId = contentLayoutId;

        public Activity Activity { get; private set; }
        public Resources Resources => Activity.Resources;
        public View View { get; private set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            _contentLayoutId == 0 ? null : inflater.Inflate(_contentLayoutId, container, false);

        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }

        internal void Attach(Activity activity, ViewGroup container)
        {
            Activity = activity;
            View = OnCreateView(new LayoutInflater(), container, null);
            if (View == null)
                return;
            container.AddView(View);
            OnViewCreated(View, null);
        }
    }

    public class FragmentManager
    {
        internal readonly Activity Activity;

        internal FragmentManager(Activity activity) => Activity = activity;

        public FragmentTransaction BeginTransaction() => new(Activity);
    }

    public class FragmentTransaction
    {
        readonly Activity _activity;
        readonly List<(int ContainerViewId, Fragment Fragment)> _added = new();

        internal FragmentTransaction(Activity activity) => _activity = activity;

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _added.Add((containerViewId, fragment));
            return this;
        }

        /// <summary>
        /// The name is ignored and no back stack is kept, unlike AndroidX, where Back then reverses
        /// the transaction.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        /// <summary>
        /// Attaches each added fragment at once, in order; AndroidX schedules the commit to run
        /// later on the main thread.
        /// </summary>
        public void CommitAllowingStateLoss()
        {
            foreach (var (id, fragment) in _added)
                fragment.Attach(_activity, _activity.FindViewById<ViewGroup>(id));
        }
    }
}

namespace AndroidX.ViewPager2.Adapter
{
    using Fragment = AndroidX.Fragment.App.Fragment;

    public abstract class FragmentStateAdapter
    {
        internal readonly Fragment Host;

        protected FragmentStateAdapter(Fragment fragment) => Host = fragment;

        public abstract int ItemCount { get; }

        public abstract Fragment CreateFragment(int position);
    }
}

namespace AndroidX.ViewPager2.Widget
{
    public class ViewPager2 : ViewGroup
    {
        FragmentStateAdapter _adapter;
        int _currentItem;

        public FragmentStateAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                CurrentItem = 0;
            }
        }

        public int CurrentItem
        {
            get => _currentItem;
            set
            {
                // An index at or past ItemCount is ignored here and a negative one is not checked,
                // while ViewPager2 clamps the index into the page range.
                if (value >= _adapter.ItemCount)
                    return;
                _currentItem = value;
                RemoveAllViews();
                _adapter.CreateFragment(value).Attach(_adapter.Host.Activity, this);
            }
        }
    }
}
