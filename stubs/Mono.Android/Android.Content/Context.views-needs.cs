// Placeholder (ma-views) for members of Android.Content.Context that the views call; the owner's version replaces it.
namespace Android.Content
{
    public abstract partial class Context
    {
        public virtual Android.Content.Res.Resources Resources => throw new System.NotImplementedException();
        public string GetString(int resId) => Resources.GetString(resId);
    }
}
