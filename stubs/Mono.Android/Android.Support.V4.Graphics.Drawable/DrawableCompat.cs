// Stand-in for Android.Support.V4.Graphics.Drawable.DrawableCompat (no Android here): named by a using static; no member is called.
namespace Android.Support.V4.Graphics.Drawable
{
    public static partial class DrawableCompat
    {
    }
}
