/*
 * Prints the invoice reconciliation rows that InvoiceReconciliation.Get builds for the stored type
 * and route. They come under a title and the current time, one text-and-amount line per row. The
 * route and type travel through Java serialization as nullable strings, which lets the report be
 * passed to the print screen as an intent extra.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Prints the rows of the invoice reconciliation screen for the same type and route.
    /// </summary>
    public class PrintInvoiceReconciliationReport : PrintReport
    {
        public string RouteId;
        public ReconciliationType ReconciliationReportType = ReconciliationType.Invoices;

        public PrintInvoiceReconciliationReport() { }

        public PrintInvoiceReconciliationReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        [Java.Interop.Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source)
        {
            RouteId = ReadNullableString(source);
            // The type was written as its integer in text, so it is parsed back and cast. Fields
            // are read in the same order they are written.
            ReconciliationReportType = (ReconciliationType)Convert.ToInt32(ReadNullableString(source));
        }

        [Java.Interop.Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination)
        {
            WriteNullableString(destination, RouteId);
            WriteNullableString(destination, ((int)ReconciliationReportType).ToString());
        }

        protected override void PrintLines(object printingForm)
        {
            var rows = new List<InvoiceReconciliation.Data>();
            decimal salesTotal, quantityTotal;
            // printingForm is cast to Context, so it must be the print screen that Print passes
            // down.
            InvoiceReconciliation.Get((Context)printingForm, ref rows, out salesTotal, out quantityTotal, ReconciliationReportType, RouteId);
            printer.Print(Printer.Font.N, Printer.Justification.Center, "Invoice Reconciliation");
            printer.Print(Printer.Font.A, Printer.Justification.Left, DateHelper.CurrentTime.ToString("ddd, MMM dd yyyy, hh:mmtt"));
            foreach (var row in rows)
            {
                // && binds tighter than ||. The separator therefore goes before every header row,
                // but only before the first Total row, not before later totals.
                if (row.Type == InvoiceReconciliation.Type.Header || row.Type == InvoiceReconciliation.Type.Total && row == rows.Find(d => d.Type == InvoiceReconciliation.Type.Total))
                    printer.SeparatorLine();
                // Column3, when present, is appended to Column1 after a space. Null columns print
                // as empty text.
                PrintAmountLine((row.Column1 ?? "") + (string.IsNullOrEmpty(row.Column3) ? "" : " " + row.Column3), row.Column2 ?? "");
            }
        }
    }
}
