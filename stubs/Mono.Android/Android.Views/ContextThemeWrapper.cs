// Stand-in for Android.Views.ContextThemeWrapper (no Android here): see stubs/Mono.Android.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public partial class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        protected ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
