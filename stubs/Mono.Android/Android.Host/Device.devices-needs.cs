// Placeholder (ma-devices needs it to compile; owner: ma-core): Android.Host.Device.Post, which posts
// to the UI thread.
namespace Android.Host
{
    public static partial class Device
    {
        public static void Post(System.Action action) { action(); }
    }
}
