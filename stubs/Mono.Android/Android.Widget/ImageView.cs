// Stand-in for Android.Widget.ImageView and ImageButton (no Android here): they keep the image they were given and draw nothing.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public partial class ImageView : Android.Views.View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ImageView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Drawable Drawable { get; private set; }
        public int ImageResource { get; private set; }

        public void SetImageBitmap(Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable(bm); ImageResource = 0; }
        public void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResource = 0; }
        public void SetImageResource(int resId) { Drawable = null; ImageResource = resId; }
        public void SetScaleType(ScaleType scaleType) { }
        public void SetColorFilter(Color color) { }

        public enum ScaleType { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Focusable = true; }
    }
}
