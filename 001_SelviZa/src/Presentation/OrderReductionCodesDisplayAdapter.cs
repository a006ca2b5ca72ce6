/*
 * Binds a list of DeliveryOrderReductionCode rows to a ListView, showing only each code's
 * Description. It keeps the caller's list as given, so row positions index straight into it. Each
 * item ID is the code's ID.
 */
namespace SelviZa.Presentation
{
    using Android.App;
    using Android.Views;
    using Android.Widget;
    using SelviZa.Common.DataLayer.Data;

    using System.Collections.Generic;

    /// <summary>
    /// Represents an adapter to order reduction codes.
    /// </summary>
    internal class OrderReductionCodesDisplayAdapter : BaseAdapter<DeliveryOrderReductionCode>
    {
        private Activity activity;
        /// <summary>
        /// Count and the indexer read this list directly, so it must not be null.
        /// </summary>
        private List<DeliveryOrderReductionCode> codes;

        public OrderReductionCodesDisplayAdapter(Activity activity, List<DeliveryOrderReductionCode> codes)
        {
            this.activity = activity;
            this.codes = codes;
        }

        public override DeliveryOrderReductionCode this[int position]
        {
            get { return this.codes[position]; }
        }

        public override int Count
        {
            get { return this.codes.Count; }
        }

        public override long GetItemId(int position)
        {
            return this.codes[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;

            // A new row is inflated only when no recycled view is offered. The description is
            // overwritten in both cases.
            if (view == null)
            {
                view = this.activity.LayoutInflater.Inflate(Resource.Layout.OrderReductionCodesScreenRow, parent, false);
            }

            // Set the Description.
            view.FindViewById<TextView>(Resource.Id.txtDescription).Text = this.codes[position].Description;

            return view;
        }
    }
}
