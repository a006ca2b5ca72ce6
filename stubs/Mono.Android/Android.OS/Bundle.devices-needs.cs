// Placeholder (ma-devices needs it to compile; owner: ma-core): Android.OS.Bundle.
namespace Android.OS
{
    public sealed partial class Bundle : Java.Lang.Object { }
}
