// Stand-in for Android.Graphics.Drawables (no Android here): they draw nothing.
using System;

namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
        public void SetColorFilter(ColorFilter filter) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; private set; }
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; private set; }
    }
}
