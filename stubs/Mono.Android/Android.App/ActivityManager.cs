// Stands in for Android's Android.App.ActivityManager (no Android here): the memory of this machine as the .NET runtime sees it.
using System;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        ActivityManager() { }

        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            GCMemoryInfo gc = GC.GetGCMemoryInfo();
            outInfo.TotalMem = gc.TotalAvailableMemoryBytes;
            outInfo.AvailMem = gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes;
            outInfo.LowMemory = gc.MemoryLoadBytes >= gc.HighMemoryLoadThresholdBytes;
        }

        public Android.OS.Debug.MemoryInfo[] GetProcessMemoryInfo(int[] pids) { return Array.ConvertAll(pids, Android.OS.Debug.MemoryInfo.Of); }

        public class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; set; }
            public long TotalMem { get; set; }
            public bool LowMemory { get; set; }
        }
    }
}
