// Placeholder (ma-core needs it to compile; owner ma-views): stands in for Android's Color and Drawable (no Android here).
namespace Android.Graphics
{
    public struct Color { public Color(int argb) { } }
}
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object { }
}
