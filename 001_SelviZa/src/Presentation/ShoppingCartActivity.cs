/*
 * Shows the quick-entry invoice as a list of its sale and forward-sale lines followed by total
 * rows, and lets the user change a line's quantity. OnCreate wires the buttons and calls LoadRows,
 * which rebuilds the row list and adapter from the invoice. A tap on a line stores it in editing
 * and opens ShoppingCartEnterQuantityActivity. OnActivityResult writes the returned quantity back,
 * through the default-product item when one owns that line, and calls LoadRows again so lines and
 * totals reflect the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The invoice lines of the stop with the sales, tax, payment and invoice totals. A tap on a
    /// line changes its quantity; Print prints the cart; Continue returns Ok, which goes on with
    /// the sale (payment and confirm sale) when quick entry opened the cart.
    /// </summary>
    [Activity(Label = "@string/ShoppingCartActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.ShoppingCartActivity)]
    public class ShoppingCartActivity : SelviZaActivity
    {
        /// <summary>
        /// Taken from QuickEntryInvoice.Instance on create; every row, total and edit on this
        /// screen reads from or writes to it.
        /// </summary>
        Invoice invoice;
        ListView lstDetails;
        /// <summary>
        /// Kept in the same order as the list on screen, so a click position indexes it directly;
        /// line rows come first and total rows after.
        /// </summary>
        List<ShoppingCartRowAdapterData> rows;
        /// <summary>
        /// Set by a tap on a row and read when the quantity screen returns; a tap on a total row
        /// sets it to null.
        /// </summary>
        TransactionInvoiceDetail editing;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ShoppingCart);

            invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            QuickEntryInvoice.Instance.HasSeenShoppingCart = true;

            lstDetails = FindViewById<ListView>(Resource.Id.lstDetails);
            lstDetails.ItemClick += lstDetails_ItemClick;

            ImageButton btnPrint = FindViewById<ImageButton>(Resource.Id.btnPrint);
            btnPrint.Enabled = !HandheldClassSettings.DontAllowShoppingCartPrint;
            btnPrint.Click += btnPrint_Click;
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (s, e) =>
            {
                SetResult(Result.Ok);
                Finish();
            };

            LoadRows();
        }

        void LoadRows()
        {
            // Lines without a product or with zero quantity are left out, so a line set to 0 drops
            // off the cart on the next rebuild.
            rows = invoice.AllSaleDetails.Concat(invoice.AllForwardSaleDetails).Where(d => d.Product != null && d.Quantity != 0)
                .Select(d => new ShoppingCartRowAdapterData { Detail = d }).ToList();
            // Total rows carry no Detail, which is what makes the click handler ignore them.
            rows.Add(new ShoppingCartRowAdapterData { TotalDescription = "---" });
            if (HandheldClassSettings.ShowQuantityTotalOnShoppingCart)
                rows.Add(new ShoppingCartRowAdapterData { TotalDescription = GetString(Resource.String.ShoppingCart_TotalQuanity), Total = invoice.Total(TotalType.Quantity), UnitCodeSummary = true });
            if (!BranchSettings.HidePriceInformationOnQuickEntry)
            {
                rows.Add(new ShoppingCartRowAdapterData { TotalDescription = GetString(Resource.String.SalesTotalLabel), Total = invoice.Total(TotalType.Sales) });
                rows.Add(new ShoppingCartRowAdapterData { TotalDescription = GetString(Resource.String.TaxTotal), Total = invoice.Total(TotalType.Tax) });
                // Payments are negated so they read as a deduction: a payments total of 20 shows
                // as -20.
                rows.Add(new ShoppingCartRowAdapterData { TotalDescription = GetString(Resource.String.PaymentTotal), Total = -invoice.Total(TotalType.Payments) });
                rows.Add(new ShoppingCartRowAdapterData { TotalDescription = "....." });
                rows.Add(new ShoppingCartRowAdapterData { TotalDescription = GetString(Resource.String.InvoiceTotalLabel), Total = invoice.InvoiceTotal });
            }
            lstDetails.Adapter = new ShoppingCartRowAdapter(this, rows);
        }

        void lstDetails_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            editing = rows[e.Position].Detail;
            // There is nothing to edit on a total row, and no edits are allowed while the stop
            // forbids modification.
            if (editing == null || invoice.CurrentStop.PreventModification)
                return;
            Intent intent = new Intent(this, typeof(ShoppingCartEnterQuantityActivity));
            intent.PutExtra("ProductID", editing.ProductID);
            intent.PutExtra("CurrentQty", (double)editing.Quantity);
            // The list's view ID is the request code that OnActivityResult checks.
            StartActivityForResult(intent, Resource.Id.lstDetails);
        }

        void btnPrint_Click(object sender, EventArgs e)
        {
            new AlertDialog.Builder(this).SetMessage(Resource.String.PrintShoppingCartPrompt)
                .SetPositiveButton(Resource.String.ButtonYes, (s, a) => invoice.InitializePrint(1, true, this))
                .SetNegativeButton(Resource.String.ButtonNo, (s, a) => { }).Create().Show();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only a confirmed quantity entry changes the invoice; a cancelled entry leaves the
            // line as it was.
            if (requestCode == Resource.Id.lstDetails && resultCode == Result.Ok)
            {
                // A default product's line changes through its list item, which keeps both in step.
                decimal quantity = (decimal)data.GetDoubleExtra("Quantity", 0);
                // Matched by reference to the line being edited.
                var item = invoice.AllDefaultProducts.FirstOrDefault(d => d.InvoiceDetail == editing);
                if (item != null)
                    item.Quantity = quantity;
                else
                    editing.Quantity = quantity;
                // Rebuilt so the totals are recomputed from the invoice and any line now at zero
                // is dropped.
                LoadRows();
            }
        }
    }
}
