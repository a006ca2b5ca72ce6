using Android.App;
using Android.Views;
using Android.Widget;
using Android.Database;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Interface;
using SelviZa.Presentation;
using SelviZa.Utilities;
using System.ComponentModel;
using Java.Util.Logging;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace SelviZa.Adapter
{
    public enum MonthDisplayType
    {
        [Description("MM")] Number = 0,
        [Description("MMM")] Short = 1,
        [Description("MMMM")] Long = 2,
    }
}
