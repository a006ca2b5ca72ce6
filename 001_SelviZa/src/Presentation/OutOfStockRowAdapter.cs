/*
 * Backs a ListView with a list of out-of-stock products held by reference. Each row's Product is
 * looked up in the database when the row is drawn, so the code, description and both quantities
 * are formatted for that product.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Rows of the out-of-stock list: the product, the quantity ordered and the quantity on the
    /// truck.
    /// </summary>
    public class OutOfStockRowAdapter : BaseAdapter<OutOfStockHelper.OutOfStockProduct>
    {
        private Activity activity;
        private List<OutOfStockHelper.OutOfStockProduct> products;

        public OutOfStockRowAdapter(Activity activity, List<OutOfStockHelper.OutOfStockProduct> products)
        {
            this.activity = activity;
            this.products = products;
        }

        public override OutOfStockHelper.OutOfStockProduct this[int position] => products[position];

        public override int Count => products.Count;

        public override long GetItemId(int position)
        {
            // The product ID doubles as the row ID.
            return products[position].ProductID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when given, and all four texts are set each time, so no
            // stale values remain.
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.OutOfStockRow, parent, false);
            // One database lookup per row drawn. A missing product leaves code and description
            // null and is passed to ToQuantityString as null.
            Product product = DataAccess.Database.Find<Product>(products[position].ProductID);
            view.FindViewById<TextView>(Resource.Id.lblProductCode).Text = product?.DisplayCode;
            view.FindViewById<TextView>(Resource.Id.lblProductDescription).Text = product?.Description;
            view.FindViewById<TextView>(Resource.Id.lblOrderQuantity).Text = products[position].OrderQuantity.ToQuantityString(product);
            view.FindViewById<TextView>(Resource.Id.lblTruckQuantity).Text = products[position].TruckQuantity.ToQuantityString(product);
            return view;
        }
    }
}
