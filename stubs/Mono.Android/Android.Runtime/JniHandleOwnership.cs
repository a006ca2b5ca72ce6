// Stand-in for Xamarin.Android's Android.Runtime (no Android here): see stubs/Mono.Android.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
        DoNotRegister = 16,
    }

    public interface IJavaObject : System.IDisposable
    {
        System.IntPtr Handle { get; }
    }
}
