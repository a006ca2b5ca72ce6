// Placeholder (ma-core needs it to compile; owner ma-views): stands in for Android's View lookups, ViewGroup and LayoutInflater (no Android here).
namespace Android.Views
{
    public partial class View
    {
        public T FindViewById<T>(int id) where T : View { throw new System.NotImplementedException(); }
        public View FindViewById(int id) { throw new System.NotImplementedException(); }
        public View FindFocus() { return null; }
    }
    public class ViewGroup : View
    {
        public ViewGroup(Android.Content.Context context) : base(context) { }
        public void RemoveAllViews() { }
        public void AddView(View child) { }
    }
    public class LayoutInflater : Java.Lang.Object
    {
        public static LayoutInflater From(Android.Content.Context context) { throw new System.NotImplementedException(); }
        public View Inflate(int resource, ViewGroup root) { throw new System.NotImplementedException(); }
    }
}
