// Stands in for Android's Android.App.Activity (no Android here): a screen on the device's back stack, driven through its lifecycle by Android.Host.Device.
using System;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public partial class Activity : ContextThemeWrapper
    {
        object requester;
        int requestCode = -1;
        Result resultCode = Result.Canceled;
        Intent resultData;
        bool started, resumed, attached;
        string title;
        View content;
        Window window;
        FragmentManager fragments;
        ActionBar actionBar;

        public Activity() { }
        protected Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public Application Application { get { return (Application)Android.App.Application.Context; } }
        public Window Window { get { return window ?? (window = new Window(this)); } }
        public LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }
        public FragmentManager FragmentManager { get { return fragments ?? (fragments = new FragmentManager(this)); } }
        public ActionBar ActionBar { get { return actionBar ?? (actionBar = new ActionBar(this)); } }
        public View CurrentFocus { get { return content?.FindFocus(); } }
        // The content view set by SetContentView, for the host's screen.
        internal View Content { get { return content; } }

        // The activity's title: what was set, else its [Activity] label, else the app's label.
        public string Title
        {
            get
            {
                if (title != null) return title;
                string label = GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? PackageManager.Manifest.Label;
                return label != null && label.StartsWith("@string/") ? GetString(Ids.IdOf("string", label.Substring(8))) : label;
            }
            set { title = value; }
        }
        public Java.Lang.ICharSequence TitleFormatted { set { title = value?.ToString(); } }

        public virtual void SetContentView(int layoutResID) { content = LayoutInflater.Inflate(layoutResID, null); }
        public virtual void SetContentView(View view) { content = view; }
        public T FindViewById<T>(int id) where T : View { return content?.FindViewById<T>(id); }
        public View FindViewById(int id) { return content?.FindViewById(id); }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrent) action(); else Device.Post(action);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode) { Device.StartActivity(intent, this, requestCode); }
        public void StartActivityForResult(Type activityType, int requestCode) { StartActivityForResult(new Intent(this, activityType), requestCode); }

        public void SetResult(Result resultCode) { SetResult(resultCode, null); }
        public void SetResult(Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Device.Finish(this);
        }

        public virtual void OnBackPressed() { Finish(); }
        public void Recreate() { Device.Recreate(this); }
        /// <summary>
        /// The flag is ignored in this stub; on Android it makes a dialog-styled activity finish
        /// when the user touches outside its window.
        /// </summary>
        public void SetFinishOnTouchOutside(bool finish) { }
        /// <summary>
        /// OnCreateDialog is called on every call here, where Android creates the dialog for an id
        /// once and shows that same dialog again later.
        /// </summary>
        public void ShowDialog(int id) { OnCreateDialog(id)?.Show(); }

        /// <summary>
        /// Every permission is reported granted without asking anyone, and the result is posted to
        /// run later; Android shows the user a prompt and reports their choices.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var granted = Array.ConvertAll(permissions, p => Permission.Granted);
            Device.Post(() => OnRequestPermissionsResult(requestCode, permissions, granted));
        }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        protected virtual Dialog OnCreateDialog(int id) { return null; }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnAttachedToWindow() { }

        // ---- driven by Android.Host.Device ----

        internal object Requester { get { return requester; } }
        internal int RequestCode { get { return requestCode; } }

        internal void PerformLaunch(Intent intent, object requester, int requestCode)
        {
            Intent = intent;
            this.requester = requester;
            this.requestCode = requestCode;
        }

        /// <summary>
        /// OnCreate always gets a null bundle here, where Android passes the state saved by
        /// OnSaveInstanceState when an activity is recreated.
        /// </summary>
        internal void PerformCreate() { OnCreate(null); }
        internal void PerformStart() { if (!started) { started = true; OnStart(); } }
        internal void PerformRestart() { if (!started) OnRestart(); }
        internal void PerformStop() { if (started) { started = false; OnStop(); } }
        internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }
        internal void PerformDestroy() { OnDestroy(); }
        internal void PerformPause() { if (resumed) { resumed = false; OnPause(); } }

        internal void PerformResume()
        {
            if (resumed) return;
            resumed = true;
            OnResume();
            if (!attached) { attached = true; OnAttachedToWindow(); }
        }

        internal void PerformDeliverResult()
        {
            if (requestCode >= 0) DeliverResult(requester, requestCode, resultCode, resultData);
        }

        internal static void DeliverResult(object requester, int requestCode, Result resultCode, Intent data)
        {
            if (requester is Activity a && Device.Stack.Contains(a)) a.OnActivityResult(requestCode, resultCode, data);
            else if (requester is Fragment f) f.OnActivityResult(requestCode, resultCode, data);
        }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }
}
