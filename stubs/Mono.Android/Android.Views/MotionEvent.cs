// Stand-in for Android.Views.MotionEvent and KeyEvent (no Android here): the touch and key events the host sends to a view.
using System;

namespace Android.Views
{
    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; RawX = x; RawY = y; }

        public MotionEventActions Action { get; private set; }
        public MotionEventActions ActionMasked => Action;
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        public float GetX() => RawX;
        public float GetY() => RawY;
    }

    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; private set; }
        public Keycode KeyCode { get; private set; }
    }
}
