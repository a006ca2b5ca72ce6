using ICSharpCode.SharpZipLib.Zip;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using Android.Content;
using Android.Graphics.Drawables;
using SelviZa.Data;
using AdvComms;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace SelviZa.Presentation
{
    public enum OffRouteSearchType
    {
        [LanguageAttribute(2131362684)] Area = 0,
        [LanguageAttribute(2131362685)] Distance = 1,
    }

    public enum Distance
    {
        [LanguageAttribute(2131362842)] One = 1,
        [LanguageAttribute(2131362472)] Five = 5,
        [LanguageAttribute(2131363381)] Ten = 10,
    }
}
