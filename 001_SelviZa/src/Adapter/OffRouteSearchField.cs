/*
 * Names the fields an off-route customer search can match on; each member's Description attribute
 * holds the label text for that field.
 */
using System.ComponentModel;
using Android.Bluetooth;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Data.Interface;

namespace SelviZa.Adapter
{
    public enum OffRouteSearchField
    {
        /// <summary>
        /// Name is 0, so an unset value of this enum searches by name.
        /// </summary>
        [Description("Name")] Name = 0,
        [Description("Account Number")] AccountNumber = 1,
        [Description("City")] City = 2,
        [Description("Address 1")] Address1 = 3,
        [Description("Address 2")] Address2 = 4,
        [Description("Phone Number")] Phone = 5,
    }
}
