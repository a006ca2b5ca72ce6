// Stand-in for Android.Graphics.Drawables (no Android here): drawables that keep what they show and draw nothing.
using System;

namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
        public ColorFilter ColorFilter { get; private set; }
        public void SetColorFilter(ColorFilter filter) { ColorFilter = filter; }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = new PorterDuffColorFilter(color, mode); }
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) : this(bitmap) { }

        public Bitmap Bitmap { get; private set; }
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; private set; }
    }
}
