// Stand-in for Android's LocationListener and the location event args (no Android here).
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    /// <summary>
    /// Only Available is defined in this stub. Android's enum also has OutOfService (0) and
    /// TemporarilyUnavailable (1).
    /// </summary>
    public enum Availability
    {
        Available = 2,
    }

    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location location) { Location = location; }
        public Location Location { get; private set; }
    }

    public class ProviderDisabledEventArgs : EventArgs
    {
        public ProviderDisabledEventArgs(string provider) { Provider = provider; }
        public string Provider { get; private set; }
    }

    public class ProviderEnabledEventArgs : EventArgs
    {
        public ProviderEnabledEventArgs(string provider) { Provider = provider; }
        public string Provider { get; private set; }
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(string provider, Availability status, Bundle extras)
        {
            Provider = provider;
            Status = status;
            Extras = extras;
        }
        public string Provider { get; private set; }
        public Availability Status { get; private set; }
        public Bundle Extras { get; private set; }
    }
}
