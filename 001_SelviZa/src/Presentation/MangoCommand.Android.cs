/*
 * Off-route search modes and search radius choices, each tied by LanguageAttribute to a resource
 * string for its label.
 */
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
        [LanguageAttribute(Resource.String.MakeRouteByArea)] Area = 0,
        [LanguageAttribute(Resource.String.MakeRouteByDistance)] Distance = 1,
    }

    public enum Distance
    {
        /// <summary>
        /// Each value equals the number in its name, so casting gives 1, 5 or 10 and 0 is unnamed.
        /// </summary>
        [LanguageAttribute(Resource.String.OneMile)] One = 1,
        [LanguageAttribute(Resource.String.FiveMiles)] Five = 5,
        [LanguageAttribute(Resource.String.TenMiles)] Ten = 10,
    }
}
