// Stand-in for Android.Runtime.ResourceIdManager (no Android here): Xamarin renumbers library
// resource ids at start; here the app's Resource class is the only one and its ids are final.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
