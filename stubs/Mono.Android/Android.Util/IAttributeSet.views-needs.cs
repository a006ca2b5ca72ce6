// Placeholder (ma-views) for Android.Util.IAttributeSet (views' constructors take one); whoever owns Android.Util replaces it.
namespace Android.Util
{
    public partial interface IAttributeSet : Android.Runtime.IJavaObject { }
}
