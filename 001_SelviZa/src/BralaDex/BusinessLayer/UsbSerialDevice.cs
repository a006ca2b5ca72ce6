using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Hardware.Usb;

using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.BralaDex.BusinessLayer
{
    /// <summary>
    /// Serial link to a USB printer over Android's USB host API: the first attached device with a
    /// printer interface, written through its bulk OUT endpoint and read through its bulk IN one.
    /// </summary>
    public class UsbSerialDevice : ISerialCommunications
    {
        private UsbManager manager;
        private UsbDevice device;
        private UsbInterface printerInterface;
        private UsbEndpoint output, input;
        private UsbDeviceConnection connection;

        public UsbSerialDevice(Activity parent)
        {
            manager = (UsbManager)parent.GetSystemService(Context.UsbService);
            foreach (UsbDevice attached in manager.DeviceList.Values)
                for (int i = 0; device == null && i < attached.InterfaceCount; i++)
                    if (attached.GetInterface(i).InterfaceClass == UsbClass.Printer)
                    {
                        device = attached;
                        printerInterface = attached.GetInterface(i);
                    }
            for (int i = 0; printerInterface != null && i < printerInterface.EndpointCount; i++)
            {
                UsbEndpoint endpoint = printerInterface.GetEndpoint(i);
                if (endpoint.Type == UsbAddressing.XferBulk)
                {
                    if (endpoint.Direction == UsbAddressing.Out) output = endpoint; else input = endpoint;
                }
            }
        }

        public string ConnectMethod => "1";

        /// <summary>The printer's product name, or "Unknown" when no USB printer is attached.</summary>
        public string Name => device == null ? "Unknown" : device.ProductName;

        public bool IsOpen => connection != null;

        public bool Open()
        {
            if (connection == null && device != null)
            {
                connection = manager.OpenDevice(device);
                if (connection != null && !connection.ClaimInterface(printerInterface, true))
                    Close();
            }
            return connection != null;
        }

        public void Close()
        {
            connection?.Close();
            connection = null;
        }

        public bool Send(byte[] dataToSend) => Send(dataToSend, 0, dataToSend.Length);

        public bool Send(byte[] dataToSend, int offset, int numberOfBytes) =>
            connection != null && output != null && connection.BulkTransfer(output, dataToSend, offset, numberOfBytes, 5000) == numberOfBytes;

        public string Receive() => Encoding.ASCII.GetString(ReceiveBytes());

        public byte[] ReceiveBytes() => ReceiveBytes(200);

        /// <summary>One bulk IN read of at most 512 bytes, waiting at most timeOut ms; empty when nothing came.</summary>
        public byte[] ReceiveBytes(int timeOut)
        {
            byte[] buffer = new byte[512];
            int read = connection != null && input != null ? connection.BulkTransfer(input, buffer, 0, buffer.Length, timeOut) : 0;
            Array.Resize(ref buffer, Math.Max(read, 0));
            return buffer;
        }

        public byte[] ReceiveBytesAsync(int timeout) => ReceiveBytes(timeout);
    }
}
