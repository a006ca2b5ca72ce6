// Stand-in for Android.Views.View (no Android here): see stubs/Mono.Android.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        protected View(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context Context { get; private set; }
        public virtual int Id { get; set; }
    }
}
