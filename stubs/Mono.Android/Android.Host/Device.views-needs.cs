// Placeholder (ma-views) for the parts of Android.Host.Device that the views use; the owner's version replaces it.
using System;
using System.Collections.Generic;

namespace Android.Host
{
    public static partial class Device
    {
        public static readonly List<string> Toasts = new List<string>();
        public static void Post(Action action) => throw new NotImplementedException();
    }
}
