// Placeholder (ma-devices needs it to compile; owner: ma-interop): Java.Util.UUID.
namespace Java.Util
{
    public sealed partial class UUID : Java.Lang.Object
    {
        public static UUID FromString(string name) { return new UUID(); }
    }
}
