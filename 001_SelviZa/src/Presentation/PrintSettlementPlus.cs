/*
 * Prints a "Sales Summary Report" for the current route on a mobile printer, and starts the
 * Android activity that drives that printing. InitializePrint takes an Activity, starts
 * PrintPrintSettlementPlusActivity and passes this object as the "Parent" intent extra.
 * CreatePrinter must then build the Printer, because Print, CancelPrinting and LoadPrinter act
 * only on that stored printer. Print reads route settings, load orders, delivery invoices,
 * payments and delivery orders from the Database and TransactionDatabase connections. It makes one
 * pass over the invoices, buffering the delivered and undelivered lines while running totals build
 * up. It then prints the header, both sections with subtotals, a payment summary and a route
 * summary, and ejects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Data.Enum;
using SelviZa.BusinessLayer.Interface;
using SQLite;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using Android.Content;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Derives from BaseObject and has the JNI handle constructor, which Xamarin.Android uses to
    /// build a managed wrapper around an existing Java instance.
    /// </summary>
    public class PrintSettlementPlus : BaseObject
    {
        /// <summary>
        /// Null until CreatePrinter runs; while it is null, Print and CancelPrinting do nothing and
        /// LoadPrinter returns false.
        /// </summary>
        SelviZa.BusinessLayer.Printer printer = null;
        /// <summary>
        /// Used only by the catch block in Print to record a failed report.
        /// </summary>
        ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Leaves printer null, so CreatePrinter has to run before anything can be printed.
        /// </summary>
        public PrintSettlementPlus() { }

        /// <summary>
        /// Called by the Android runtime, not by application code, when a managed peer must be made
        /// for a Java-side instance of this class.
        /// </summary>
        public PrintSettlementPlus(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        /// <summary>
        /// Exported under the Java serialization hook name readObject, so Java serialization calls
        /// it when this object is read back. It only logs and reads nothing, so no field, including
        /// printer, comes back through serialization.
        /// </summary>
        [Java.Interop.ExportAttribute("readObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void ReadObjectDummy(Java.IO.ObjectInputStream source)
        {
            Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        /// <summary>
        /// Java serialization calls this writeObject hook when the object is written, for example
        /// as an intent extra. It writes no fields.
        /// </summary>
        [Java.Interop.ExportAttribute("writeObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void WriteObjectDummy(Java.IO.ObjectOutputStream destination)
        {
            Console.WriteLine("FakeObject.WriteObjectDummy");
        }


        /// <summary>
        /// Writes a presence flag and then, only when the string is non-null, the string as
        /// modified UTF-8. ReadNullableString reads the same two steps back, so writes and reads
        /// must pair up in the same order. WriteUTF rejects strings longer than 65535 encoded
        /// bytes.
        /// </summary>
        static void WriteNullableString(Java.IO.ObjectOutputStream dest, string value)
        {
            // Declare if the value is null
            dest.WriteBoolean(value != null);

            // Write the value if applicable
            if (value != null)
                dest.WriteUTF(value);
        }

        /// <summary>
        /// Reads a nullable string from an Java.IO.ObjectInputStream.
        /// </summary>
        /// <param name="source">The input stream</param>
        /// <returns>null, if written value was null; otherwise, the written value</returns>
        static string ReadNullableString(Java.IO.ObjectInputStream source)
        {
            // Read if there was a value
            if (source.ReadBoolean())
                return source.ReadUTF();

            // Otherwise
            return null;
        }

        /// <summary>
        /// Replaces any earlier printer with a new Printer built from the form, and reports whether
        /// it is ready. Print only works after this call.
        /// </summary>
        public bool CreatePrinter(object printingForm)
        {
            this.printer = new SelviZa.BusinessLayer.Printer(printingForm);

            // The caller can use this flag to decide whether to go on to Print. A new Printer is
            // kept in the field even when it is not ready.
            return this.printer.ReadyToPrint;
        }


        /// <summary>
        /// Starts the print activity for this report.
        /// </summary>
        /// <param name="printingForm">Printing form.</param>
        public bool InitializePrint(object printingForm)
        {
            // Stays false only when no activity is available, so the result means "activity launch
            // requested", not "report printed".
            var status = false;
            // A direct cast: a null form gives a null activity and a false result, while a
            // non-null object that is not an Activity throws InvalidCastException.
            var activity = (Android.App.Activity)printingForm;
            if (activity != null)
            {
                // Set before StartActivity, so a failure during the launch itself is not reflected
                // in the returned value.
                status = true;

                //Create an intent to the object of this class (self), with type print activity.
                var intent = new Intent(activity, typeof(PrintPrintSettlementPlusActivity));
                // The print activity gets this object back through the "Parent" extra. It is
                // marshalled as a Java object, which runs the readObject/writeObject hooks above.
                intent.PutExtra("Parent", this);
                // Returns as soon as the launch is queued; the printing happens later, driven by
                // the started activity.
                activity.StartActivity(intent);
            }

            // True whenever a non-null Activity was supplied.
            return status;
        }


        /// <summary>
        /// Prints the Sales Summary Report.
        /// </summary>
        /// <param name="printingForm">Printing form.</param>
        public void Print(object printingForm)
        {


            // With no printer from CreatePrinter, the call silently prints nothing.
            if (this.printer != null)
            {
                // Any exception while building or printing the report is logged in the catch, and
                // finally closes the printer on every path.
                try
                {
                    // Open the printer
                    if (this.printer.Open())
                    {
                        // The report needs at least 36 characters per line in font Q. Narrower
                        // printers get nothing printed, although finally still closes the printer.
                        // From here on, 56 or more selects the wide column layout.
                        if (printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.Q) >= 36)
                        {
                            // Delivered invoices fill deliveredSubTotalPayAmount (charged
                            // quantity), deliveredSubTotalTotalAmount (free or zero-price
                            // quantity), deliveredSubTotalTotal (Amount plus Tax) and
                            // deliveredSubTotalInvoiceTotal (payments received).
                            decimal deliveredSubTotalPayAmount;
                            decimal deliveredSubTotalTotalAmount;
                            decimal deliveredSubTotalTotal;
                            decimal deliveredSubTotalInvoiceTotal;
                            // cashPaymentsTotal and otherPaymentsTotal split the payment amounts
                            // of delivered invoices into cash and every other type.
                            decimal cashPaymentsTotal;
                            decimal otherPaymentsTotal;
                            // undeliveredTotal and undeliveredAmount hold delivered invoice totals
                            // split by COD and non-COD customer, and are printed as Total Cash and
                            // Total Credit.
                            decimal undeliveredTotalAmount;
                            decimal undeliveredTotal;
                            // otherPayments counts non-cash payment records and sets the bracketed
                            // number in the payment summary.
                            int otherPayments;
                            // undeliveredAmountTotal and undeliveredTotalAmount hold quantity and
                            // value taken from the delivery orders behind undelivered invoices.
                            decimal undeliveredAmountTotal;
                            decimal undeliveredAmount;
                            // lengthOfPay and lengthOfTotal are column widths computed from the
                            // grand totals so the summary figures right-align.
                            int lengthOfPay;
                            int lengthOfTotal;
                            List<string> printDeliveredLinesCollection;
                            List<string> printUndeliveredLinesCollection;


                            // All totals restart at zero on every call, so reprinting does not
                            // double them.
                            deliveredSubTotalPayAmount = 0;
                            deliveredSubTotalTotalAmount = 0;
                            deliveredSubTotalTotal = 0;
                            deliveredSubTotalInvoiceTotal = 0;
                            cashPaymentsTotal = 0;
                            otherPaymentsTotal = 0;
                            undeliveredTotalAmount = 0;
                            undeliveredTotal = 0;
                            otherPayments = 0;
                            undeliveredAmountTotal = 0;
                            undeliveredAmount = 0;

                            printer.Print(SelviZa.BusinessLayer.Printer.Font.N, SelviZa.BusinessLayer.Printer.Justification.Center, "Sales Summary Report");
                            printer.NewLine();

                            // Route
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left, "Route: " + SelviZa.Common.DataLayer.Utility.DataAccess.TodaysRouteSettings.RouteCode);

                            // Date and Time
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                            "Date: " + DateHelper.CurrentTime.ToShortDateString() + "   Time:" + DateHelper.CurrentTime.ToLongTimeString());

                            // Driver Employee
                            var driver = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<Employee>(SelviZa.Common.DataLayer.Utility.DataAccess.TodaysRouteSettings.DriverEmployeeID);
                            // Pads a driver label shorter than 10 characters to 10, so its colon
                            // lines up with "Truck     : " and "Warehouse : ", which are both 10
                            // characters before the colon. Longer labels print unpadded.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          (DataAccess.HandheldClassSettings.DriverLabel.Length < 10 ? DataAccess.HandheldClassSettings.DriverLabel.PadRight(10) : DataAccess.HandheldClassSettings.DriverLabel) + ": " + driver.Name);

                            // Truck
                            var truck = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<Truck>(SelviZa.Common.DataLayer.Utility.DataAccess.TodaysRouteSettings.TruckID);
                            // When no truck record matches, the truck code and both warehouse
                            // codes print blank instead of failing.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left, "Truck     : " + (truck == null ? "" : truck.Code));

                            // Ware House
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          "Warehouse : " + (truck == null ? "" : truck.PermanentWarehouseCode + " / " + truck.MobileWarehouseCode));

                            // Lines are buffered rather than printed at once, so a single pass
                            // over the invoices fills both sections and all totals. The section
                            // headings and subtotals print after the loop.
                            printDeliveredLinesCollection = new List<string>();
                            printUndeliveredLinesCollection = new List<string>();

                            // Orders count as loaded only when LoadReceived is Full or Partial.
                            // With none, the label prints on its own.
                            var loadOrders = "Load Order: ";
                            if (SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<LoadOrder>().Any(d => d.LoadReceived == LoadReceivedType.Full || d.LoadReceived == LoadReceivedType.Partial))
                            {
                                //If someone scanned a load order, adds the scanned order numbers to the line.
                                var orders = DataAccess.Database.Table<LoadOrder>().Where(item => item.LoadReceived == LoadReceivedType.Full || item.LoadReceived == LoadReceivedType.Partial).ToArray();

                                // Joins the order numbers with commas, for example 1001 and 1002
                                // give "Load Order: 1001,1002". Aggregate throws on an empty
                                // sequence, which the length check prevents.
                                loadOrders += orders != null && orders.Length > 0 ? orders.Select(d => d.OrderNumber).ToArray().Aggregate((x, y) => x + "," + y) : "";
                            }
                            printer.PrintWrap(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left, loadOrders);

                            // Only headers of sale type Delivery are reported. ToList loads them
                            // all before the loop runs its own queries against both databases.
                            foreach (var header in SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Where(find => find.SaleType == TransactionType.Delivery).ToList())
                            {
                                // Stops, customers, products and delivery orders come from
                                // Database, while invoice headers, details and payments come from
                                // TransactionDatabase.
                                var stop = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<CustomerStop>(header.CustomerStopID);
                                var thisCustomer = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<Customer>(header.CustomerID);

                                // Details belong to a header through its GUID, not through a
                                // numeric ID.
                                var allDetailsInThisHeader = SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(find => find.TransactionInvoiceHeaderGuid == header.GUID).ToList();

                                //geting product info from header attached details
                                var DeliveredItemsAttachedWithTheInvoiceItems = allDetailsInThisHeader.Where(find => !find.GratisReasonID.HasValue && find.Price > 0 && find.Product.Type != ProductType.Deposit && find.Product.Type != ProductType.Redemption
                                                                                    && (string.IsNullOrWhiteSpace(find.ReturnCode) || !DataAccess.Database.Table<InventoryCode>().Any(d => d.DamagedGoods && d.Code == find.ReturnCode))).Sum(sum => sum.Quantity);
                                // The line above counts chargeable quantity: not gratis, price
                                // above zero, not a Deposit or Redemption product, and no return
                                // code, or one that is not a damaged-goods inventory code. This
                                // line counts free quantity: gratis or zero price, excluding
                                // Deposit products. Both are added into the printed Ttl Qty.
                                var UndeliveredItemsAttachedWithTheInvoiceItems = allDetailsInThisHeader.Where(find => (find.GratisReasonID.HasValue || find.Price == 0) && find.Product.Type != ProductType.Deposit).Sum(sum => sum.Quantity);

                                // The additional account number replaces the normal one when the
                                // branch setting is on, and it gets a 14-column field instead of
                                // 10.
                                string accountNumberToPrint = header.AccountNumber;

                                if (DataAccess.BranchSettings.UseAdditionalAccountNumber)
                                {
                                    accountNumberToPrint = header.AdditionalAccountNumber;
                                }


                                //find the line item that marks the invoice as undelivered.
                                var detailInfo = allDetailsInThisHeader.Where(find => find.Type == LineItemType.Deposit).FirstOrDefault();
                                // An invoice without a Deposit-type line item counts as delivered;
                                // one with such a line is reported as undelivered, using its
                                // delivery order.
                                if (detailInfo == null)
                                {
                                    //if detailInfo is null the invoice was delivered

                                    // Get the total amount payed in this invoice
                                    var paymentsInTransaction = SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(find => find.TransactionInvoiceHeaderGuid == header.GUID).ToList();
                                    // Zero when the invoice has no payment records.
                                    var paymentTotalAmount = paymentsInTransaction.Sum(sum => sum.Amount);
                                    string checkNo = "";
                                    // Only the first payment that has a check number is shown. A
                                    // null CheckNumber counts as no check number.
                                    var CheckInTransaction = paymentsInTransaction.Where(find => !string.IsNullOrEmpty(find.CheckNumber)).FirstOrDefault();

                                    // Without a payment that has a check number, the check column
                                    // prints empty.
                                    if (CheckInTransaction != null)
                                        checkNo = CheckInTransaction.CheckNumber;

                                    // *** Do some Padding for the PayAmount and the Total Amount
                                    string stringData = "";


                                    // The wide row widths add up to one full line: 15 invoice + 6
                                    // qty + 12 amount + 12 paid + 1 space + 10 check = 56.
                                    if (printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.Q) >= 56)
                                    {
                                        //if the printer can print 56 characters per line
                                        stringData = accountNumberToPrint.Fit(DataAccess.BranchSettings.UseAdditionalAccountNumber ? 14 : 10) + stop.Name;
                                        // The first row holds the account number and stop name. In
                                        // the wide layout the name is not fitted to a width.
                                        printDeliveredLinesCollection.Add(stringData);
                                        stringData = header.InvoiceNumber.Fit(15) +
                                                                        (DeliveredItemsAttachedWithTheInvoiceItems + UndeliveredItemsAttachedWithTheInvoiceItems).ToString().Fit(6, true) +
                                                                        (header.Amount + header.Tax).ToTotalString(false).Fit(12, true) + paymentTotalAmount.ToTotalString(false).Fit(12, true) + " " + checkNo.Fit(10);
                                    }
                                    else
                                    {
                                        // The narrow layout caps the stop name at 20 columns. Its
                                        // second row uses 15 + 4 + 9 + 9 + 1 + 5 = 43 columns.
                                        stringData = accountNumberToPrint.Fit(DataAccess.BranchSettings.UseAdditionalAccountNumber ? 14 : 10) + stop.Name.Fit(20);
                                        printDeliveredLinesCollection.Add(stringData);
                                        stringData = header.InvoiceNumber.Fit(15) +
                                                                        (DeliveredItemsAttachedWithTheInvoiceItems + UndeliveredItemsAttachedWithTheInvoiceItems).ToString().Fit(4, true) +
                                                                        (header.Amount + header.Tax).ToTotalString(false).Fit(9, true) + paymentTotalAmount.ToTotalString(false).Fit(9, true) + " " + checkNo.Fit(5);
                                    }

                                    // Each delivered invoice always adds exactly two buffered
                                    // lines: the customer row and the figures row.
                                    printDeliveredLinesCollection.Add(stringData);


                                    //Sum up all Delivered Items, Undelivered Items,
                                    deliveredSubTotalPayAmount += DeliveredItemsAttachedWithTheInvoiceItems;
                                    // The two quantities are kept apart, but they are only ever
                                    // printed as their sum.
                                    deliveredSubTotalTotalAmount += UndeliveredItemsAttachedWithTheInvoiceItems;
                                    deliveredSubTotalTotal += header.Amount + header.Tax;
                                    // This is the paid amount, which may differ from the invoiced
                                    // Amount plus Tax added just above.
                                    deliveredSubTotalInvoiceTotal += paymentTotalAmount;

                                    //sum up the payments of this invoice: cash amount, all other payments and the number of other payments
                                    cashPaymentsTotal += paymentsInTransaction.Where(find => find.Type == PaymentType.Cash).Sum(sum => sum.Amount);
                                    otherPaymentsTotal += paymentsInTransaction.Where(find => find.Type != PaymentType.Cash).Sum(sum => sum.Amount);
                                    // Counts payment records, not invoices: an invoice paid with
                                    // two checks adds 2.
                                    otherPayments += paymentsInTransaction.Where(find => find.Type != PaymentType.Cash).Count();

                                    //total cash if the customer was a cash on delivery customer, otherwise total credit
                                    if (thisCustomer.COD)
                                    {
                                        // The COD flag sends the whole invoice total, not the
                                        // amount paid, into Total Cash; other customers' totals go
                                        // into Total Credit below.
                                        undeliveredTotal += header.Amount + header.Tax;
                                    }
                                    else
                                    {
                                        undeliveredAmount += header.Amount + header.Tax;
                                    }


                                }
                                else
                                {
                                    // Undelivered invoices take their quantity and value from the
                                    // delivery order with the matching number, not from the
                                    // invoice details.
                                    var deliveryOrder = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<DeliveryOrder>().Where(find => find.Number == header.DeliveryOrderNumber).FirstOrDefault();

                                    // When no delivery order matches, the invoice is left out of
                                    // the Undelivered list and of every total.
                                    if (deliveryOrder != null)
                                    {
                                        var deliveryOrderDetails = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<DeliveryOrderDetail>().Where(find => find.DeliveryOrderID == deliveryOrder.ID).ToList();

                                        decimal qty = deliveryOrderDetails.Sum(sum => sum.Quantity);
                                        // For example, order lines of 2 at 3.50 and 1 at 4.00 give
                                        // qty 3 and price 11.00.
                                        decimal price = deliveryOrderDetails.Sum(sum => sum.Quantity * sum.Price);

                                        string stringData = "";
                                        // Wide undelivered row: 15 + 6 + 12 + 1 + 22 = 56 columns.
                                        // The last field holds the Deposit-type line's product
                                        // description, shown under "Skip Rsn".
                                        if (printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.Q) >= 56)
                                        {
                                            //if the printer can print 56 characters per line
                                            stringData = accountNumberToPrint.Fit(DataAccess.BranchSettings.UseAdditionalAccountNumber ? 14 : 10) + stop.Name;
                                            printUndeliveredLinesCollection.Add(stringData);
                                            stringData = header.InvoiceNumber.Fit(15) + qty.ToString().Fit(6, true) + price.ToTotalString(false).Fit(12, true) + " " +
                                                          detailInfo.Product.Description.Fit(22, true);
                                        }
                                        else
                                        {
                                            // The narrow undelivered row uses 15 + 4 + 8 + 1 + 17
                                            // = 45 columns.
                                            stringData = accountNumberToPrint.Fit(DataAccess.BranchSettings.UseAdditionalAccountNumber ? 14 : 10) + stop.Name.Fit(20);
                                            printUndeliveredLinesCollection.Add(stringData);
                                            stringData = header.InvoiceNumber.Fit(15) + qty.ToString().Fit(4, true) + price.ToTotalString(false).Fit(8, true) + " " +
                                                          detailInfo.Product.Description.Fit(17, true);
                                        }

                                        printUndeliveredLinesCollection.Add(stringData);

                                        // These feed the undelivered subtotal and the Total
                                        // Undelivered and Total on Shipment lines.
                                        undeliveredAmountTotal += qty;
                                        undeliveredTotalAmount += price;
                                    }
                                }
                            }

                            printer.NewLine();
                            // Section titles use font N, centered; all table rows use font Q.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.N, SelviZa.BusinessLayer.Printer.Justification.Center, "Delivered");

                            // Headings are split over two lines so that, for example, "Ttl" sits
                            // above "Qty" in the same right-aligned column as the figures.
                            if (printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.Q) >= 56)
                            {
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Cust Code".PadRight(DataAccess.BranchSettings.UseAdditionalAccountNumber ? 14 : 10) + "Customer Name");
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    "Invoice".PadRight(15) + "Ttl".PadLeft(6) + "Inv.".PadLeft(12) + "Pay.".PadLeft(13) + " Cheq.");
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Number".PadRight(15) + "Qty".PadLeft(6) + "Amt".PadLeft(12) + "Amt.".PadLeft(13) + " No.");
                            }
                            else
                            {
                                // The narrow headings follow the 4- and 9-column fields of the
                                // narrow rows.
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Cust Code".PadRight(10) + @"Customer Name".PadRight(20));
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    "Invoice".PadRight(15) + "Ttl".PadLeft(4) + "Inv.".PadLeft(8) + "Pay.".PadLeft(9) + " Cheq.");
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Number".PadRight(15) + "Qty".PadLeft(4) + "Amt".PadLeft(8) + "Amt.".PadLeft(9) + " " + "No.".PadRight(5));
                            }

                            printer.SeparatorLine();

                            // With no delivered invoices, the two separators print with nothing
                            // between them.
                            if (printDeliveredLinesCollection.Count > 0)
                            {
                                foreach (var line in printDeliveredLinesCollection)
                                {
                                    printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left, line);
                                }
                            }

                            printer.SeparatorLine();

                            if (printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.Q) >= 56)
                            {
                                // "Sub Total: " is right-fitted into the 15-column invoice field,
                                // so the figures after it fall under the Qty, Amount and Paid
                                // columns.
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Sub Total: ".Fit(15, true) + (deliveredSubTotalPayAmount + deliveredSubTotalTotalAmount).ToString().Fit(6, true) +
                                          deliveredSubTotalTotal.ToTotalString(false).Fit(12, true) + deliveredSubTotalInvoiceTotal.ToTotalString(false).Fit(13, true)
                                      );
                            }
                            else
                            {
                                // Narrow subtotal line, using the same 4-column quantity field as
                                // the narrow invoice rows.
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Sub Ttl:".Fit(15, true) + (deliveredSubTotalPayAmount + deliveredSubTotalTotalAmount).ToString().Fit(4, true) +
                                          deliveredSubTotalTotal.ToTotalString(false).Fit(8, true) + deliveredSubTotalInvoiceTotal.ToTotalString(false).Fit(9, true)
                                        );
                            }


                            printer.NewLine();
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.N, SelviZa.BusinessLayer.Printer.Justification.Center, "Undelivered");

                            // Undelivered headings keep a 10-column account field even when
                            // additional account numbers are in use.
                            if (printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.Q) >= 56)
                            {
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Cust Code".PadRight(10) + @"Customer Name".PadRight(20));

                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Invoice".PadRight(15) + "Ttl".PadLeft(6) + "Inv.".PadLeft(12) + "Skip Rsn");
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Number".PadRight(15) + "Qty".PadLeft(6) + "Amt".PadLeft(12));
                            }
                            else
                            {
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Cust Code".PadRight(10) + @"Customer Name".PadRight(20));
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Invoice".PadRight(15) + "Ttl".PadLeft(4) + "Inv.".PadLeft(8) + "Skip Rsn");
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                    @"Number".PadRight(15) + "Qty".PadLeft(4) + "Amt".PadLeft(8));
                            }

                            printer.SeparatorLine();

                            // Holds two lines for each undelivered invoice whose delivery order
                            // was found.
                            if (printUndeliveredLinesCollection.Count > 0)
                            {
                                foreach (var line in printUndeliveredLinesCollection)
                                {
                                    printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left, line);
                                }
                            }

                            printer.SeparatorLine();


                            if (printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.Q) >= 56)
                            {
                                // Only quantity and value are summed here; there is no paid column
                                // for undelivered invoices.
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Sub Total: ".Fit(15, true) + undeliveredAmountTotal.ToString().Fit(6, true) +
                                          undeliveredTotalAmount.ToTotalString(false).Fit(12, true)
                                      );
                            }
                            else
                            {
                                printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Sub Ttl:".Fit(15, true) + undeliveredAmountTotal.ToString().Fit(4, true) +
                                          undeliveredTotalAmount.ToTotalString(false).Fit(8, true)
                                        );
                            }

                            printer.NewLine();

                            printer.Print(SelviZa.BusinessLayer.Printer.Font.N, SelviZa.BusinessLayer.Printer.Justification.Center, "Payment Summary");
                            printer.NewLine();


                            // Every payment figure gets the width of the grand total plus one, so
                            // all three amounts right-align. For example, a total of "1234.50"
                            // gives a width of 8.
                            lengthOfPay = (cashPaymentsTotal + otherPaymentsTotal).ToTotalString(false).Length + 1;
                            // Adds one space for each digit of otherPayments, so this colon lines
                            // up with "Total Other [n] : ". With 3 other payments both prefixes
                            // are 18 characters long.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                @"Total Cash     " + new string(' ', otherPayments.ToString().Length) + ": " +
                                          cashPaymentsTotal.ToTotalString(false).Fit(lengthOfPay, true)
                                        );
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Total Other [" + otherPayments + "] : " +
                                          otherPaymentsTotal.ToTotalString(false).Fit(lengthOfPay, true)
                                        );
                            // Total Received is the cash total plus the other payments total, the
                            // same figure that set the width above.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Total Received " + new string(' ', otherPayments.ToString().Length) + ": " +
                                          (cashPaymentsTotal + otherPaymentsTotal).ToTotalString(false).Fit(lengthOfPay, true)
                                        );
                            printer.NewLine();

                            printer.Print(SelviZa.BusinessLayer.Printer.Font.N, SelviZa.BusinessLayer.Printer.Justification.Center, "Route Summary");
                            printer.NewLine();

                            // The quantity width is the digit count of the combined quantity plus
                            // one. For example, 12 undelivered and 30 delivered give 42, a width
                            // of 3, so "12" prints as " 12".
                            lengthOfTotal = (undeliveredAmountTotal + deliveredSubTotalPayAmount + deliveredSubTotalTotalAmount).ToString().Length + 1;
                            // Two extra columns keep the amounts apart from the quantities printed
                            // just before them.
                            lengthOfPay = (undeliveredTotalAmount + cashPaymentsTotal + otherPaymentsTotal).ToTotalString(false).Length + 2;
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Total Undelivered: " + undeliveredAmountTotal.ToString().PadLeft(lengthOfTotal) +
                                          undeliveredTotalAmount.ToTotalString(false).Fit(lengthOfPay, true)
                                        );
                            // Here the delivered money figure is the payments received, not the
                            // invoiced amounts.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Total Delivered  : " + (deliveredSubTotalPayAmount + deliveredSubTotalTotalAmount).ToString().PadLeft(lengthOfTotal) +
                                          (cashPaymentsTotal + otherPaymentsTotal).ToTotalString(false).Fit(lengthOfPay, true)
                                        );
                            // Adds the undelivered delivery-order value to the payments received,
                            // together with the combined quantity.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Total on Shipment: " + (undeliveredAmountTotal + deliveredSubTotalPayAmount + deliveredSubTotalTotalAmount).ToString().PadLeft(lengthOfTotal) +
                                          (undeliveredTotalAmount + cashPaymentsTotal + otherPaymentsTotal).ToTotalString(false).Fit(lengthOfPay, true)
                                        );
                            // Total Cash and Total Credit print only the COD and non-COD invoice
                            // sums, padded to the quantity width and not to the amount width.
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Total Cash       : " + undeliveredTotal.ToString().PadLeft(lengthOfTotal)
                                        );
                            printer.Print(SelviZa.BusinessLayer.Printer.Font.Q, SelviZa.BusinessLayer.Printer.Justification.Left,
                                          @"Total Credit     : " + undeliveredAmount.ToString().PadLeft(lengthOfTotal)
                                        );

                            // The paper is ejected only after the whole report has printed. An
                            // exception skips it.
                            printer.Eject();


                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and then not rethrown, so the caller does not learn
                    // that the report failed.
                    logging.Error(LoggingType.AddRemoveTransaction, "Error printing settlement plus!", ex, true);
                }
                finally
                {
                    // Runs even when Open returned false or the line width was too small, so Close
                    // must cope with a printer that never opened.
                    printer.Close();
                }
            }
        }

        /// <summary>
        /// Forwards the cancel to the current printer; with none, it does nothing.
        /// </summary>
        public void CancelPrinting()
        {
            if (this.printer != null)
            {
                this.printer.CancelPrinting();
            }
        }

        /// <summary>
        /// Reloads settings on the existing printer and returns the result. It does not create a
        /// printer, so it returns false before CreatePrinter has run.
        /// </summary>
        public bool LoadPrinter(object printingForm)
        {
            var status = false;

            if (this.printer != null)
            {
                status = this.printer.ReloadSettings();
            }

            return status;

        }
    }
}
