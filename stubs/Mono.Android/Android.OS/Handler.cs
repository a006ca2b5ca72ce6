// Stands in for Android's Android.OS.Handler (no Android here): posts work to a looper's thread.
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler(Looper looper) { this.looper = looper; }
        protected Handler(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { looper = Looper.MainLooper; }

        public bool Post(Action action) { looper.Post(action, 0); return true; }
    }
}
