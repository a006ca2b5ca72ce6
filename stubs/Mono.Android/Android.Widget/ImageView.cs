// Stand-in for Android.Widget.ImageView and ImageButton (no Android here): they draw nothing.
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

        /// <summary>
        /// These setters ignore their arguments; Android's ImageView keeps and shows what it is
        /// given.
        /// </summary>
        public void SetImageBitmap(Bitmap bm) { }
        public void SetImageDrawable(Drawable drawable) { }
        public void SetImageResource(int resId) { }
        public void SetScaleType(ScaleType scaleType) { }

        public enum ScaleType { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
    }
}
