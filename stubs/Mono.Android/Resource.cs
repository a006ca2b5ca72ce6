// Stands in for Android's framework resources Android.Resource and the permission names Android.Manifest.Permission (no Android here).
namespace Android
{
    /// <summary>
    /// Only the framework resource IDs and permission names listed here exist in this stub, while
    /// Mono.Android's Android.Resource and Android.Manifest.Permission define many more, so naming
    /// any other one fails to compile.
    /// </summary>
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int RatingBarStyle = 0x0101007c;
        }

        public sealed class Color
        {
            public const int HoloBlueLight = 0x01060012;
        }

        public sealed class Id
        {
            public const int List = 0x0102000a;
            public const int Text1 = 0x01020014;
            public const int Text2 = 0x01020015;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleListItem2 = 0x01090004;
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
            public const int SimpleDropDownItem1Line = 0x0109000a;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
