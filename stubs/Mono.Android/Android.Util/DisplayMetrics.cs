// Stands in for Android's Android.Util.DisplayMetrics, IAttributeSet and AndroidException (no Android here): a plain 720x1280 screen at density 2.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density = 2f;
        public int DensityDpi = 320;
        public int WidthPixels = 720;
        public int HeightPixels = 1280;
    }

    public interface IAttributeSet : Android.Runtime.IJavaObject { }

    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException(string message) : base(message) { }
    }
}
