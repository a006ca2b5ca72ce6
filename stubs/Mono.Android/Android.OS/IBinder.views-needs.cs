// Placeholder (ma-views) for Android.OS.IBinder (a view's WindowToken); the owner's version replaces it.
namespace Android.OS
{
    public partial interface IBinder : Android.Runtime.IJavaObject { }
}
