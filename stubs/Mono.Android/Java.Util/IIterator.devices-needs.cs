// Placeholder (ma-devices needs it to compile; owner: ma-interop): Java.Util.IIterator.
namespace Java.Util
{
    public partial interface IIterator : Android.Runtime.IJavaObject
    {
        bool HasNext { get; }
        Java.Lang.Object Next();
    }
}
