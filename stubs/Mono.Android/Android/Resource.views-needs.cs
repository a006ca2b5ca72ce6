// Placeholder (ma-views) for Android's own resource ids (Android.Resource): the framework layouts and ids the app names; the owner's version replaces it.
namespace Android
{
    public partial class Resource
    {
        public partial class Attribute
        {
            public const int RatingBarStyle = 16842876;
        }

        public partial class Color
        {
            public const int HoloBlueLight = 17170450;
        }

        public partial class Id
        {
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
        }

        // Each of these inflates to a text view with id Text1, except SimpleListItem2 (two text views).
        public partial class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItem2 = 17367044;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleDropDownItem1Line = 17367050;
        }
    }
}
