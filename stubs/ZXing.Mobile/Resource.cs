// Stand-in for ZXing.Net.Mobile's resource ids: the fields that the app's Resource.UpdateIdValues assigns.
namespace ZXing.Mobile
{
    public class Resource
    {
        public class Id
        {
            public static int contentFrame;
        }

        public class Layout
        {
            public static int zxingscanneractivitylayout;
            public static int zxingscannerfragmentlayout;
        }
    }
}
