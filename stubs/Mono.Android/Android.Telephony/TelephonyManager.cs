// Stand-in for Android's TelephonyManager (no Android here): ids from Android.Host.Hardware; the device has no mobile
// network (it is on Wi-Fi, see ConnectivityManager), so no operator and mobile data disconnected.
using Android.Host;

namespace Android.Telephony
{
    public partial class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }

        public string DeviceId { get { return Host.Hardware.DeviceId; } }

        public TelephonyPhoneType PhoneType { get { return TelephonyPhoneType.Gsm; } }

        public string NetworkOperatorName { get { return ""; } }

        public DataConnectionStatus DataState { get { return DataConnectionStatus.Disconnected; } }
    }

    public enum DataConnectionStatus
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Suspended = 3,
    }

    public enum TelephonyPhoneType
    {
        None = 0,
        Gsm = 1,
    }
}
