using System.ComponentModel;
using AAR;
using Android.Bluetooth;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Format;
using Android.Util;
using Android.Views;
using Android.Widget;
using DORTADOR.CommonUtilities.Utility;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility.Xml;
using SelviZa.Common.Utilities;
using SelviZa.Common.Utility;
using SelviZa.Data;
using SelviZa.Data.DB_Utility;
using SelviZa.Data.Enum;
using SelviZa.Data.Interface;
using SelviZa.Data.Objects;
using SelviZa.Data.Objects.Collection;
using SelviZa.Data.Utility;
using SelviZa.Data.Utility.Collection;
using SelviZa.Presentation.BusinessLayer;
using SelviZa.Presentation.ControlAdapter;
using SelviZa.Presentation.Controls;

namespace SelviZa.Adapter
{
    public enum OffRouteSearchField
    {
        [Description("Name")] Name = 0,
        [Description("Account Number")] AccountNumber = 1,
        [Description("City")] City = 2,
        [Description("Address 1")] Address1 = 3,
        [Description("Address 2")] Address2 = 4,
        [Description("Phone Number")] Phone = 5,
    }
}
