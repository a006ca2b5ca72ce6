// Stand-in for Android.Views.MotionEvent (no Android here): the touches the host sends to a view.
using System;

namespace Android.Views
{
    public partial class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }

        readonly float x, y;
        public MotionEventActions Action { get; private set; }
        public float GetX() => x;
        public float GetY() => y;
    }
}
