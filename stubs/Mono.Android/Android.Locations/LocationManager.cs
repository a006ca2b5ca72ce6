// Stand-in for Android's LocationManager, LocationProvider and Criteria (no Android here).
// One provider, "gps", always enabled, reporting the position the host gives (Android.Host.Hardware):
// a fix on each new position, on each request and then one a second while it stays there, each with
// its own time; listeners get them on the UI thread, at most once per their minimum time.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Host;
using Android.OS;

namespace Android.Locations
{
    public partial class LocationManager : Java.Lang.Object
    {
        internal static readonly LocationManager Instance = new LocationManager();
        const string Gps = "gps";

        sealed class Request { public ILocationListener Listener; public long MinTime, Last; }

        readonly List<Request> requests = new List<Request>();
        readonly List<GnssStatus.Callback> callbacks = new List<GnssStatus.Callback>();
        readonly Timer timer;
        Location position;
        long lastTime;

        LocationManager() { timer = new Timer(state => Fix(false), null, 1000, 1000); }

        public IList<string> GetProviders(Criteria criteria, bool enabledOnly)
        {
            List<string> names = new List<string>();
            if (GetProvider(Gps).MeetsCriteria(criteria))
                names.Add(Gps);
            return names;
        }

        public LocationProvider GetProvider(string name) { return name == Gps ? new LocationProvider() : null; }

        /// <summary>
        /// minDistance is ignored and no location permission is checked here, whereas Android also
        /// holds updates back until the device has moved that far, and throws SecurityException
        /// without the permission.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (provider != Gps)
                throw new Java.Lang.IllegalArgumentException("provider doesn't exist: " + provider);
            lock (requests)
            {
                requests.RemoveAll(r => r.Listener == listener);
                requests.Add(new Request { Listener = listener, MinTime = minTime });
            }
            Fix(false);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (requests) requests.RemoveAll(r => r.Listener == listener);
        }

        /// <summary>
        /// The handler is ignored and callbacks go through Device.Post, whereas Android runs them
        /// on the given handler's thread.
        /// </summary>
        public bool RegisterGnssStatusCallback(GnssStatus.Callback callback, Handler handler)
        {
            lock (requests) callbacks.Add(callback);
            return true;
        }

        public void UnregisterGnssStatusCallback(GnssStatus.Callback callback)
        {
            lock (requests) callbacks.Remove(callback);
        }

        /// <summary>
        /// Returns a new GpsStatus on each call and ignores status, whereas Android fills in and
        /// returns the object passed when it is not null.
        /// </summary>
        public GpsStatus GetGpsStatus(GpsStatus status) { return new GpsStatus(Status()); }

        GnssStatus Status() { return new GnssStatus(Host.Hardware.Satellites, position == null ? 0 : Host.Hardware.Satellites); }

        internal void SetPosition(double latitude, double longitude, float accuracy)
        {
            lock (requests)
                position = new Location(Gps) { Latitude = latitude, Longitude = longitude, Accuracy = accuracy, HasAccuracy = true };
            Fix(true);
        }

        /// <summary>A fix at the current position for the listeners that are due (all of them when
        /// the position is new) and the satellite status for the callbacks, posted to the UI thread.</summary>
        void Fix(bool all)
        {
            List<Action> deliveries = new List<Action>();
            lock (requests)
            {
                if (position == null)
                    return;
                lastTime = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), lastTime + 1);
                Location fix = new Location(Gps) { Latitude = position.Latitude, Longitude = position.Longitude, Accuracy = position.Accuracy, HasAccuracy = true, Time = lastTime };
                foreach (Request request in requests)
                    if (all || lastTime - request.Last >= request.MinTime)
                    {
                        request.Last = lastTime;
                        ILocationListener listener = request.Listener;
                        deliveries.Add(() => { if (Listening(listener)) listener.OnLocationChanged(fix); });
                    }
                GnssStatus status = Status();
                foreach (GnssStatus.Callback callback in callbacks)
                    deliveries.Add(() => { lock (requests) if (!callbacks.Contains(callback)) return; callback.OnSatelliteStatusChanged(status); });
            }
            foreach (Action delivery in deliveries)
                Device.Post(delivery);
        }

        bool Listening(ILocationListener listener)
        {
            lock (requests) return requests.Exists(r => r.Listener == listener);
        }
    }

    public partial class LocationProvider : Java.Lang.Object
    {
        internal LocationProvider() { }

        public Accuracy Accuracy { get { return Accuracy.Fine; } }
        public Power PowerRequirement { get { return Power.High; } }

        public bool MeetsCriteria(Criteria criteria)
        {
            return criteria.Accuracy == Accuracy.NoRequirement || criteria.Accuracy == Accuracy;
        }
    }

    public partial class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
    }

    public enum Accuracy
    {
        NoRequirement = 0,
        Fine = 1,
    }

    public enum Power
    {
        High = 3,
    }
}
