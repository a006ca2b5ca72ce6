/*
 * Binds a list of OpenItem to open_item_row views, drawing ordinary invoices and the total row
 * with two different layouts inside the same row view. Row views are recycled, so every GetView
 * call sets the visibility of both layouts and fills the fields for its own row.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    public class OpenItemAdapter : BaseAdapter<OpenItem>
    {
        private LayoutInflater layoutInflater;
        /// <summary>
        /// The adapter keeps the caller's list by reference and does not copy it.
        /// </summary>
        private List<OpenItem> openItems;

        public OpenItemAdapter(LayoutInflater layoutInflater, List<OpenItem> openItems)
        {
            this.layoutInflater = layoutInflater;
            this.openItems = openItems;
        }

        public override OpenItem this[int position]
        {
            get { return this.openItems[position]; }
        }
        public override int Count
        {
            get { return this.openItems.Count; }
        }

        /// <summary>
        /// The position doubles as the item ID, so an ID follows the row's place in the list rather
        /// than the invoice itself.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, Android.Views.ViewGroup parent)
        {
            View view = convertView;

            // A recycled view may come from either kind of row. That is why both branches below
            // set the visibility of both layouts.
            if (view == null)
            {   // No view to re-use, create new
                view = this.layoutInflater.Inflate(Resource.Layout.open_item_row, parent, false);
            }

            // Total rows hide the transaction layout and show only the label and the amount. All
            // other rows show the date, invoice number and net amount due.
            if (this.openItems[position].TotalLine)
            {   // Total Line
                view.FindViewById<LinearLayout>(Resource.Id.transLinearLayout).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.finLinearLayout).Visibility = ViewStates.Visible;
                view.FindViewById<TextView>(Resource.Id.txtFInvoiceNumber).Text = openItems[position].InvoiceNumber;
                view.FindViewById<TextView>(Resource.Id.txtFNetAmountDue).Text = openItems[position].OpenAmount.ToTotalString();
            }
            else
            {
                view.FindViewById<LinearLayout>(Resource.Id.transLinearLayout).Visibility = ViewStates.Visible;
                view.FindViewById<LinearLayout>(Resource.Id.finLinearLayout).Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.txtTInvoiceDate).Text = openItems[position].InvoiceDate.ToShortDateString();
                view.FindViewById<TextView>(Resource.Id.txtTInvoiceNumber).Text = openItems[position].InvoiceNumber;
                view.FindViewById<TextView>(Resource.Id.txtTNetAmountDue).Text = openItems[position].OpenAmount.ToTotalString();
            }

            return view;
        }
    }
}
