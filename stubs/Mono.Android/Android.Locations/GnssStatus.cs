// Stand-in for Android's GnssStatus, GpsStatus and GpsSatellite (no Android here).
using System.Collections.Generic;
using Java.Lang;
using Java.Util;

namespace Android.Locations
{
    public sealed partial class GnssStatus : Java.Lang.Object
    {
        readonly int used;

        internal GnssStatus(int count, int used) { SatelliteCount = count; this.used = used; }

        public int SatelliteCount { get; private set; }

        /// <summary>
        /// The stub counts the first `used` indices as used in the fix and checks no index range.
        /// Android instead reports a flag that the receiver set for each satellite.
        /// </summary>
        public bool UsedInFix(int satelliteIndex) { return satelliteIndex < used; }

        public abstract partial class Callback : Java.Lang.Object
        {
            public virtual void OnSatelliteStatusChanged(GnssStatus status) { }
        }
    }

    public sealed partial class GpsStatus : Java.Lang.Object
    {
        readonly List<GpsSatellite> satellites = new List<GpsSatellite>();

        internal GpsStatus(GnssStatus status)
        {
            for (int i = 0; i < status.SatelliteCount; i++)
                satellites.Add(new GpsSatellite(status.UsedInFix(i)));
        }

        public IIterable Satellites { get { return new Satellite(satellites); } }

        sealed class Satellite : Java.Lang.Object, IIterable, IIterator
        {
            readonly List<GpsSatellite> list;
            int next;
            public Satellite(List<GpsSatellite> list) { this.list = list; }
            public IIterator Iterator() { return new Satellite(list); }
            public bool HasNext { get { return next < list.Count; } }
            public Java.Lang.Object Next() { return list[next++]; }
        }
    }

    public sealed partial class GpsSatellite : Java.Lang.Object
    {
        readonly bool usedInFix;
        internal GpsSatellite(bool usedInFix) { this.usedInFix = usedInFix; }
        public bool UsedInFix() { return usedInFix; }
    }
}
