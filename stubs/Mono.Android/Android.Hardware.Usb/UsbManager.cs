// Stand-in for Android's USB host API (no Android here): the USB printers the host attached (Android.Host.Hardware),
// each with one printer interface of a bulk OUT and a bulk IN endpoint, over a link to the device stand-in.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Host;

namespace Android.Hardware.Usb
{
    public enum UsbClass { Printer = 7 }

    public enum UsbAddressing { Out = 0, XferBulk = 2, In = 128 }

    public sealed class UsbManager : Java.Lang.Object
    {
        UsbManager() { }

        /// <summary>The attached devices by their device name.</summary>
        public IDictionary<string, UsbDevice> DeviceList { get { return Host.Hardware.UsbDevices().ToDictionary(d => d.DeviceName); } }

        /// <summary>Null when the device does not answer.</summary>
        public UsbDeviceConnection OpenDevice(UsbDevice device)
        {
            Link link = device.Peer.Connect() as Link;
            return link == null ? null : new UsbDeviceConnection(link);
        }
    }

    public sealed class UsbDevice : Java.Lang.Object
    {
        internal readonly SerialPeer Peer;
        readonly UsbInterface printer = new UsbInterface();

        internal UsbDevice(string deviceName, string productName, SerialPeer peer)
        {
            DeviceName = deviceName;
            ProductName = productName;
            Peer = peer;
        }

        public string DeviceName { get; private set; }
        public string ProductName { get; private set; }
        public int InterfaceCount { get { return 1; } }
        public UsbInterface GetInterface(int index) { return printer; }
    }

    public sealed class UsbInterface : Java.Lang.Object
    {
        readonly UsbEndpoint[] endpoints = { new UsbEndpoint(UsbAddressing.Out), new UsbEndpoint(UsbAddressing.In) };

        internal UsbInterface() { }

        public UsbClass InterfaceClass { get { return UsbClass.Printer; } }
        public int EndpointCount { get { return endpoints.Length; } }
        public UsbEndpoint GetEndpoint(int index) { return endpoints[index]; }
    }

    public sealed class UsbEndpoint : Java.Lang.Object
    {
        internal UsbEndpoint(UsbAddressing direction) { Direction = direction; }

        public UsbAddressing Direction { get; private set; }
        public UsbAddressing Type { get { return UsbAddressing.XferBulk; } }
    }

    public sealed class UsbDeviceConnection : Java.Lang.Object
    {
        readonly Link link;

        internal UsbDeviceConnection(Link link) { this.link = link; }

        public bool ClaimInterface(UsbInterface usbInterface, bool force) { return !link.Closed; }

        /// <summary>OUT: writes the bytes; IN: reads what the device has sent, waiting at most timeout ms.
        /// The bytes moved, or -1 when nothing moved.</summary>
        public int BulkTransfer(UsbEndpoint endpoint, byte[] buffer, int offset, int length, int timeout)
        {
            try
            {
                if (endpoint.Direction == UsbAddressing.Out)
                {
                    link.Write(buffer, offset, length);
                    return length;
                }
                for (int waited = 0; link.Available == 0 && waited < timeout; waited += 10)
                    Thread.Sleep(10);
                return link.Available == 0 ? -1 : link.Read(buffer, offset, length);
            }
            catch (IOException) { return -1; }
        }

        public void Close() { link.Dispose(); }
    }
}
