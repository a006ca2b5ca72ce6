// Placeholder (ma-devices needs it to compile; owner: ma-core): Android.OS.Handler.
namespace Android.OS
{
    public partial class Handler : Java.Lang.Object { }
}
