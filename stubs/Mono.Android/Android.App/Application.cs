// Stands in for Android's Android.App.Application (no Android here): the app's one application context.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        static Application instance;

        public Application() { }
        protected Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public static Context Context { get { return instance ?? (instance = new Application()); } }
    }
}
