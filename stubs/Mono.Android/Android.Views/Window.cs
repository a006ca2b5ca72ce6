// Stands in for Android's Android.Views.Window (no Android here): its title is the activity's; the other settings change nothing on a headless screen.
using System;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        readonly Android.App.Activity activity;
        internal Window(Android.App.Activity activity) { this.activity = activity; }

        public void SetTitle(string title) { activity.Title = title; }
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetDimAmount(float amount) { }
        public void SetSoftInputMode(SoftInput mode) { }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 1024,
    }

    [Flags]
    public enum SoftInput
    {
        StateAlwaysHidden = 3,
        StateAlwaysVisible = 5,
        AdjustResize = 16,
        AdjustPan = 32,
    }
}
