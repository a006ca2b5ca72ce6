// Stand-in for Android's BluetoothSocket (no Android here): an RFCOMM link to the device stand-in.
using System;
using System.IO;
using Android.Host;

namespace Android.Bluetooth
{
    public sealed partial class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice device;

        internal BluetoothSocket(BluetoothDevice device) { this.device = device; }

        public bool IsConnected { get; private set; }
        public Stream InputStream { get; private set; }
        public Stream OutputStream { get; private set; }

        /// <summary>Throws Java.IO.IOException when the device is not paired or
        /// its stand-in does not answer.</summary>
        public void Connect()
        {
            Stream stream = null;
            try
            {
                if (device.Peer != null)
                    stream = device.Peer.Connect();
            }
            catch (Exception) { }
            if (stream == null)
                throw new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1");
            Link link = stream as Link;
            InputStream = link != null ? link.Input : stream;
            OutputStream = link != null ? link.Output : stream;
            IsConnected = true;
        }

        public void Close()
        {
            IsConnected = false;
            if (InputStream != null) InputStream.Close();
            if (OutputStream != null) OutputStream.Close();
        }
    }
}
