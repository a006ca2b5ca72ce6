// Stands in for Android's Android.OS.Handler (no Android here): posts work to a looper's thread.
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler(Looper looper) { this.looper = looper; }
        protected Handler(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { looper = Looper.MainLooper; }

        int generation;

        public bool Post(Action action) { int posted = generation; looper.Post(() => { if (posted == generation) action(); }, 0); return true; }
        // Drops what is posted and not yet run (no tokens are used, so every token means all).
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) { generation++; }
    }
}
