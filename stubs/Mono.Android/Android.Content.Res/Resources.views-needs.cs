// Placeholder (ma-views) for Android.Content.Res.Resources, as far as the views call it; the owner's version replaces it.
namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public virtual string GetString(int id) => throw new System.NotImplementedException();
        public virtual string[] GetStringArray(int id) => throw new System.NotImplementedException();
    }
}
