/*
 * List adapter for the off-route customer stop rows shown when confirming a selection. Each row
 * shows the name, the address, and the on-route, will-call and last-delivery indicators. It also
 * shows a tank level icon when the stop has capacity, and optionally the stop's default inventory
 * products. A row's checkbox writes back to that row's Checked flag, which callers read through
 * the indexer or AllChecked and can set for every row with UpdateAll.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using Android.Views;
using System;
using SelviZa.Common.Utilities;
using Android.Graphics;
using System.Linq;
using SelviZa.Utilities;
using Android.Util;
using Android.Graphics.Drawables;

namespace SelviZa.Presentation
{
    public class OffRouteCustomerSelectAdapter : BaseAdapter<OffRouteCustomerStopRowData>
    {
        /// <summary>
        /// Holds the caller's own list, so Checked changes made here are visible to the caller and
        /// the other way round.
        /// </summary>
        List<OffRouteCustomerStopRowData> dataList;
        Activity activity;
        bool showDefaultProductsForInventory;
        /// <summary>
        /// Built only when default products are shown. It is keyed by product ID, and ToDictionary
        /// throws if two products share an ID.
        /// </summary>
        Dictionary<long, Product> productDictionary;

        public OffRouteCustomerSelectAdapter(Activity activity, List<OffRouteCustomerStopRowData> scheduleAreas, bool showDefaultProductsForInventory = false)
        {
            this.activity = activity;
            dataList = scheduleAreas;
            this.showDefaultProductsForInventory = showDefaultProductsForInventory;
            if (showDefaultProductsForInventory)
            {
                productDictionary = DataAccess.Database.Table<Product>().ToList().ToDictionary(d => d.ID, d => d);
            }
        }

        #region Overrides of BaseAdapter

        public override int Count
        {
            get { return dataList.Count; }
        }

        /// <summary>
        /// Rows are read through the typed indexer; this untyped accessor returns null.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override OffRouteCustomerStopRowData this[int position]
        {
            get { return dataList[position]; }
        }

        /// <summary>
        /// The position serves as the ID, so an ID follows the row's place in the list, not the
        /// stop.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Sets every row's Checked flag to the same value and refreshes the list.
        /// </summary>
        public void UpdateAll(bool selected)
        {
            dataList.ForEach((d) =>
            {
                d.Checked = selected;
                NotifyDataSetChanged();
            });
        }

        public bool AllChecked
        {
            get
            {
                // An empty list counts as not all checked, unlike Enumerable.All, which returns
                // true on an empty sequence.
                if (dataList.Any())
                {
                    return dataList.All(d => d.Checked);
                }
                return false;
            }
        }

        /// <summary>
        /// Reuses convertView when the list supplies one. Because of that, every visibility and
        /// value is set on each call; otherwise a recycled row would keep the previous stop's
        /// state.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
                view = activity.LayoutInflater.Inflate(Resource.Layout.OffRouteCustomerStopRow, null);

            try
            {
                OffRouteCustomerStopRowData customerStop = dataList[position];

                TextView tvProfileName = view.FindViewById<TextView>(Resource.Id.tvName);
                tvProfileName.Text = customerStop.Name;

                TextView tvAddress = view.FindViewById<TextView>(Resource.Id.tvAddress);
                tvAddress.Text = customerStop.Address;

                CheckBox chkAdded = view.FindViewById<CheckBox>(Resource.Id.chkAdded);
                chkAdded.Checked = customerStop.Checked;
                // The stop ID in the tag lets the click handler find the right row even after the
                // view is reused for another position.
                chkAdded.Tag = customerStop.CustomerStopID;
                chkAdded.Click -= chkAdded_CheckedChange; //Remove any existing listeners
                chkAdded.Click += chkAdded_CheckedChange;

                // Will-call is hidden first and only turned back on below, so a recycled row
                // cannot show it for the wrong stop.
                view.FindViewById<TextView>(Resource.Id.tvWillCall).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.tvOnRouteIndicator).Visibility = (customerStop.OnRoute) ? ViewStates.Visible : ViewStates.Gone;

                // The descriptions block appears when either will-call or a last delivery applies.
                // The last-delivery text is filled in only when a date exists.
                if (customerStop.WillCall || customerStop.LastDelivery != null)
                {
                    view.FindViewById<TextView>(Resource.Id.tvWillCall).Visibility = (customerStop.WillCall) ? ViewStates.Visible : ViewStates.Gone;
                    view.FindViewById<LinearLayout>(Resource.Id.llTransactionDescriptionsLayout).Visibility = ViewStates.Visible;
                    if (customerStop.LastDelivery != null)
                    {
                        view.FindViewById<TextView>(Resource.Id.tvLastDelivery).Visibility = ViewStates.Visible;
                        view.FindViewById<TextView>(Resource.Id.tvLastDelivery).Text = string.Format(activity.GetString(Resource.String.LastDelivery), customerStop.LastDelivery.Value);
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.tvLastDelivery).Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    view.FindViewById<LinearLayout>(Resource.Id.llTransactionDescriptionsLayout).Visibility = ViewStates.Gone;
                }

                if (showDefaultProductsForInventory)
                {
                    LinearLayout llProductList = view.FindViewById<LinearLayout>(Resource.Id.llProductList);
                    llProductList.Visibility = ViewStates.Visible;
                    // Cleared before refilling, because a recycled row still holds the previous
                    // stop's product views.
                    llProductList.RemoveAllViews();

                    // Queried from the database for this row on every bind.
                    List<DefaultProduct> defaultProducts = DataAccess.Database.Table<DefaultProduct>().Where(d => d.CustomerStopID == customerStop.CustomerStopID).ToList();

                    foreach (var defaultProduct in defaultProducts)
                    {
                        Product product;
                        if (productDictionary.TryGetValue(defaultProduct.ID, out product))
                        {
                            // Non-inventory products are left out of the list.
                            if (!product.NonInventoryProduct)
                            {
                                TextView productText = new TextView(activity);
                                // The text is "code - description", followed by a par value when
                                // the quantity is above zero. For example, a quantity of 2 appends
                                // the ParValue text formatted with 2.
                                productText.Text = $"{product.Code} - {product.Description}{((defaultProduct.Quantity > 0) ? $" ({string.Format(view.Context.GetString(Resource.String.ParValue), defaultProduct.Quantity.ToQuantityString(product))})" : "")}";
                                productText.MMSetTextAppearance(activity, Resource.Style.CustomerStopNotificationListItemTitle);
                                llProductList.AddView(productText);
                            }
                        }
                    }
                }

                if (customerStop.Capacity > 0)
                {
                    var iconBounds = new Rect();
                    // The icon is drawn in a 110 by 55 rectangle. A monitored stop passes the
                    // TankDataUpate color, and any other stop passes 0.
                    iconBounds.Right = 110;
                    iconBounds.Bottom = 55;
                    var bitmap = TankLevelIcon.GetTankLevelIcon(customerStop.CurrentLevel, customerStop.LowLevel, customerStop.CriticalLevel, iconBounds, Resource.Color.TankEmptyColor, customerStop.Monitored ? Resource.Color.TankDataUpate : 0, true);
                    if (bitmap != null)
                    {
                        var iv = view.FindViewById<ImageView>(Resource.Id.ivTank);
                        iv.Visibility = ViewStates.Visible;
                        iv.SetImageBitmap(bitmap);
                    }
                }
                else
                {
                    // Invisible rather than Gone, so the row keeps the icon's space.
                    view.FindViewById<ImageView>(Resource.Id.ivTank).Visibility = ViewStates.Invisible;
                }
            }
            catch (Exception ex)
            {
                // A failure while binding is logged and shown as a toast with the row position,
                // and the partly bound view is still returned.
                Log.Error("SelviZa", "Error setting list row [" + position + "]  - " + ex.Message + " (" + ex.StackTrace + ")");

                Toast toast = Toast.MakeText(activity, String.Format(view.Context.GetString(Resource.String.ErrorSettingListRow), position, ex.Message, ex.StackTrace), ToastLength.Long);
                toast.SetGravity(GravityFlags.Center, 0, 0);
                toast.Show();
            }
            return view;
        }

        /// <summary>
        /// Finds the row by the stop ID in the tag, not by position, and copies the checkbox state
        /// into it.
        /// </summary>
        private void chkAdded_CheckedChange(object sender, EventArgs e)
        {
            OffRouteCustomerStopRowData customerStop = dataList.FirstOrDefault(d => d.CustomerStopID == (long)((CheckBox)sender).Tag);
            customerStop.Checked = ((CheckBox)sender).Checked;
        }

        #endregion
    }

    /// <summary>
    /// Plain row model filled in by the caller. A Capacity above 0 is what shows the tank icon, and
    /// CurrentLevel, LowLevel and CriticalLevel are passed to it.
    /// </summary>
    public class OffRouteCustomerStopRowData
    {
        public long CustomerStopID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int CurrentLevel { get; set; }
        public int LowLevel { get; set; }
        public int CriticalLevel { get; set; }
        public int Capacity { get; set; }
        public bool Checked { get; set; }
        public bool OnRoute { get; set; }
        public bool WillCall { get; set; }
        public DateTime? LastDelivery { get; set; }
        public string Sequence { get; set; }
        public string City { get; set; }
        public bool Monitored { get; set; }
    }
}
