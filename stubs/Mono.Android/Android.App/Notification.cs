// Stands in for Android's Android.App.Notification, its Builder and NotificationManager (no Android here): notifications are kept on the device for the host to show.
using Android.Content;
using Android.Host;

namespace Android.App
{
    public class Notification : Java.Lang.Object
    {
        internal int Id;
        internal string Title, Text, SubText;
        internal bool Ongoing, AutoCancel;
        internal PendingIntent ContentIntent;

        internal string Describe()
        {
            return "notification " + Id + ": " + Title + (Text != null ? " - " + Text.Replace("\n", " ").Trim() : "")
                + (SubText != null ? " (" + SubText + ")" : "") + (Ongoing ? " [ongoing]" : "");
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSubText(string text) { n.SubText = text; return this; }
            public Builder SetOngoing(bool ongoing) { n.Ongoing = ongoing; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            /// <summary>
            /// The setters for icon, priority, vibration, lights, defaults and style take their
            /// argument and drop it, so none of these reach the notification kept on the device.
            /// </summary>
            public Builder SetSmallIcon(int icon) { return this; }
            public Builder SetPriority(int pri) { return this; }
            public Builder SetVibrate(long[] pattern) { return this; }
            public Builder SetLights(int argb, int onMs, int offMs) { return this; }
            public Builder SetDefaults(NotificationDefaults defaults) { return this; }
            public Builder SetStyle(Style style) { return this; }
            public Notification Build() { return n; }
        }

        public abstract class Style : Java.Lang.Object { }
        public class BigTextStyle : Style { }
    }

    public class NotificationManager : Java.Lang.Object
    {
        NotificationManager() { }

        // A notification with the id of a shown one replaces it.
        public void Notify(int id, Notification notification)
        {
            notification.Id = id;
            lock (Device.Notifications)
            {
                Cancel(id);
                Device.Notifications.Add(notification);
            }
        }

        public void Cancel(int id)
        {
            lock (Device.Notifications) Device.Notifications.RemoveAll(n => n.Id == id);
        }
    }

    [System.Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
    }

    public enum NotificationPriority
    {
        Min = -2,
        Low = -1,
        Default = 0,
        High = 1,
        Max = 2,
    }
}
