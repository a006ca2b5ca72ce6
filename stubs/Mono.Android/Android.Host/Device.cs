// Stands in for the Android device and system (no Android here): the UI thread and its looper, the activity back stack, services, and what the user sees (dialogs, toasts, notifications, intents for other apps).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Host
{
    public static class Device
    {
        static string dataFolder;
        static Assembly app;
        static readonly object sync = new object();
        static int outstanding;
        // Set on the UI thread, so a thread the app starts carries it in its execution context: while such a plain thread runs (not a pool
        // thread or a task: those are the app's timers, tasks and watchdog loops), it counts as outstanding background work.
        static readonly AsyncLocal<bool> appThread = new AsyncLocal<bool>(e =>
        {
            if (e.ThreadContextChanged && !Thread.CurrentThread.IsThreadPoolThread && System.Threading.Tasks.Task.CurrentId == null && !Main.IsCurrent)
                Interlocked.Add(ref outstanding, e.CurrentValue ? 1 : -1);
        });
        static readonly Dictionary<string, Java.Lang.Object> systemServices = new Dictionary<string, Java.Lang.Object>();
        internal static readonly List<Activity> Stack = new List<Activity>();

        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<Notification> Notifications = new List<Notification>();
        public static readonly List<Intent> OutsideIntents = new List<Intent>();
        public static readonly List<string> Installs = new List<string>();
        public static readonly List<Exception> Crashes = new List<Exception>();
        // Stand-ins of other apps' activities ("package/class"), which the host registers: each runs while its package is installed.
        public static readonly Dictionary<string, Type> OtherApps = new Dictionary<string, Type>();

        // The one folder holding everything the device keeps; HOME points at it, so System.Environment's Personal folder ($HOME/Documents here) is inside.
        public static string DataFolder
        {
            get { if (dataFolder == null) DataFolder = "host-data"; return dataFolder; }
            set
            {
                dataFolder = Path.GetFullPath(value);
                System.Environment.SetEnvironmentVariable("HOME", dataFolder);
                Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.DoNotVerify));
            }
        }

        // The app's assembly: the launcher's, set by Start.
        public static Assembly App
        {
            get { return app ?? throw new InvalidOperationException("the device has not been started"); }
            private set { app = value; }
        }

        internal static string AppFolder { get { return Path.GetDirectoryName(App.Location); } }

        internal static Java.IO.File Folder(string relative)
        {
            string path = Path.Combine(DataFolder, relative);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public static Type FindLauncher(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            return types.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        }

        public static Activity CurrentActivity { get { lock (sync) return Stack.LastOrDefault(); } }

        // Starts the UI thread and the launcher activity, or with a link a VIEW intent of it to the launcher (whose filter takes it): the device's start, once a host process.
        public static void Start(Type launcher, Android.Net.Uri link = null)
        {
            App = launcher.Assembly;
            var ready = new ManualResetEventSlim();
            new Thread(() =>
            {
                Looper.PrepareMain();
                SynchronizationContext.SetSynchronizationContext(new UiContext());
                appThread.Value = true;
                ready.Set();
                Looper.Loop();
            }) { IsBackground = true, Name = "main" }.Start();
            ready.Wait();
            RunOnUi(() => StartActivity(link != null ? new Intent(Intent.ActionView, link) { ComponentType = launcher }
                : new Intent(Application.Context, launcher).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher), null, -1));
        }

        static Looper Main { get { return Looper.MainLooper ?? throw new InvalidOperationException("the device has not been started"); } }

        public static void Post(Action action) { Main.Post(action, 0); }

        // Runs the action on the UI thread and waits for it; its exception is thrown here.
        public static void RunOnUi(Action action)
        {
            if (Main.IsCurrent) { action(); return; }
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Main.Post(() => { try { action(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } }, 0);
                done.Wait();
            }
            error?.Throw();
        }

        // Waits until the UI thread has nothing due and no background operation is outstanding (or one waits for the user's answer to
        // an open question); false if that did not happen in time.
        public static bool WaitIdle(int timeoutMillis = 60000)
        {
            long end = System.Environment.TickCount64 + timeoutMillis;
            int quiet = 0;
            while (quiet < 3)
            {
                if (System.Environment.TickCount64 > end) return false;
                Thread.Sleep(10);
                quiet = Main.Idle && (Volatile.Read(ref outstanding) == 0 || OpenDialogs.Any(d => d is AlertDialog a && a.AwaitsAnswer)) ? quiet + 1 : 0;
            }
            return true;
        }

        // The dialogs over the current activity (its own, and those not shown by an activity), the top one last.
        public static List<Dialog> OpenDialogs
        {
            get { lock (Dialogs) return Dialogs.Where(d => d.Context == CurrentActivity || !(d.Context is Activity)).ToList(); }
        }

        // The back key: it cancels a cancelable dialog on top, or goes to the current activity.
        public static void Back()
        {
            RunOnUi(() =>
            {
                Dialog top = OpenDialogs.LastOrDefault();
                if (top != null) { if (top.Cancelable) top.Cancel(); return; }
                CurrentActivity?.OnBackPressed();
            });
        }

        public static void Menu(string idName)
        {
            throw new InvalidOperationException("the app has no options menu (menu " + idName + ")");
        }

        // The user's answer to the dialog on top (call on the UI thread): a button by its text or positive/negative/neutral; false when there is no such button.
        public static bool Answer(string button)
        {
            Dialog top = OpenDialogs.LastOrDefault();
            return top != null && top.Answer(button);
        }

        // The user taps the notification: its content intent starts (call on the UI thread); false when there is no such notification.
        public static bool OpenNotification(int id)
        {
            Notification n;
            lock (Notifications) n = Notifications.FirstOrDefault(x => x.Id == id);
            if (n == null) return false;
            if (n.AutoCancel) lock (Notifications) Notifications.Remove(n);
            n.ContentIntent?.Send(null);
            return true;
        }

        // A broadcast to the app's receivers whose intent filter takes its action, each on the UI thread.
        internal static void Broadcast(Intent intent)
        {
            foreach (Type t in App.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))))
                Post(() => ((BroadcastReceiver)Activator.CreateInstance(t)).OnReceive(Application.Context, intent));
        }

        // The app's process ends (Java's System.exit): its activities and services go; the device keeps its files, notifications and the starts
        // already asked for, which Android runs in a new process.
        internal static void Exit()
        {
            RunOnUi(() =>
            {
                foreach (Activity a in Stack.ToList()) Destroy(a, false);
                foreach (Service s in services.Values.ToList()) StopService(s);
                bindings.Clear();
            });
        }

        public static string Describe(Dialog dialog) { return dialog.Describe(); }
        public static string Describe(Notification n) { return n.Describe(); }

        // An exception nothing caught on the UI thread: printed, kept, and handed to the app's AppDomain.UnhandledException handlers.
        internal static void Crash(Exception e)
        {
            Crashes.Add(e);
            Console.Error.WriteLine("crash: " + e);
            Android.Util.Log.Error("AndroidRuntime", "FATAL EXCEPTION: main\n" + e);
            var handlers = (UnhandledExceptionEventHandler)typeof(AppContext).GetField("UnhandledException", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            handlers?.Invoke(AppDomain.CurrentDomain, new UnhandledExceptionEventArgs(e, false));
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { Main.Post(() => d(state), 0); }
            public override void Send(SendOrPostCallback d, object state) { RunOnUi(() => d(state)); }
            public override void OperationStarted() { Interlocked.Increment(ref outstanding); }
            public override void OperationCompleted() { Interlocked.Decrement(ref outstanding); }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        // ---- activities ----
        // Finish delivers the result and brings back the activity below; an activity cleared from the stack (cleared, recreated, a new start) goes quietly.

        // The app's activity named by a class name: its [Activity(Name)], or its .NET full name.
        internal static Type ActivityType(string className)
        {
            if (className == null) return null;
            return App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && (t.GetCustomAttribute<ActivityAttribute>()?.Name == className || t.FullName == className || className.EndsWith("." + t.Name)));
        }

        internal static void StartActivity(Intent intent, object requester, int requestCode)
        {
            Type type = intent.ComponentType ?? ActivityType(intent.Component?.ClassName);
            if (type == null)
            {
                lock (sync) OutsideIntents.Add(intent);
                if (intent.Action == Android.Provider.MediaStore.ActionImageCapture && requester != null) TakePicture(intent, requester, requestCode);
                ComponentName c = intent.Component;
                if (c == null || !OtherApps.TryGetValue(c.PackageName + "/" + c.ClassName, out type) || Android.Content.PM.PackageManager.Installed(c.PackageName) == null) return;
            }
            intent = new Intent(intent);
            Post(() => Launch(type, intent, requester, requestCode));
        }

        // The device's camera app: it takes the picture it sees into the intent's output file (a file or FileProvider URI) and answers the requester.
        static void TakePicture(Intent intent, object requester, int requestCode)
        {
            var output = intent.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
            string path = output == null ? null : Android.Support.V4.Content.FileProvider.PathOf(output);
            bool taken = path != null && Hardware.TakePicture(path);
            Post(() => Activity.DeliverResult(requester, requestCode, taken ? Result.Ok : Result.Canceled, null));
        }

        static void Launch(Type type, Intent intent, object requester, int requestCode)
        {
            bool singleTop = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == Android.Content.PM.LaunchMode.SingleTop
                || (intent.Flags & ActivityFlags.SingleTop) != 0;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                int at = Stack.FindLastIndex(a => a.GetType() == type && !a.IsFinishing);
                if (at >= 0)
                {
                    foreach (Activity above in Stack.Skip(at + 1).ToList()) Destroy(above, false);
                    if (!singleTop) Destroy(Stack[at], false);
                }
            }
            Activity top = Stack.LastOrDefault();
            if (singleTop && top != null && top.GetType() == type && !top.IsFinishing)
            {
                top.PerformPause();
                top.PerformNewIntent(intent);
                top.PerformRestart();
                top.PerformStart();
                top.PerformResume();
                return;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.PerformLaunch(intent, requester, requestCode);
            top?.PerformPause();
            lock (sync) Stack.Add(activity);
            activity.PerformCreate();
            if (!activity.IsFinishing) { activity.PerformStart(); activity.PerformResume(); }
            top?.PerformStop();
        }

        internal static void Recreate(Activity activity)
        {
            Post(() =>
            {
                if (!Stack.Contains(activity)) return;
                Destroy(activity, false);
                Launch(activity.GetType(), activity.Intent, activity.Requester, activity.RequestCode);
            });
        }

        internal static void Finish(Activity activity) { Post(() => Destroy(activity, true)); }

        static void Destroy(Activity activity, bool deliver)
        {
            int at = Stack.IndexOf(activity);
            if (at < 0) return;
            bool wasTop = at == Stack.Count - 1;
            lock (sync) Stack.RemoveAt(at);
            activity.IsFinishing = true;
            activity.PerformPause();
            Activity below = wasTop && deliver ? Stack.LastOrDefault() : null;
            if (deliver) activity.PerformDeliverResult();
            if (below != null) { below.PerformRestart(); below.PerformStart(); below.PerformResume(); }
            activity.PerformStop();
            foreach (Dialog d in Dialogs.Where(d => d.Context == activity).ToList()) Dialogs.Remove(d);
            activity.PerformDestroy();
        }

        // ---- services ----

        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static readonly List<(IServiceConnection conn, Intent intent, Type type)> bindings = new List<(IServiceConnection, Intent, Type)>();
        static int startId;

        internal static ComponentName StartService(Intent intent)
        {
            Type type = intent.ComponentType ?? throw new ArgumentException("no service is named in " + intent);
            intent = new Intent(intent);
            Post(() =>
            {
                Service s = RunService(type);
                s.Started = true;
                s.OnStartCommand(intent, 0, ++startId);
                foreach (var b in bindings.Where(b => b.type == type).ToList()) Connect(s, b.conn, b.intent);
            });
            return new ComponentName(AppPackageName, type.FullName);
        }

        static string AppPackageName { get { return Android.Content.PM.PackageManager.Manifest.Package; } }

        static Service RunService(Type type)
        {
            Service s;
            if (services.TryGetValue(type, out s)) return s;
            services[type] = s = (Service)Activator.CreateInstance(type);
            s.OnCreate();
            return s;
        }

        internal static bool BindService(Intent intent, IServiceConnection conn)
        {
            Type type = intent.ComponentType ?? throw new ArgumentException("no service is named in " + intent);
            intent = new Intent(intent);
            Post(() =>
            {
                bindings.Add((conn, intent, type));
                Service s;
                if (services.TryGetValue(type, out s)) Connect(s, conn, intent);
            });
            return true;
        }

        static void Connect(Service s, IServiceConnection conn, Intent intent)
        {
            if (s.Binder == null) s.Binder = s.OnBind(intent);
            conn.OnServiceConnected(new ComponentName(AppPackageName, s.GetType().FullName), s.Binder);
        }

        internal static void UnbindService(IServiceConnection conn)
        {
            Post(() =>
            {
                var b = bindings.FirstOrDefault(x => x.conn == conn);
                if (b.conn == null) throw new ArgumentException("Service not registered: " + conn);
                bindings.Remove(b);
                Service s;
                if (services.TryGetValue(b.type, out s) && !s.Started && !bindings.Any(x => x.type == b.type)) StopService(s);
            });
        }

        internal static void StopSelf(Service s)
        {
            Post(() =>
            {
                s.Started = false;
                if (!bindings.Any(x => x.type == s.GetType())) StopService(s);
            });
        }

        static void StopService(Service s)
        {
            if (!services.Remove(s.GetType())) return;
            s.OnDestroy();
        }

        // ---- system services ----

        // Each system service is one object for the device, made on first request from the stand-in class that serves it.
        internal static Java.Lang.Object SystemService(string name)
        {
            lock (systemServices)
            {
                Java.Lang.Object service;
                if (systemServices.TryGetValue(name, out service)) return service;
                string typeName;
                switch (name)
                {
                    case Context.ActivityService: typeName = "Android.App.ActivityManager"; break;
                    case Context.ConnectivityService: typeName = "Android.Net.ConnectivityManager"; break;
                    case Context.HardwarePropertiesService: typeName = "Android.OS.HardwarePropertiesManager"; break;
                    case Context.InputMethodService: typeName = "Android.Views.InputMethods.InputMethodManager"; break;
                    case Context.LocationService: return Android.Locations.LocationManager.Instance;    // the GPS, which the host sets (Hardware)
                    case Context.NotificationService: typeName = "Android.App.NotificationManager"; break;
                    case Context.PowerService: typeName = "Android.OS.PowerManager"; break;
                    case Context.TelephonyService: typeName = "Android.Telephony.TelephonyManager"; break;
                    case Context.UsbService: typeName = "Android.Hardware.Usb.UsbManager"; break;
                    default: return null;
                }
                Type type = typeof(Device).Assembly.GetType(typeName);
                if (type == null) return null;
                service = (Java.Lang.Object)Activator.CreateInstance(type, true);
                systemServices[name] = service;
                return service;
            }
        }
    }
}
