/*
 * Binds a list of route stop records to rows of an Android list view, one row per record. Count
 * and GetItemId read the shared list, and GetView fills a reused or newly inflated row with the
 * stop number, customer name, address and, when enabled, the key number. It hides the phone, city,
 * order-number, billable and on-site fields on every row. GetItem returns null, so callers read a
 * row's record from the list by position or by its ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    public class AxonRouteInputAdapter : BaseAdapter
    {
        /// <summary>
        /// The caller's list instance is kept rather than copied, so its later changes affect Count
        /// and the rows drawn.
        /// </summary>
        List<RouteInputData> routeInputList;
        Activity activity;

        public AxonRouteInputAdapter(Activity activity, List<RouteInputData> routeInputList)
        {
            this.activity = activity;
            this.routeInputList = routeInputList;
        }

        public override int Count
        {
            get { return routeInputList.Count(); }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// Position must be within the list, or ElementAt throws; the row ID is the record's own ID
        /// rather than its position.
        /// </summary>
        public override long GetItemId(int position)
        {
            return routeInputList.ElementAt(position).ID;
        }      

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView keeps the visibility and text of an earlier row, which is why
            // each conditional field below is set on both branches.
            var view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.listrow_route_stops_detail, null);
            var lblStopNo = view.FindViewById<TextView>(Resource.Id.textView1);
            var invoiceCopiesHolder = view.FindViewById<TextView>(Resource.Id.lblFileCopyLabel);
            var customerNameHolder = view.FindViewById<TextView>(Resource.Id.Phone1);
            var addr1 = view.FindViewById<TextView>(Resource.Id.TextView2);
            var phone1 = view.FindViewById<TextView>(Resource.Id.lblPriceHeader);
            var city = view.FindViewById<TextView>(Resource.Id.lblPriceValue);
            var lblOrderNum = view.FindViewById<TextView>(Resource.Id.lblOrderNum);
            var transparent = Color.Transparent;

            lblStopNo.Text = routeInputList[position].ScheduledStopID.ToString();

            // A record with 2 invoice copies shows the label; one with 0 or a negative count hides
            // it.
            invoiceCopiesHolder.Visibility = routeInputList[position].InvoiceCopies > 0 ? ViewStates.Visible : ViewStates.Gone;
            invoiceCopiesHolder.SetBackgroundColor(transparent);

            customerNameHolder.Text = routeInputList[position].Name;
            customerNameHolder.SetBackgroundColor(transparent);

            addr1.Text = routeInputList[position].Address1;
            addr1.SetBackgroundColor(transparent);

            // These fields are hidden for every row, whatever the record holds.
            var phoneLayout = view.FindViewById<LinearLayout>(Resource.Id.llPhone);
            phoneLayout.Visibility = ViewStates.Gone;
            city.Visibility = ViewStates.Gone;
            phone1.Visibility = ViewStates.Gone;
            lblOrderNum.Visibility = ViewStates.Gone;

            var keyNumberHolder = view.FindViewById<TextView>(Resource.Id.lblKeyNumber);

            // The key number appears only when the setting is on and the key is not blank; a key
            // of only spaces hides it.
            if (DataAccess.HandheldClassSettings.ShowKeyNumberOnRouteList && !string.IsNullOrWhiteSpace(routeInputList[position].KeyNumber))
            {
                keyNumberHolder.Visibility = ViewStates.Visible;
                // The resource string serves as a format pattern with the key number as its
                // argument.
                keyNumberHolder.Text = string.Format(view.Context.GetString(Resource.String.key_number), routeInputList[position].KeyNumber);
                keyNumberHolder.SetBackgroundColor(transparent);
                keyNumberHolder.SetTextColor(Color.Red);
            }
            else
            {
                keyNumberHolder.Visibility = ViewStates.Gone;
            }

            view.FindViewById<TextView>(Resource.Id.TextView1).Visibility = ViewStates.Gone;
            // This runs after the invoice-copies check above, so it applies the same rule: the
            // label shows only when InvoiceCopies is above zero.
            view.FindViewById<TextView>(Resource.Id.lblFileCopyLabel).Visibility = routeInputList[position].InvoiceCopies > 0 ? ViewStates.Visible : ViewStates.Gone;
            // Billable labels and the on-site image are never shown in this list.
            view.FindViewById<TextView>(Resource.Id.lblPartsBillable).Visibility = ViewStates.Gone;
            view.FindViewById<TextView>(Resource.Id.lblLaborBillable).Visibility = ViewStates.Gone;
            view.FindViewById<ImageView>(Resource.Id.OnsiteImageStatus).Visibility = ViewStates.Gone;

            return view;
        }
    }
}
