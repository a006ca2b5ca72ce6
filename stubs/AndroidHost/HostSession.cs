// Stands in for the device's user and display (no Android here): runs the typed commands on the app and tells what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Database;
using Android.Host;
using Android.Views;

namespace AndroidHost
{
    public partial class HostSession
    {
        readonly HashSet<Notification> seenNotifications = new HashSet<Notification>();
        int seenToasts, seenOutside, seenInstalls, seenCrashes;

        // Android's runtime carries the legacy code pages (the printers get code page 437 text); .NET needs them registered.
        public HostSession(string dataFolder)
        {
            Device.DataFolder = dataFolder;
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            PairDevices(dataFolder);
            MappingAddOn.MappingMap.Register();     // the mapping add-on's activity, there once its package is installed
        }

        public bool Quit { get; private set; }

        // Starts the activity whose [Activity] says MainLauncher = true (with a link: as another app opens the link in it) and tells the first screen.
        public string Start(string link = null)
        {
            Type launcher = Device.FindLauncher(Assembly.Load("SelviZa")) ?? throw new InvalidOperationException("the app has no main launcher activity");
            Device.Start(launcher, link == null ? null : Android.Net.Uri.Parse(link));
            return Settle();
        }

        // One command: screen, tap ID, longtap ID, type ID TEXT, keys ID TEXT (typed, no Done), pick ID ROW, check ID, sign ID, tab N, dialog BUTTON,
        // menu ID, back, wait, quit; notification ID, sleep SECONDS, query URI [SELECTION-ARG...]; the device commands (HostSession.Devices).
        public string Run(string command)
        {
            string[] words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0] : "";
            string id = words.Length > 1 ? words[1] : null;
            try
            {
                switch (verb)
                {
                    case "screen": return Screenful();
                    case "wait": return words.Length > 1 ? WaitFor(command.Trim().Substring(5)) : Settle();
                    case "quit": Quit = true; return "";
                    case "back": Device.Post(Device.Back); return Settle();
                    case "notification": return Act(() => Device.OpenNotification(int.Parse(id)), "there is no notification " + id);
                    case "sleep": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(id, CultureInfo.InvariantCulture))); return Settle();
                    case "query": return Query(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray()) + Settle();
                    case "menu": Device.Menu(id); return Settle();
                    case "dialog":
                        if (id == null) return "error: dialog needs a button\n";
                        return Act(() => Device.Answer(command.Trim().Substring("dialog".Length).Trim()), "the open dialog has no button " + id);
                    case "tap": return OnView(id, Screen.Tap, "tap");
                    case "longtap": return OnView(id, Screen.LongTap, "longtap");
                    case "check": return OnView(id, Screen.Check, "check");
                    case "sign": return OnView(id, Screen.Sign, "sign");
                    case "tab": return Act(() => int.TryParse(id, out int tab) && Screen.Tab(Device.CurrentActivity, tab), "pick tab " + id);
                    case "type":
                    case "keys":
                        string text = words.Length > 2 ? words[2] : "";
                        return OnView(id, v => Screen.Type(v, text, verb == "type"), "type into");
                    case "pick":
                        int row;
                        if (words.Length < 3 || !int.TryParse(words[2], out row)) return "error: pick needs an id and a row number\n";
                        return OnView(id, v => Screen.Pick(v, row), "pick row " + row + " of");
                    default: return DeviceCommand(words) ?? "error: unknown command " + command + "\n";
                }
            }
            catch (Exception e) { return "error: " + e.Message + "\n"; }
        }

        // Another app (the mapping add-on) reading the app's content provider through the device's content resolver: the cursor's columns and rows.
        static string Query(string[] words)
        {
            ICursor cursor = Application.Context.ContentResolver.Query(Android.Net.Uri.Parse(words[0]), null, null, words.Skip(1).ToArray(), null);
            string[] columns = cursor.GetColumnNames();
            var sb = new StringBuilder("cursor " + cursor.Count + " rows: " + string.Join(" | ", columns) + "\n");
            for (int row = 0; cursor.MoveToNext(); row++)
                sb.AppendLine("  [" + row + "] " + string.Join(" | ", Enumerable.Range(0, columns.Length).Select(cursor.GetString)));
            return sb.ToString();
        }

        string OnView(string id, Func<View, bool> act, string what)
        {
            if (id == null) return "error: " + what + " needs an id\n";
            View view = null;
            bool dialog = false;
            Device.RunOnUi(() =>
            {
                dialog = Device.OpenDialogs.Count > 0;
                if (Device.CurrentActivity != null) view = Screen.Find(Device.CurrentActivity, id);
            });
            if (dialog) return "error: a dialog is open over the screen; answer it first\n";
            if (view == null) return "error: no view " + id + " on the screen\n";
            return Act(() => act(view), "cannot " + what + " " + id);
        }

        // The user's act runs on the UI thread like a touch: what it throws goes to the app's crash handlers.
        string Act(Func<bool> act, string refused)
        {
            bool done = false;
            int crashes = Device.Crashes.Count;
            Device.Post(() => done = act());
            string screen = Settle();
            return (done || Device.Crashes.Count > crashes ? "" : "error: " + refused + "\n") + screen;
        }

        string Settle()
        {
            bool idle = WaitIdleOrStill();
            return (idle ? "" : "(still busy)\n") + Screenful();
        }

        // The screen and what is new since it was last told: toasts, notifications, intents for other apps, installs, crashes.
        string Screenful()
        {
            var sb = new StringBuilder();
            Device.RunOnUi(() =>
            {
                Activity a = Device.CurrentActivity;
                if (a == null) sb.AppendLine("no activity: the app has closed");
                else
                {
                    sb.AppendLine("activity " + a.GetType().Name + ": " + a.Title);
                    sb.Append(Screen.Describe(a));
                }
                foreach (Dialog d in Device.OpenDialogs) sb.AppendLine(Device.Describe(d));
                foreach (string t in Device.Toasts.Skip(seenToasts)) sb.AppendLine("toast: " + t);
                seenToasts = Device.Toasts.Count;
                lock (Device.Notifications)
                    foreach (Notification n in Device.Notifications.Where(seenNotifications.Add)) sb.AppendLine(Device.Describe(n));
                foreach (var i in Device.OutsideIntents.Skip(seenOutside)) sb.AppendLine("to another app: " + i);
                seenOutside = Device.OutsideIntents.Count;
                foreach (string i in Device.Installs.Skip(seenInstalls)) sb.AppendLine(i);
                seenInstalls = Device.Installs.Count;
                foreach (Exception e in Device.Crashes.Skip(seenCrashes)) sb.AppendLine("crash: " + e.GetType().Name + ": " + e.Message);
                seenCrashes = Device.Crashes.Count;
            });
            return sb.ToString();
        }
    }
}
