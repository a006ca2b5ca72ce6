// Placeholder (ma-devices needs it to compile; owner: ma-interop): Java.Lang.IIterable (GpsStatus.Satellites).
namespace Java.Lang
{
    public partial interface IIterable : Android.Runtime.IJavaObject
    {
        Java.Util.IIterator Iterator();
    }
}
