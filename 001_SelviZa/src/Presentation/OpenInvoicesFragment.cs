/*
 * Lists the current customer's open invoices from the local database, appends an in-memory total
 * row, and binds both to OpenItemAdapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class OpenInvoicesFragment : Fragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.open_item_lookup, container, false);

            ListView listView = view.FindViewById<ListView>(Resource.Id.lstOpenItems);

            List<OpenItem> openItems = DataAccess.Database.Table<OpenItem>().Where(data => data.CustomerID == QuickEntryInvoice.Instance.Customer.ID).ToList();
            // The total row is an OpenItem built in memory and flagged TotalLine, which the
            // adapter draws with its total layout. Its date and empty key fill fields that the
            // total layout does not show.
            OpenItem total = new OpenItem();
            total.InvoiceNumber = GetString(Resource.String.inventory_total);
            // Sums every open amount; for example, 10.00 and 5.50 give 15.50. An empty list sums
            // to 0, and if summing throws, the total falls back to 0.
            try { total.OpenAmount = openItems.Sum(data => data.OpenAmount); } catch { total.OpenAmount = 0; }
            total.InvoiceDate = DateHelper.CurrentTime;
            total.InvoiceKey = "";
            total.TotalLine = true;
            openItems.Add(total);

            listView.Adapter = new OpenItemAdapter(inflater, openItems);

            return view;
        }
    }
}
