// Placeholder (ma-core needs it to compile; owner ma-devices): stands in for Android's Android.Database.ICursor (no Android here).
namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject { }
}
