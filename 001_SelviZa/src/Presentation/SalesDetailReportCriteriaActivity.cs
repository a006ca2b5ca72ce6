/*
 * Offers the product groups sorted by code, behind a leading "All" entry, and on print hands the
 * chosen group's ID, or 0 for all, to a PrintSalesDetailReport. The report carries that ID through
 * Java serialization as a string. When printing, it walks invoices that have no skip reason in
 * invoice number order and prints each detail line of a wanted product. It collects those lines
 * and ends with one total line per product and a grand amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The criteria of the sales detail report (all products, or one product group) and its print.
    /// </summary>
    [Activity(Label = "@string/SalesDetailReportCriteriaActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.SalesDetailReportCriteriaActivity)]
    public class SalesDetailReportCriteriaActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SalesDetailReportCriteria);
            List<ProductGroup> groups = DataAccess.Database.Table<ProductGroup>().OrderBy(d => d.Code).ToList();
            // The "All" entry has no ID, which is why position 0 is tested rather than the group's
            // ID.
            groups.Insert(0, new ProductGroup { Code = "*", Description = GetString(Resource.String.All) });
            var spnProductGroup = FindViewById<Spinner>(Resource.Id.spnProductGroup);
            spnProductGroup.Adapter = new TextListAdapter<ProductGroup>(this, groups, d => d.Code + " " + d.Description);
            FindViewById<ImageButton>(Resource.Id.btnPrint).Click += (s, e) =>
            {
                var report = new PrintSalesDetailReport();
                // Any other position indexes groups directly, because the spinner shows that same
                // list in order.
                report.ProductGroupID = spnProductGroup.SelectedItemPosition > 0 ? groups[spnProductGroup.SelectedItemPosition].ID : 0;
                report.InitializePrint(this);
            };
        }
    }

    /// <summary>
    /// The day's sales line by line (invoice, account, product, quantity, amount) and each
    /// product's totals, for every product or for one product group.
    /// </summary>
    public class PrintSalesDetailReport : PrintReport
    {
        /// <summary>
        /// 0 means every product group; any other value keeps only products whose ProductGroupID
        /// equals it.
        /// </summary>
        public long ProductGroupID;

        public PrintSalesDetailReport() { }

        public PrintSalesDetailReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        [Java.Interop.Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source) { ProductGroupID = Convert.ToInt64(ReadNullableString(source)); }

        [Java.Interop.Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination) { WriteNullableString(destination, ProductGroupID.ToString()); }

        protected override void PrintLines(object printingForm)
        {
            printer.Print(Printer.Font.N, Printer.Justification.Center, ((Activity)printingForm).GetString(Resource.String.PrintSalesDetailReport));
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Route: " + DataAccess.TodaysRouteSettings.RouteCode + "  " + DateHelper.CurrentTime.ToString("ddd, MMM dd yyyy, hh:mmtt"));
            printer.SeparatorLine();
            var lines = new List<Tuple<Product, decimal, decimal>>();
            // Skipped stops' headers are left out, and the rest are sorted in memory by invoice
            // number.
            foreach (var header in DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Where(d => d.SkipReasonProductID == null).ToList().OrderBy(d => d.InvoiceNumber))
                foreach (var detail in DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(d => d.TransactionInvoiceHeaderGuid == header.GUID).ToList())
                {
                    var product = Product.Get(detail.ProductID);
                    // A detail whose product is missing, or is outside the chosen group, is left
                    // out of the lines and the totals.
                    if (product == null || (ProductGroupID != 0 && product.ProductGroupID != ProductGroupID))
                        continue;
                    // The quantity is padded to 7 characters and the amount, formatted N2, to 10.
                    // For example, 1234.5 prints as "  1,234.50".
                    PrintAmountLine(header.InvoiceNumber + " " + header.BillingAccountNumber + " " + product.Code, detail.Quantity.ToQuantityString(product).PadLeft(7) + detail.LineTotal.ToString("N2").PadLeft(10));
                    lines.Add(Tuple.Create(product, detail.Quantity, detail.LineTotal));
                }
            printer.SeparatorLine();
            // Totals come one per product ID, in the order each product first appeared among the
            // printed lines.
            foreach (var product in lines.GroupBy(d => d.Item1.ID))
                PrintAmountLine(product.First().Item1.Code + " " + product.First().Item1.Description, product.Sum(d => d.Item2).ToQuantityString(product.First().Item1).PadLeft(7) + product.Sum(d => d.Item3).ToString("N2").PadLeft(10));
            // The grand total is the sum of every printed line's amount, shown with a blank label.
            PrintAmountLine("", lines.Sum(d => d.Item3).ToString("N2"));
        }
    }
}
