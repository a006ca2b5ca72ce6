/*
 * Prints the load orders marked as fully or partly received. Each order follows a separator with
 * its order number, then one product line per detail showing the ordered and received quantities.
 * The report keeps no fields, so its Java serialization hooks read and write nothing.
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
    /// Prints each received load order with its lines: product, quantity ordered and received.
    /// </summary>
    public class PrintLoadOrdersReport : PrintReport
    {
        public PrintLoadOrdersReport() { }

        public PrintLoadOrdersReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        [Java.Interop.Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source) { }

        [Java.Interop.Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination) { }

        protected override void PrintLines(object printingForm)
        {
            printer.Print(Printer.Font.N, Printer.Justification.Center, "Load Orders");
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Route: " + DataAccess.TodaysRouteSettings.RouteCode + "  " + DateHelper.CurrentTime.ToString("ddd, MMM dd yyyy, hh:mmtt"));
            // Orders not received at all are left out.
            var orders = DataAccess.Database.Table<LoadOrder>().Where(d => d.LoadReceived == LoadReceivedType.Full || d.LoadReceived == LoadReceivedType.Partial).ToList();
            foreach (var order in orders)
            {
                printer.SeparatorLine();
                printer.Print(Printer.Font.B, Printer.Justification.Left, "Load Order: " + order.OrderNumber);
                PrintAmountLine("Product", "Ordered  Received");
                // Details are matched to their order by order number.
                foreach (var detail in DataAccess.Database.Table<LoadOrderDetail>().Where(d => d.OrderNumber == order.OrderNumber).ToList())
                {
                    // A product missing from the table prints its bare ID instead of code and
                    // description.
                    var product = Product.Get(detail.ProductID);
                    // The paddings match the header, where "Ordered" is 7 characters and "
                    // Received" is 10. A one-character quantity string therefore gets 6 and then 9
                    // leading spaces and ends right under each word.
                    PrintAmountLine(product == null ? detail.ProductID.ToString() : product.Code + " " + product.Description, detail.Quantity.ToQuantityString().PadLeft(7) + detail.ReceivedQuantity.ToQuantityString().PadLeft(10));
                }
            }
        }
    }
}
