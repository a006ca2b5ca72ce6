// Stands in for Android's Android.Util.Log (no Android here): log lines go to logcat.txt in the device's data folder, each line of a message with its own head, as logcat shows them.
using System;
using System.IO;

namespace Android.Util
{
    public static class Log
    {
        static readonly object sync = new object();

        static int Write(char priority, string tag, string msg)
        {
            string head = DateTime.Now.ToString("MM-dd HH:mm:ss.fff") + " " + priority + "/" + tag + ": ", line = head + msg.Replace("\n", System.Environment.NewLine + head) + System.Environment.NewLine;
            lock (sync) File.AppendAllText(Path.Combine(Android.Host.Device.DataFolder, "logcat.txt"), line);
            return line.Length;
        }

        public static int Debug(string tag, string msg) { return Write('D', tag, msg); }
        public static int Error(string tag, string msg) { return Write('E', tag, msg); }
    }
}
