// Stand-in for Android.Content.Context (no Android here): see stubs/Mono.Android.
using System;
using Android.Runtime;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
