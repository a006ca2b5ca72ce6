// Stands in for Android's Android.OS.PowerManager and its wake locks (no Android here): a lock only counts whether it is held.
using System;

namespace Android.OS
{
    public sealed class PowerManager : Java.Lang.Object
    {
        PowerManager() { }

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) { return new WakeLock(); }

        public sealed class WakeLock : Java.Lang.Object
        {
            int held;
            internal WakeLock() { }
            public void Acquire() { held++; }
            public void Release()
            {
                if (held == 0) throw new Java.Lang.RuntimeException("WakeLock under-locked");
                held--;
            }
        }
    }

    [Flags]
    public enum WakeLockFlags
    {
        ScreenDim = 6,
        OnAfterRelease = 0x20000000,
    }

    public sealed class HardwarePropertiesManager : Java.Lang.Object
    {
        HardwarePropertiesManager() { }
    }
}
