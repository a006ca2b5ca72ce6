// Stand-in for Android's Location (no Android here): one fix of the GPS stand-in.
namespace Android.Locations
{
    public partial class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>Milliseconds since 1970 (UTC).</summary>
        public long Time { get; set; }
        public float Accuracy { get; set; }
        public bool HasAccuracy { get; set; }
        public double Altitude { get; set; }
        public bool HasAltitude { get; set; }
        public float Bearing { get; set; }
        public bool HasBearing { get; set; }
        public float Speed { get; set; }
        public bool HasSpeed { get; set; }
    }
}
