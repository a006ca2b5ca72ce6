// Stands in for Android's Android.App.Fragment, DialogFragment, FragmentManager and FragmentTransaction (no Android here): a part of a screen whose view goes into a container of its activity.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        internal View Content;

        public string GetString(int resId) { return Activity.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Activity.GetString(resId, formatArgs); }
        public void StartActivity(Intent intent) { Activity.StartActivity(intent); }
        public void StartActivityForResult(Intent intent, int requestCode) { Android.Host.Device.StartActivity(intent, this, requestCode); }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnDestroyView() { }
        public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
    }

    // A fragment that shows a dialog over its activity.
    public class DialogFragment : Fragment
    {
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) { return null; }
        public bool ShowsDialog { get; set; } = true;

        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Activity;
            // The tag is ignored and the fragment is not added to the manager; Android commits a
            // transaction that adds the fragment under that tag.
            if (ShowsDialog) Android.Host.Device.Post(() => OnCreateDialog(null)?.Show());
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Activity;
        internal FragmentManager(Activity activity) { Activity = activity; }
        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(Activity); }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly Activity activity;
        readonly System.Collections.Generic.List<(int container, Fragment fragment)> replaces = new System.Collections.Generic.List<(int, Fragment)>();
        static readonly System.Collections.Generic.Dictionary<ViewGroup, Fragment> shown = new System.Collections.Generic.Dictionary<ViewGroup, Fragment>();

        internal FragmentTransaction(Activity activity) { this.activity = activity; }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) { replaces.Add((containerViewId, fragment)); return this; }

        public int Commit()
        {
            // Commit always returns 0 in this stub, while Android returns the back stack entry's
            // id, or a negative number when the transaction is not added to the back stack.
            Android.Host.Device.Post(Run);
            return 0;
        }

        // Like Android: the container's old fragment loses its view, the new one makes its view into the container; a fragment already there stays as it is.
        internal void Run()
        {
            foreach (var (id, fragment) in replaces)
            {
                var container = activity.FindViewById<ViewGroup>(id);
                Fragment old;
                if (shown.TryGetValue(container, out old) && old == fragment) continue;
                old?.OnDestroyView();
                container.RemoveAllViews();
                fragment.Activity = activity;
                fragment.Content = fragment.OnCreateView(activity.LayoutInflater, container, null);
                if (fragment.Content != null) container.AddView(fragment.Content);
                shown[container] = fragment;
            }
            replaces.Clear();
        }
    }
}
