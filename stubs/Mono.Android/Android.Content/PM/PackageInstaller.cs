// Stands in for Android's Android.Content.PM.PackageInstaller (no Android here): sessions write the package to the data folder; a commit installs it
// (PackageManager), records the install for the host and reports the outcome to the app.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Host;

namespace Android.Content.PM
{
    public class PackageInstaller : Java.Lang.Object
    {
        public const string ExtraStatus = "android.content.pm.extra.STATUS";
        public const string ExtraStatusMessage = "android.content.pm.extra.STATUS_MESSAGE";
        readonly Dictionary<int, Session> sessions = new Dictionary<int, Session>();
        int lastId;

        internal PackageInstaller() { }

        public IList<SessionInfo> AllSessions { get { return sessions.Keys.Select(id => new SessionInfo { SessionId = id }).ToList(); } }

        public int CreateSession(SessionParams sessionParams)
        {
            // Ids count up from 1 for this installer, and sessionParams is ignored; Android gives
            // out random session ids.
            int id = ++lastId;
            sessions[id] = new Session(this, id);
            return id;
        }

        public Session OpenSession(int sessionId)
        {
            Session s;
            if (!sessions.TryGetValue(sessionId, out s)) throw new System.ArgumentException("Caller has no access to session " + sessionId);
            return s;
        }

        public void Uninstall(string packageName, IntentSender statusReceiver)
        {
            Device.Installs.Add("uninstall " + packageName);
            bool done = PackageManager.Uninstall(packageName);
            Report(statusReceiver, done ? "uninstalled " + packageName : packageName + " is not installed", done ? PackageInstallStatus.Success : PackageInstallStatus.Failure);
        }

        static void Report(IntentSender receiver, string message, PackageInstallStatus status = PackageInstallStatus.Success)
        {
            var fill = new Intent();
            fill.PutExtra(ExtraStatus, (int)status);
            fill.PutExtra(ExtraStatusMessage, message);
            receiver.Pending.Send(fill);
        }

        public class Session : Java.Lang.Object
        {
            readonly PackageInstaller owner;
            readonly int id;
            readonly string folder;

            internal Session(PackageInstaller owner, int id)
            {
                this.owner = owner;
                this.id = id;
                folder = Path.Combine(Device.DataFolder, "installer", "session" + id);
            }

            public Stream OpenWrite(string name, long offsetBytes, long lengthBytes)
            {
                Directory.CreateDirectory(folder);
                var s = new FileStream(Path.Combine(folder, name), FileMode.OpenOrCreate, FileAccess.Write);
                s.Position = offsetBytes;
                return s;
            }

            /// <summary>
            /// Only flushes the stream, without forcing the bytes to disk as Android's fsync does.
            /// </summary>
            public void Fsync(Stream @out) { @out.Flush(); }

            public void Abandon()
            {
                owner.sessions.Remove(id);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }

            /// <summary>
            /// Installs and reports the outcome before Commit returns, and never with
            /// PendingUserAction. Android commits asynchronously and may first ask the user to
            /// confirm.
            /// </summary>
            public void Commit(IntentSender statusReceiver)
            {
                owner.sessions.Remove(id);
                try
                {
                    foreach (string file in Directory.GetFiles(folder))
                    {
                        Device.Installs.Add("install " + file + " (" + new FileInfo(file).Length + " bytes)");
                        PackageManager.Install(file);
                    }
                }
                catch (System.Exception e)
                {
                    Report(statusReceiver, e.Message, PackageInstallStatus.FailureInvalid);
                    return;
                }
                Report(statusReceiver, "installed");
            }
        }

        public class SessionParams : Java.Lang.Object
        {
            public SessionParams(PackageInstallMode mode) { }
        }

        public class SessionInfo : Java.Lang.Object
        {
            public int SessionId { get; internal set; }
        }
    }
}
