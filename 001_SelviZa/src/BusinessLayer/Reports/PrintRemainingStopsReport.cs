/*
 * Prints the scheduled stops that have no invoice header id, followed by a count. Each stop shows
 * its sequence number with the account number, the name and the first address line. The
 * serialization hooks read and write nothing, since the report keeps no fields.
 */
using System;
using System.Linq;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Lists the scheduled stops that have no invoice yet, as the remaining stops screen does.
    /// </summary>
    public class PrintRemainingStopsReport : PrintReport
    {
        public PrintRemainingStopsReport() { }

        public PrintRemainingStopsReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        [Java.Interop.Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source) { }

        [Java.Interop.Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination) { }

        protected override void PrintLines(object printingForm)
        {
            // A null TransactionInvoiceHeaderID marks a stop not yet invoiced.
            var stops = DataAccess.Database.Table<ScheduledStop>().Where(d => d.TransactionInvoiceHeaderID == null).ToList();
            printer.Print(Printer.Font.N, Printer.Justification.Center, "Remaining Stops");
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Route: " + DataAccess.TodaysRouteSettings.RouteCode + "  " + DateHelper.CurrentTime.ToString("ddd, MMM dd yyyy, hh:mmtt"));
            printer.SeparatorLine();
            foreach (var stop in stops)
            {
                var customerStop = CustomerStop.Get(stop.CustomerStopID);
                // A stop whose customer stop cannot be found prints nothing. It still counts in
                // the total below, which uses stops.Count.
                if (customerStop == null)
                    continue;
                // The branch setting picks which account number is shown.
                printer.Print(Printer.Font.A, Printer.Justification.Left, stop.SequenceNumber + "  " + (DataAccess.BranchSettings.UseAdditionalAccountNumber ? customerStop.AdditionalAccountNumber : customerStop.AccountNumber));
                printer.Print(Printer.Font.A, Printer.Justification.Left, "    " + customerStop.Name);
                // An empty first address line is left out, and the second address line is not
                // printed at all.
                if (customerStop.Address1.Length > 0)
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "    " + customerStop.Address1);
            }
            printer.SeparatorLine();
            // For example, 12 remaining stops print "Remaining Stops" with 12 right-aligned.
            PrintAmountLine("Remaining Stops", stops.Count.ToString());
        }
    }
}
