// Stands in for Android's Android.OS.Process and Android.OS.Debug.MemoryInfo (no Android here): this host process and its memory, read from /proc.
using System.IO;
using System.Linq;

namespace Android.OS
{
    public static class Process
    {
        // The first user id Android gives to apps.
        const int FirstApplicationUid = 10000;

        public static int MyPid() { return System.Environment.ProcessId; }
        /// <summary>
        /// Always 10000 here, whereas Android gives each app its own uid from that value upward.
        /// </summary>
        public static int MyUid() { return FirstApplicationUid; }
    }

    public static class Debug
    {
        public class MemoryInfo : Java.Lang.Object
        {
            public int TotalPrivateClean { get; internal set; }
            public int TotalPrivateDirty { get; internal set; }
            public int TotalSharedClean { get; internal set; }
            public int TotalSharedDirty { get; internal set; }

            // Sizes in kB, as /proc/PID/smaps_rollup gives them.
            internal static MemoryInfo Of(int pid)
            {
                var info = new MemoryInfo();
                string file = "/proc/" + pid + "/smaps_rollup";
                // Where this file does not exist, as off Linux, every size stays 0.
                if (!File.Exists(file)) return info;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] f = line.Split(new[] { ' ', ':' }, System.StringSplitOptions.RemoveEmptyEntries);
                    int kb;
                    if (f.Length < 2 || !int.TryParse(f[1], out kb)) continue;
                    switch (f[0])
                    {
                        case "Private_Clean": info.TotalPrivateClean = kb; break;
                        case "Private_Dirty": info.TotalPrivateDirty = kb; break;
                        case "Shared_Clean": info.TotalSharedClean = kb; break;
                        case "Shared_Dirty": info.TotalSharedDirty = kb; break;
                    }
                }
                return info;
            }
        }
    }
}
