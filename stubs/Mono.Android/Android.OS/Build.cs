// Stands in for Android's Android.OS.Build (no Android here): the values of a plain device with Android 13.
namespace Android.OS
{
    public static class Build
    {
        public const string Manufacturer = "Generic";
        public const string Model = "Generic Handheld";

        public static class VERSION
        {
            public static readonly BuildVersionCodes SdkInt = BuildVersionCodes.Tiramisu;
        }
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }
}
