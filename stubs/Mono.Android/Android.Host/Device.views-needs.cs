// Placeholder (ma-views) for the parts of Android.Host.Device that the views use; the owner's version replaces it.
using System;
using System.Collections.Generic;

namespace Android.Host
{
    public static partial class Device
    {
        public static readonly List<string> Toasts = new List<string>();
        // The real Device runs these on the UI thread's looper.
        public static readonly Queue<Action> Posted = new Queue<Action>();
        public static void Post(Action action) { lock (Posted) Posted.Enqueue(action); }
    }
}
