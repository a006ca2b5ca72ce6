// Stands in for the Android support library's FileProvider (no Android here): a content URI that names a file of the device.
using Android.Content;

namespace Android.Support.V4.Content
{
    public class FileProvider : Java.Lang.Object
    {
        internal const string Root = "/root/";

        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.Parse("content://" + authority + "/root" + Android.Net.Uri.FromFile(file).ToString().Substring("file://".Length));
        }

        // The file a file URI or one of these content URIs names; null for another URI.
        internal static string PathOf(Android.Net.Uri uri) =>
            uri.Scheme == "file" ? uri.Path : uri.Scheme == "content" && uri.Path.StartsWith(Root) ? uri.Path.Substring(Root.Length - 1) : null;
    }
}
