// Stands in for Android's Android.App.PendingIntent and Android.Content.IntentSender (no Android here): an intent kept to be started later for the app.
using Android.Content;
using Android.Host;

namespace Android.App
{
    public sealed class PendingIntent : Java.Lang.Object
    {
        internal readonly Intent Intent;
        PendingIntent(Intent intent) { Intent = intent; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(new Intent(intent));
        }

        public IntentSender IntentSender { get { return new IntentSender(this); } }

        // Starts the kept intent with the extras of fillIn added.
        internal void Send(Intent fillIn)
        {
            var intent = new Intent(Intent);
            if (fillIn != null) foreach (var kv in fillIn.ExtraValues) intent.PutObject(kv.Key, kv.Value);
            Device.StartActivity(intent.AddFlags(ActivityFlags.NewTask), null, -1);
        }
    }

    [System.Flags]
    public enum PendingIntentFlags
    {
        CancelCurrent = 0x10000000,
    }
}

namespace Android.Content
{
    public class IntentSender : Java.Lang.Object
    {
        internal readonly Android.App.PendingIntent Pending;
        internal IntentSender(Android.App.PendingIntent pending) { Pending = pending; }
    }
}
