/*
 * Provides the current local time and conversion to UTC. From UpsideDownCake on it uses a zone
 * offset in milliseconds cached by GetCurrentOffset, and below that it uses the .NET local-time
 * conversions.
 */
using System;

using Android.OS;

namespace SelviZa.Common.Utilities
{
    public static class DateHelper
    {
        /// <summary>
        /// Stays 0 until GetCurrentOffset runs, so on those versions CurrentTime is plain UTC
        /// before that call; afterwards it holds the offset taken at the last call.
        /// </summary>
        private static int Offset;

        public static void GetCurrentOffset()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.UpsideDownCake)
            {
                Offset = Android.Icu.Util.TimeZone.GetTimeZone(TimeZoneInfo.Local.Id).GetOffset(Java.Lang.JavaSystem.CurrentTimeMillis());
            }
        }

        public static System.DateTime CurrentTime => Build.VERSION.SdkInt >= BuildVersionCodes.UpsideDownCake ? System.DateTime.UtcNow.AddMilliseconds(Offset) : System.DateTime.Now;

        public static System.DateTime ToUTC(this System.DateTime date) => Build.VERSION.SdkInt >= BuildVersionCodes.UpsideDownCake ? date.AddMilliseconds(-Offset) : date.ToUniversalTime();
    }
}
