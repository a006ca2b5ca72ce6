/*
 * Shows the details of a load order as rows. Each row's product is looked up in the database when
 * the row is drawn, to show its code and description and to format the ordered and received
 * quantities with that product.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Rows of a load order being received: the product, its bay, the quantity ordered and the
    /// quantity received.
    /// </summary>
    public class TruckLoadOrderReceiveAdapter : BaseAdapter<LoadOrderDetail>
    {
        private Activity activity;
        private List<LoadOrderDetail> details;

        public TruckLoadOrderReceiveAdapter(Activity activity, List<LoadOrderDetail> details)
        {
            this.activity = activity;
            this.details = details;
        }

        public override LoadOrderDetail this[int position] => details[position];

        public override int Count => details.Count;

        public override long GetItemId(int position)
        {
            // The detail's database ID, not its position, so a row's ID stays with its detail.
            return details[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Inflated against the parent without attaching it, so the row layout's sizes apply;
            // recycled rows are refilled in full.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.TruckLoadOrderReceiveRow, parent, false);
            LoadOrderDetail detail = details[position];
            // Looked up on every draw of the row; if none is found, the code and description are
            // left empty.
            Product product = DataAccess.Database.Find<Product>(detail.ProductID);
            view.FindViewById<TextView>(Resource.Id.lblProductCode).Text = product?.DisplayCode;
            view.FindViewById<TextView>(Resource.Id.lblProductDescription).Text = product?.Description;
            view.FindViewById<TextView>(Resource.Id.lblBayNumber).Text = detail.BayNumber.ToString();
            view.FindViewById<TextView>(Resource.Id.lblOrderQuantity).Text = detail.Quantity.ToQuantityString(product);
            view.FindViewById<TextView>(Resource.Id.lblReceived).Text = detail.ReceivedQuantity.ToQuantityString(product);
            return view;
        }
    }
}
