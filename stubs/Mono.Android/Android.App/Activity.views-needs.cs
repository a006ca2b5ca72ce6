// Placeholder (ma-views) for the view members of Android.App.Activity, as the views and Screen use them; the owner's version replaces it.
using Android.Views;

namespace Android.App
{
    public partial class Activity
    {
        View content;
        Window window;
        public Window Window => window ??= new Window(this);
        public string Title { get; set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public View CurrentFocus => content?.FindFocus();
        internal View Content => content;
        public virtual void SetContentView(int layoutResID) { content = LayoutInflater.Inflate(layoutResID, null); }
        public virtual void SetContentView(View view) { content = view; }
        public T FindViewById<T>(int id) where T : View => content?.FindViewById<T>(id);
        public View FindViewById(int id) => content?.FindViewById(id);
    }
}
