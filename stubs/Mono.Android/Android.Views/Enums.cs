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

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
        AdjustResize = 16, AdjustPan = 32,
    }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024 }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

    public enum Keycode { Back = 4, Del = 67, Enter = 66 }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
}
