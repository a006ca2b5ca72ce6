/*
 * Computes the day's meter-versus-invoice reconciliation from the transaction database, then shows
 * and prints it. Totals is the single source of the numbers: the screen writes its nine values
 * into nine text fields in matching order, and the print pairs them as count and net per row.
 * Continue prints the variance report and closes this screen.
 */
using System;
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
    /// The day's LCR II meter deliveries against what was invoiced: the metered deliveries (their
    /// meter readings, and the meter sales left off invoices), the invoiced ones, the variance, the
    /// sales left off invoices, and the sale numbers that came back blank. Printed on request;
    /// continuing goes on with the day's close-out (the variance report).
    /// </summary>
    [Activity(Label = "@string/LCRIIReconciliationActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.LCRIIReconciliationActivity)]
    public class LCRIIReconciliationActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LCRIIReconciliation);
            var totals = PrintLCRIIReconciliation.Totals();
            // This order must match the array Totals returns, one field per index.
            int[] ids = { Resource.Id.txtLCRIIDeliveries, Resource.Id.txtLCRIITotalNet, Resource.Id.txtInvoicedDeliveries, Resource.Id.txtInvoicedTotalNet,
                Resource.Id.txtVarianceDeliveries, Resource.Id.txtVarianceTotalNet, Resource.Id.txtOtherCount, Resource.Id.txtOtherTotalNet, Resource.Id.txtBlankDeliveries };
            for (int i = 0; i < ids.Length; i++)
                FindViewById<TextView>(ids[i]).Text = totals[i].ToString(i % 2 == 0 ? "0" : "N1");
            FindViewById<Button>(Resource.Id.btnPrintLCRIIReconciliation).Click += (s, e) => new PrintLCRIIReconciliation().InitializePrint(this);
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (s, e) =>
            {
                // The variance print starts with this activity as its form before Finish closes
                // it.
                new PrintVarianceReport().InitializePrint(this);
                Finish();
            };
        }
    }

    /// <summary>
    /// Prints the LCR II reconciliation of the day.
    /// </summary>
    public class PrintLCRIIReconciliation : PrintReport
    {
        public PrintLCRIIReconciliation() { }

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java instance.
        /// </summary>
        public PrintLCRIIReconciliation(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// Java serialization calls these exported hooks; their empty bodies read and write no
        /// fields of their own.
        /// </summary>
        [Java.Interop.Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source) { }

        [Java.Interop.Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination) { }

        /// <summary>
        /// Meter deliveries and net, invoiced deliveries and net, their variance, meter sales not
        /// invoiced and their net, and the blank sale numbers between the first and last sale.
        /// </summary>
        public static decimal[] Totals()
        {
            // Metered lines are invoice details carrying a meter sale number above zero.
            var metered = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(d => d.MeterSalesNumber > 0).ToList();
            var other = DataAccess.TransactionDatabase.Table<TransactionIgnoredMeterData>().ToList();
            // Distinct sale numbers over both sources, so a sale split over several invoice lines,
            // or found in both sources, counts once.
            var sales = metered.Select(d => d.MeterSalesNumber).Concat(other.Select(d => d.SaleNumber)).Distinct().ToList();
            decimal invoiced = metered.Select(d => d.MeterSalesNumber).Distinct().Count();
            decimal meter = sales.Count;
            // Each metered line adds its end reading minus its start reading, and meter sales left
            // off invoices add their gallons.
            decimal meterNet = metered.Sum(d => d.MeterEnd - d.MeterStart) + other.Sum(d => d.Gallons);
            decimal invoicedNet = metered.Sum(d => d.Quantity);
            // Example: sales 101, 102, 104 and 107 give 107 - 101 + 1 - 4 = 3 blanks; with no
            // sales at all it is 0.
            decimal blank = sales.Count == 0 ? 0 : sales.Max() - sales.Min() + 1 - sales.Count;
            // Variance is meter minus invoiced, so a positive value means more metered than
            // invoiced.
            return new[] { meter, meterNet, invoiced, invoicedNet, meter - invoiced, meterNet - invoicedNet, other.Count, other.Sum(d => d.Gallons), blank };
        }

        protected override void PrintLines(object printingForm)
        {
            var activity = (Activity)printingForm;
            var route = DataAccess.TodaysRouteSettings;
            printer.Print(Printer.Font.N, Printer.Justification.Center, activity.GetString(Resource.String.LCRIIReconciliationActivity));
            PrintAmountLine(activity.GetString(Resource.String.LCRIIReconciliation_Route), route.RouteCode);
            PrintAmountLine(activity.GetString(Resource.String.LCRIIReconciliation_Truck), route.TruckNumber);
            PrintAmountLine(activity.GetString(Resource.String.LCRIIReconciliation_Warehouse), route.AfternoonWarehouse);
            PrintAmountLine(activity.GetString(Resource.String.LCRIIReconciliation_Date), DateHelper.CurrentTime.ToShortDateString());
            PrintAmountLine(activity.GetString(Resource.String.LCRIIReconciliation_Time), DateHelper.CurrentTime.ToShortTimeString());
            printer.SeparatorLine();
            // Totals is computed again at print time, so the print can differ from the screen if
            // transactions changed in between.
            var totals = Totals();
            string[] names = { "LCR II", "Invoiced", "Variance", "Not invoiced" };
            for (int i = 0; i < names.Length; i++)
                PrintAmountLine(names[i], totals[2 * i].ToString("0").PadLeft(5) + totals[2 * i + 1].ToString("N1").PadLeft(12));
            // The padded empty net keeps this row as wide as the others.
            PrintAmountLine("Blank", totals[8].ToString("0").PadLeft(5) + "".PadLeft(12));
        }
    }
}
