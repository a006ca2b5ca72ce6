// Stand-in for Android.Views.Window (no Android here): holds an activity's content view and the window settings the app makes.
using System;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    public partial class Window : Java.Lang.Object
    {
        View content;

        public Window(Context context)
        {
            Context = context;
            DecorView = new FrameLayout(context);
        }

        public Context Context { get; private set; }
        public View DecorView { get; private set; }
        public string Title { get; private set; }
        public View CurrentFocus => DecorView.focused;

        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));

        public void SetContentView(View view)
        {
            var decor = (ViewGroup)DecorView;
            decor.RemoveAllViews();
            decor.AddView(view);
            content = view;
        }

        public T FindViewById<T>(int id) where T : View => (content ?? DecorView).FindViewById<T>(id);
        public View FindViewById(int id) => (content ?? DecorView).FindViewById(id);

        // Full screen, dimming and the soft keyboard mean nothing without a screen.
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetDimAmount(float amount) { }
        public void SetSoftInputMode(SoftInput mode) { }
        public void SetTitle(string title) { Title = title; }
    }
}
