// Stands in for Android's Android.Icu.Util.TimeZone (no Android here): the host's time zones.
using System;

namespace Android.Icu.Util
{
    public class TimeZone : Java.Lang.Object
    {
        readonly TimeZoneInfo zone;
        TimeZone(TimeZoneInfo zone) { this.zone = zone; }

        public static TimeZone GetTimeZone(string id) { return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id)); }

        // The offset from UTC, in milliseconds, at that instant (milliseconds since 1970 UTC).
        public int GetOffset(long date) { return (int)zone.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds; }
    }
}
