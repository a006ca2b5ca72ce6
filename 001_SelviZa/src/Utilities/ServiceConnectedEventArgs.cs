/*
 * Event data carrying the binder received when the location service connects.
 */
using Android.OS;
using System;

namespace SelviZa.Utilities
{
    public class ServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }
}
