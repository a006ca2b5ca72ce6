// Stand-in for the enums of Android.Views (no Android here), with Android's values.
using System;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Top = 48, Bottom = 80, Center = 17,
    }

    public enum FocusSearchDirection { Up = 33, Down = 130 }

    public enum Keycode { Enter = 66 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
}
