// Placeholder (ma-views) for the view members of Android.App.Activity: the content lives in the activity's Window.
using Android.Views;

namespace Android.App
{
    public partial class Activity
    {
        Window window;
        public virtual Window Window => window ??= new Window(this);
        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public View FindViewById(int id) => Window.FindViewById(id);
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public View CurrentFocus => Window.CurrentFocus;
    }
}
