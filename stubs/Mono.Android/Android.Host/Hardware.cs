// Stand-in for the phone's radios and sensors as the host sets them (no Android here).
// Bluetooth pairing, USB devices, the GPS position, a contactless card, the camera's picture, the phone's ids:
// device stand-ins plug in here; Android.Bluetooth, .Hardware.Usb, .Locations, .Nfc and .Telephony read from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.Bluetooth;
using Android.Hardware.Usb;
using Android.Locations;
using Android.Nfc;

namespace Android.Host
{
    /// <summary>A paired Bluetooth device: gives the app's end of a duplex byte stream on each
    /// connect, or null (or throws) when the device is off.</summary>
    public interface IBluetoothPeer
    {
        Stream Connect();
    }

    /// <summary>A serial (SPP) device stand-in: each connect makes a link and runs Serve on the
    /// device's end in a thread of its own.</summary>
    public abstract class SerialPeer : IBluetoothPeer
    {
        public Stream Connect()
        {
            Link device;
            Link app = Link.Pair(out device);
            Thread thread = new Thread(() => { try { Serve(device); } catch (IOException) { } finally { device.Dispose(); } });
            thread.IsBackground = true;
            thread.UnsafeStart();       // the device's own thread, not the app's work
            return app;
        }

        /// <summary>Reads what the app writes (Read gives 0 once the app has closed; Available says
        /// what is waiting) and writes the device's replies.</summary>
        protected abstract void Serve(Link link);
    }

    /// <summary>One end of an in-process duplex byte link. Read blocks until bytes come or the
    /// link closes (then 0); Write to a closed link throws IOException.</summary>
    public sealed class Link : Stream
    {
        sealed class Pipe { public readonly Queue<byte> Bytes = new Queue<byte>(); public bool Closed; }

        readonly Pipe inbox, outbox;

        Link(Pipe inbox, Pipe outbox) { this.inbox = inbox; this.outbox = outbox; }

        /// <summary>Makes a link: returns one end and gives the other.</summary>
        public static Link Pair(out Link other)
        {
            Pipe a = new Pipe(), b = new Pipe();
            other = new Link(b, a);
            return new Link(a, b);
        }

        /// <summary>The reading half and the writing half of this end, as a socket hands them out.</summary>
        public Link Input { get { return new Link(inbox, null); } }
        public Link Output { get { return new Link(null, outbox); } }

        /// <summary>Bytes that a Read would give now.</summary>
        public int Available { get { if (inbox == null) return 0; lock (inbox) return inbox.Bytes.Count; } }

        /// <summary>True once either end has closed the link.</summary>
        public bool Closed { get { Pipe pipe = inbox ?? outbox; lock (pipe) return pipe.Closed; } }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (inbox == null) throw new NotSupportedException();
            lock (inbox)
            {
                while (inbox.Bytes.Count == 0 && !inbox.Closed)
                    Monitor.Wait(inbox);
                int n = 0;
                while (n < count && inbox.Bytes.Count > 0)
                    buffer[offset + n++] = inbox.Bytes.Dequeue();
                return n;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (outbox == null) throw new NotSupportedException();
            lock (outbox)
            {
                if (outbox.Closed) throw new IOException("Broken pipe");
                for (int i = 0; i < count; i++)
                    outbox.Bytes.Enqueue(buffer[offset + i]);
                Monitor.PulseAll(outbox);
            }
        }

        protected override void Dispose(bool disposing)
        {
            foreach (Pipe pipe in new[] { inbox, outbox })
                if (pipe != null)
                    lock (pipe) { pipe.Closed = true; Monitor.PulseAll(pipe); }
            base.Dispose(disposing);
        }

        public override void Flush() { }
        public override bool CanRead { get { return inbox != null; } }
        public override bool CanWrite { get { return outbox != null; } }
        public override bool CanSeek { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }

    public static class Hardware
    {
        static readonly List<BluetoothDevice> paired = new List<BluetoothDevice>();

        /// <summary>Pairs a device (address as Android gives it: upper-case hex, colon-separated).</summary>
        public static void Pair(string name, string address, IBluetoothPeer peer)
        {
            lock (paired)
            {
                paired.RemoveAll(d => d.Address == address);
                paired.Add(new BluetoothDevice(address, name, peer));
            }
        }

        internal static List<BluetoothDevice> PairedDevices()
        {
            lock (paired) return new List<BluetoothDevice>(paired);
        }

        static readonly List<UsbDevice> usb = new List<UsbDevice>();

        /// <summary>Plugs a USB printer (its product name) into the phone's USB host port.</summary>
        public static void AttachUsbPrinter(string productName, SerialPeer peer)
        {
            lock (usb) usb.Add(new UsbDevice("/dev/bus/usb/001/" + (usb.Count + 2).ToString("D3"), productName, peer));
        }

        internal static List<UsbDevice> UsbDevices()
        {
            lock (usb) return new List<UsbDevice>(usb);
        }

        /// <summary>Where the GPS is: each fix from here on reports it, with the time of the fix.</summary>
        public static void SetPosition(double latitude, double longitude, float accuracy = 5f)
        {
            LocationManager.Instance.SetPosition(latitude, longitude, accuracy);
        }

        /// <summary>Satellites the GPS sees (all used in the fix while there is a position).</summary>
        public static int Satellites = 8;

        /// <summary>Holds a contactless card to the phone: the app's IsoDep commands go to the
        /// responder, which gives the card's reply (data and status word). False when the app is
        /// not reading.</summary>
        public static bool PresentTag(Func<byte[], byte[]> responder)
        {
            return NfcAdapter.Present(new Tag(responder));
        }

        /// <summary>The image file the camera sees.</summary>
        public static string CameraImage;

        /// <summary>Takes a picture into path (a copy of CameraImage); false when there is none.</summary>
        public static bool TakePicture(string path)
        {
            if (CameraImage == null || !File.Exists(CameraImage))
                return false;
            File.Copy(CameraImage, path, true);
            return true;
        }

        /// <summary>The phone's device id (IMEI).</summary>
        public static string DeviceId = "000000000000000";
    }
}
