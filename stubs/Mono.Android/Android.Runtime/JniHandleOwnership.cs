// Stand-in for Xamarin.Android's Android.Runtime (no Android here): see stubs/Mono.Android.
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
        DoNotRegister = 16,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public static class Extensions
    {
        /// <summary>The object as a wrapper of type T, for the same Java object.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
            => instance == null ? null : instance as TResult ?? (TResult)(object)Java.Lang.Object.GetObject(instance.Handle, JniHandleOwnership.DoNotTransfer, typeof(TResult));
    }
}
