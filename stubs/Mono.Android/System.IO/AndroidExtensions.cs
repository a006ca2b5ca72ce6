// Stand-in for Xamarin.Android's System.IO.AndroidExtensions (no Android here).
using Android.Host;

namespace System.IO
{
    public static class AndroidExtensions
    {
        public static bool IsDataAvailable(this Stream stream)
        {
            Link link = stream as Link;
            return link != null && link.Available > 0;
        }
    }
}
