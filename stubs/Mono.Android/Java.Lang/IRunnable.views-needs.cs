// Placeholder (ma-views) for Java.Lang.IRunnable (View.Post takes one); the owner's version replaces it.
namespace Java.Lang
{
    public partial interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }
}
