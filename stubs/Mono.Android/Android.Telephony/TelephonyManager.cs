// Stand-in for Android's TelephonyManager (no Android here): ids from Android.Host.Hardware.
using Android.Host;

namespace Android.Telephony
{
    public partial class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }

        public string DeviceId { get { return Hardware.DeviceId; } }

        public TelephonyPhoneType PhoneType { get { return TelephonyPhoneType.Gsm; } }
    }

    public enum TelephonyPhoneType
    {
        None = 0,
        Gsm = 1,
    }
}
