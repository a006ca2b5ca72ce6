// Stand-in for java.util.Date (no Java VM here): milliseconds since 1970 (UTC).
using System;

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long time) { Time = time; }
        public long Time { get; set; }
    }
}
