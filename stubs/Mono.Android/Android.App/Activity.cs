// Stand-in for Android.App.Activity (no Android here): see stubs/Mono.Android.
using System;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public partial class Activity : ContextThemeWrapper
    {
        public Activity() { }
        protected Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
