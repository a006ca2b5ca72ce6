// Stand-in for Android's BluetoothDevice (no Android here): a paired one has a device stand-in behind it.
using Android.Host;
using Java.Util;

namespace Android.Bluetooth
{
    public sealed partial class BluetoothDevice : Java.Lang.Object
    {
        internal readonly IBluetoothPeer Peer;

        internal BluetoothDevice(string address, string name, IBluetoothPeer peer)
        {
            Address = address;
            Name = name;
            Peer = peer;
        }

        public string Address { get; private set; }

        /// <summary>Null for a device that is not paired (its name is unknown).</summary>
        public string Name { get; private set; }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) { return new BluetoothSocket(this); }

        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(UUID uuid) { return new BluetoothSocket(this); }
    }
}
