// Stand-in for Android's BluetoothAdapter (no Android here): the host's Bluetooth (Android.Host.Hardware).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Host;

namespace Android.Bluetooth
{
    public sealed partial class BluetoothAdapter : Java.Lang.Object
    {
        static readonly BluetoothAdapter defaultAdapter = new BluetoothAdapter();

        BluetoothAdapter() { }

        public static BluetoothAdapter DefaultAdapter { get { return defaultAdapter; } }

        /// <summary>
        /// Always true in this stub, unlike Android, where it is false while Bluetooth is turned
        /// off.
        /// </summary>
        public bool IsEnabled { get { return true; } }

        public ICollection<BluetoothDevice> BondedDevices { get { return Host.Hardware.PairedDevices(); } }

        public BluetoothDevice GetRemoteDevice(string address)
        {
            if (address == null || !Regex.IsMatch(address, "^([0-9A-F]{2}:){5}[0-9A-F]{2}$"))
                throw new Java.Lang.IllegalArgumentException(address + " is not a valid Bluetooth address");
            return Host.Hardware.PairedDevices().Find(d => d.Address == address) ?? new BluetoothDevice(address, null, null);
        }
    }
}
