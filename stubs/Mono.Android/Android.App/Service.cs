// Stands in for Android's Android.App.Service (no Android here): started and bound by Android.Host.Device on the UI thread.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// Lifecycle calls come from the host's Device; StartForeground here only posts the
    /// notification, unlike Android, which also makes the service a foreground service.
    /// </summary>
    public abstract class Service : ContextWrapper
    {
        internal bool Started;
        internal IBinder Binder;

        public Service() { }
        protected Service(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) { return StartCommandResult.Sticky; }
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
        public virtual void OnTaskRemoved(Intent rootIntent) { }

        public void StartForeground(int id, Notification notification) { ((NotificationManager)GetSystemService(NotificationService)).Notify(id, notification); }
        public void StopSelf() { Android.Host.Device.StopSelf(this); }
    }

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }
}

namespace Android.OS
{
    public interface IBinder : IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder { }
}
