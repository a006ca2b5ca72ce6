// Stands in for Android's Android.Content.Context and ContextWrapper (no Android here): the app's view of the device, served by Android.Host.Device.
using System;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.Runtime;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string ConnectivityService = "connectivity";
        public const string HardwarePropertiesService = "hardware_properties";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string PowerService = "power";
        public const string TelephonyService = "phone";
        public const string UsbService = "usb";

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext { get { return Android.App.Application.Context; } }
        public virtual Resources Resources { get { return Resources.Instance; } }
        public virtual AssetManager Assets { get { return AssetManager.Instance; } }
        public virtual PackageManager PackageManager { get { return PackageManager.Instance; } }
        public virtual string PackageName { get { return PackageManager.Manifest.Package; } }
        public virtual ContentResolver ContentResolver { get { return ContentResolver.Instance; } }
        public virtual Java.IO.File CacheDir { get { return Device.Folder("cache"); } }
        public virtual Java.IO.File ExternalCacheDir { get { return Device.Folder("sdcard/Android/data/" + PackageName + "/cache"); } }

        public string GetString(int resId) { return Resources.GetString(resId); }
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) { return Resources.GetString(resId, formatArgs); }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) { return Resources.GetDrawable(id); }
        /// <summary>
        /// Does nothing in this stub, unlike Android, which applies the theme to the context.
        /// </summary>
        public virtual void SetTheme(int resid) { }
        /// <summary>
        /// Ignores both arguments and returns an empty TypedArray; Android resolves the attributes
        /// against the set and the theme.
        /// </summary>
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) { return new TypedArray(); }
        // Every permission the app asks for is granted on this device.
        public virtual Permission CheckSelfPermission(string permission) { return Permission.Granted; }
        /// <summary>
        /// Always granted whatever the pid and uid, unlike Android, which checks that process's
        /// grants.
        /// </summary>
        public virtual Permission CheckPermission(string permission, int pid, int uid) { return Permission.Granted; }

        public virtual Java.Lang.Object GetSystemService(string name) { return Device.SystemService(name); }

        public virtual void StartActivity(Intent intent) { Device.StartActivity(intent, null, -1); }
        public void StartActivity(Type type) { StartActivity(new Intent(this, type)); }

        public virtual ComponentName StartService(Intent service) { return Device.StartService(service); }
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) { return Device.BindService(service, conn); }
        public virtual void UnbindService(IServiceConnection conn) { Device.UnbindService(conn); }
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public interface IServiceConnection : IJavaObject
    {
        void OnServiceConnected(ComponentName name, Android.OS.IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1,
        Important = 64,
    }
}
