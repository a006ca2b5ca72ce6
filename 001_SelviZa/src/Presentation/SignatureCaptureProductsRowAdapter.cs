/*
 * Lists invoice detail lines as quantity, bracketed display code and description, reusing
 * convertView when the list provides one. Because all three fields are overwritten for every
 * position, a recycled row never shows stale text. GetItem returns null and GetItemId returns 0,
 * so only Count and GetView matter.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    public class SignatureCaptureProductsRowAdapter : BaseAdapter
    {
        private Activity activity;
        private List<TransactionInvoiceDetail> detailList;

        public SignatureCaptureProductsRowAdapter(Activity activity, List<TransactionInvoiceDetail> detailList)
        {
            this.activity = activity;
            this.detailList = detailList;
        }

        public override int Count
        {
            get { return detailList.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.SignatureCaptureProductRows, null);

            // The quantity is formatted through ToQuantityString, which is also given the line's
            // Product.
            view.FindViewById<TextView>(Resource.Id.txtQty).Text = detailList[position].Quantity.ToQuantityString(detailList[position].Product);
            // For example, a display code of 123 shows as "[123] " with a trailing space.
            view.FindViewById<TextView>(Resource.Id.txtProdCode).Text = "[" + detailList[position].Product.DisplayCode + "] ";
            view.FindViewById<TextView>(Resource.Id.txtDesc).Text = detailList[position].Product.Description;

            return view;
        }
    }
}
