// Stand-in for Android.Widget.ProgressBar and RatingBar (no Android here): they keep their values.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class ProgressBar : View
    {
        int progress, max = 100;

        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public virtual int Max { get => max; set { max = Math.Max(0, value); progress = Math.Min(progress, max); } }
        public virtual int Progress { get => progress; set => progress = Math.Max(0, Math.Min(value, max)); }
        public Drawable ProgressDrawable { get; set; }
    }

    public partial class RatingBar : ProgressBar
    {
        float rating;

        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public int NumStars { get; set; } = 5;
        public float StepSize { get; set; } = 0.5f;
        public bool IsIndicator { get; set; }

        public float Rating
        {
            get => rating;
            set
            {
                // The rating is clamped to 0..NumStars but not rounded to StepSize, and Progress
                // is left alone; Android's RatingBar keeps the rating as progress, so it lands on
                // a StepSize multiple.
                var r = Math.Max(0, Math.Min(value, NumStars));
                if (r == rating) return;
                rating = r;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, r, false));
            }
        }

        public partial class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; private set; }
            public float Rating { get; private set; }
            public bool FromUser { get; private set; }
        }
    }
}
