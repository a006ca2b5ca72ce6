/*
 * Extends the serial link contract with the Bluetooth device, socket, read timeout and a
 * forced-Bluetooth flag.
 */
using Android.Bluetooth;

namespace SelviZa.Common.BusinessLayer.Interface
{
    public interface IBluetoothCommunications : ISerialCommunications
    {
        object BTDevice { get; }
        int ReadTimeout { get; set; }
        bool ForcedBT { get; }
        BluetoothSocket Socket { get; }
    }
}
