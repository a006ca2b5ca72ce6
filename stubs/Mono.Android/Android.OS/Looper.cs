// Stands in for Android's Android.OS.Looper (no Android here): a thread's message queue, run in order by due time.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        [ThreadStatic] static Looper mine;
        static Looper main;
        readonly List<(long due, long seq, Action act)> queue = new List<(long, long, Action)>();
        long seq;
        internal bool Busy;
        internal Thread Thread { get; private set; }

        public static Looper MainLooper { get { return main; } }
        public static Looper MyLooper() { return mine; }
        internal static void PrepareMain() { main = mine = new Looper { Thread = Thread.CurrentThread }; }
        internal static void Loop() { mine.Run(); }
        internal bool IsCurrent { get { return Thread == Thread.CurrentThread; } }

        internal void Post(Action act, long delayMillis)
        {
            lock (queue)
            {
                // Due times count on TickCount64, which keeps running through deep sleep, whereas
                // Android's handlers use uptimeMillis, which stops then.
                long due = System.Environment.TickCount64 + Math.Max(0, delayMillis);
                int i = queue.Count;
                while (i > 0 && queue[i - 1].due > due) i--;
                queue.Insert(i, (due, seq++, act));
                Monitor.PulseAll(queue);
            }
        }

        // True when nothing is running and no message is due now.
        internal bool Idle
        {
            get { lock (queue) return !Busy && (queue.Count == 0 || queue[0].due > System.Environment.TickCount64); }
        }

        void Run()
        {
            while (true)
            {
                Action act;
                lock (queue)
                {
                    while ((queue.Count == 0 || queue[0].due > System.Environment.TickCount64))
                        Monitor.Wait(queue, queue.Count == 0 ? 1000 : (int)Math.Max(1, queue[0].due - System.Environment.TickCount64));
                    act = queue[0].act;
                    queue.RemoveAt(0);
                    Busy = true;
                }
                try { act(); }
                catch (Exception ex) { Android.Host.Device.Crash(ex); }
                finally { Busy = false; }
            }
        }
    }
}
