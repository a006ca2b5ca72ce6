// Stands in for Android's Android.Net.ConnectivityManager and NetworkInfo (no Android here): the device is on a connected Wi-Fi network.
namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        ConnectivityManager() { }
        /// <summary>
        /// Never null here, unlike Android, which gives null when no network is active.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo { get { return new NetworkInfo(); } }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo() { }
        public ConnectivityType Type { get { return ConnectivityType.Wifi; } }
        public int Subtype { get { return 0; } }
        public string ExtraInfo { get { return null; } }
        public string Reason { get { return null; } }
        public bool IsRoaming { get { return false; } }
        public bool IsFailover { get { return false; } }
        public bool IsConnectedOrConnecting { get { return true; } }
        public bool IsConnected { get { return true; } }
        public bool IsAvailable { get { return true; } }
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }
}
