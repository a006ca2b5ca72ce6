// Stands in for Android's Android.Provider.Settings and MediaStore (no Android here): the device's id is made once and kept in its data folder.
using System;
using System.IO;
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId) return null;
                string file = Path.Combine(Android.Host.Device.DataFolder, "android_id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                return File.ReadAllText(file).Trim();
            }
        }
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}
