// Stand-in for Android.Widget's layouts (no Android here): containers; they lay nothing out.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Orientation Orientation { get; set; }
        /// <summary>
        /// Ignores the gravity, which Android's LinearLayout stores and applies to its children.
        /// </summary>
        public virtual void SetGravity(GravityFlags gravity) { }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }

        /// <summary>
        /// Scrolls nothing and always reports true; Android's ScrollView scrolls to the top or
        /// bottom and returns whether it moved.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
        public void SmoothScrollTo(int x, int y) { }
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
    }
}
