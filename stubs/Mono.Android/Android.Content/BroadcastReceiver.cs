// Stands in for Android's Android.Content.BroadcastReceiver (no Android here).
namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}
