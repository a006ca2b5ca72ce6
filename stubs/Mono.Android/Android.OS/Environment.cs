// Stands in for Android's Android.OS.Environment (no Android here): the shared storage is the folder sdcard in the device's data folder.
using System.IO;
using Android.Host;

namespace Android.OS
{
    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File ExternalStorageDirectory { get { return Device.Folder("sdcard"); } }
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) { return Device.Folder(Path.Combine("sdcard", type)); }
    }
}
