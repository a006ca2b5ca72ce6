/*
 * Prints a settlement summary of the day's sales invoices on a non-thermal printer. CreatePrinter
 * must run first, because Print, CancelPrinting and LoadPrinter all work through the printer field
 * it sets, and do nothing or return false while it is null. InitializePrint hands this object to a
 * printing activity as the "Parent" intent extra. Print opens the printer, splits sales invoices
 * into cash (COD) and charge customers, prints each group with a subtotal and then a grand total,
 * ejects the paper and always closes the printer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Java.Interop;
using SQLite;
using System.IO;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.BusinessLayer;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    public class PrintSettlementSummary : BaseObject
    {
        /// <summary>
        /// Shared printer, set only by CreatePrinter; each later call checks it for null before
        /// use.
        /// </summary>
        private Printer printer;

        ILogging logging = Logging.SetupLogging();

        public PrintSettlementSummary()
        {
        }

        /// <summary>
        /// Constructor the runtime uses when it creates or wraps this object from a JNI handle,
        /// such as when the object crosses the Java side.
        /// </summary>
        public PrintSettlementSummary(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #region Public Functions

        /// <summary>
        /// Writes a boolean presence flag and then the UTF text only when the value is non-null, so
        /// null and empty strings stay distinct.
        /// </summary>
        private static void WriteNullableString(Java.IO.ObjectOutputStream dest, string value)
        {
            dest.WriteBoolean(value != null);
            if (value != null)
            {
                dest.WriteUTF(value);
            }
        }

        /// <summary>
        /// Mirrors WriteNullableString: the flag decides whether a UTF string follows, and false
        /// yields null.
        /// </summary>
        private static string ReadNullableString(Java.IO.ObjectInputStream source)
        {
            return source.ReadBoolean()
                ? source.ReadUTF()
                : null;
        }

        /// <summary>
        /// Exported as Java's readObject serialization hook; it only logs and reads no fields from
        /// the stream.
        /// </summary>
        [Export("readObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void ReadObjectDummy(Java.IO.ObjectInputStream source)
        {
            System.Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        /// <summary>
        /// Exported as Java's writeObject serialization hook; it only logs and writes no fields, so
        /// the printer field is not carried in the serialized form.
        /// </summary>
        [Export("writeObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void WriteObjectDummy(Java.IO.ObjectOutputStream destination)
        {
            System.Console.WriteLine("FakeObject.WriteObjectDummy");
        }

        /// <summary>
        /// Builds a fresh non-thermal printer for the given form and replaces any earlier one; the
        /// caller learns from the return value whether it is ready to print.
        /// </summary>
        public bool CreatePrinter(object printingForm)
        {
             //isPrinterReady
            this.printer = new Printer(printingForm, "", PrinterType.NonThermal, PrinterCommunicationType.Any, true);

            return this.printer.ReadyToPrint;
        }

        public bool InitializePrint(object printingForm)
        {
            var retVal = false;

            // A null form passes the cast and gives false; a non-null object that is not an
            // Activity throws from the cast.
            Android.App.Activity form = (Android.App.Activity)printingForm;

            if (form != null)
            {
                retVal = true;

                var intent = new Android.Content.Intent(form, typeof(PrintPrintSettlementSummaryActivity));
                // The object itself travels as the "Parent" extra, so it is written through the
                // serialization hooks above.
                intent.PutExtra("Parent", this);
                form.StartActivity(intent);
            }

            return retVal;
        }

        public void Print(object printingForm)
        {
            // With no printer this returns quietly and prints nothing.
            if (this.printer != null)
            {
                try
                {
                    //try to open the printer
                    if (this.printer.Open())
                    {
                        // Font Q needs at least 36 characters per line. On a narrower printer
                        // nothing is printed, but the finally block still closes the printer.
                        if (this.printer.GetCharactersPerLine(Printer.Font.Q) >= 36)
                        {
                            // The ttl totals collect cash (COD) invoices and the chg totals
                            // collect charge invoices. They are summed together only in the final
                            // Total line.
                            decimal ttlQtySold = 0;
                            decimal ttlQtyFree = 0;
                            decimal ttlInv = 0;
                            decimal ttlPaymt = 0;

                            decimal chgQtySold = 0;
                            decimal chgQtyFree = 0;
                            decimal chgInv = 0;
                            decimal chgPaymt = 0;

                            printer.Print(Printer.Font.N, Printer.Justification.Center, "Settlement Summary"); printer.NewLine();
                            printer.Print(Printer.Font.Q, Printer.Justification.Left, "Route:" + DataAccess.TodaysRouteSettings.RouteCode);
                            printer.Print(Printer.Font.Q, Printer.Justification.Left, "Date:" + DateHelper.CurrentTime.ToShortDateString() + "   Time:" + DateHelper.CurrentTime.ToLongTimeString());
                            printer.NewLine();
                            // Lines of 52 or more characters in font Q get the wide column layout.
                            // For example, the wide figures header is 10+6+6+12+12 = 46 characters
                            // plus " Cheq." for 52 in all.
                            if (this.printer.GetCharactersPerLine(Printer.Font.Q) >= 52)
                            {
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Cust Code".PadRight(10) + "Customer Name".PadRight(20));
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Invoice".PadRight(10) + "Ttl".PadLeft(6) + "Ttl".PadLeft(6) + "Inv.".PadLeft(12) + "Pay.".PadLeft(12) + " Cheq.");
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Number".PadRight(10) + "Sld".PadLeft(6) + "Free".PadLeft(6) + "Amt".PadLeft(12) + "Amt.".PadLeft(12) + " " + "No.".PadRight(5));
                            }
                            else
                            {
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Cust Code".PadRight(10) + "Customer Name".PadRight(20));
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Invoice".PadRight(8) + "Ttl".PadLeft(4) + "Ttl".PadLeft(4) + "Inv.".PadLeft(7) + "Pay.".PadLeft(8) + " Cheq.");
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Number".PadRight(8) + "Sld".PadLeft(4) + "Free".PadLeft(4) + "Amt".PadLeft(7) + "Amt.".PadLeft(8) + " " + "No.".PadRight(5));
                            }
                            printer.SeparatorLine();

                            //loop through the sales for todays route
                            var CODCustomerSaleSummary = new List<String>();
                            var ChargeCustomerSaleSummary = new List<string>();

                            // Every invoice header with sale type Sales is read from the
                            // transaction database. There is no further filter on date or route
                            // here.
                            var Sales = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Where(find => find.SaleType == TransactionType.Sales).ToList();
                            foreach (var header in Sales)
                            {
                                var stop = DataAccess.Database.Find<CustomerStop>(header.CustomerStopID);
                                var customer = DataAccess.Database.Find<Customer>(header.CustomerID);

                                List<TransactionInvoiceDetail> InvoiceDetail = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().Where(find => find.TransactionInvoiceHeaderGuid == header.GUID).ToList();

                                // Sold quantity counts lines that are not gratis and priced above
                                // zero. A line's return code must also be blank or not a
                                // damaged-goods inventory code, and that lookup queries the
                                // database once per line.
                                decimal QtySold = (from find in InvoiceDetail
                                                   where find.GratisReasonID == null && find.Price > 0 && (string.IsNullOrWhiteSpace(find.ReturnCode) || !DataAccess.Database.Table<InventoryCode>().Any(d => d.DamagedGoods && d.Code == find.ReturnCode))
                                                   select find.Quantity).Sum();

                                // Free quantity counts gratis or zero-priced lines. For example,
                                // lines of 5 normal, 2 gratis and 1 at price 0 give 5 sold and 3
                                // free. A non-gratis line with a negative price lands in neither
                                // count.
                                decimal QtyFree = (from find in InvoiceDetail
                                                   where find.GratisReasonID != null || find.Price == 0
                                                   select find.Quantity).Sum();

                                // An invoice holding any return-code line is skipped entirely, so
                                // it is neither printed nor added to any total.
                                if (InvoiceDetail.FirstOrDefault(find => find.Type == LineItemType.ReturnCode) == null)
                                {
                                    List<TransactionPayment> Payment = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(find => find.TransactionInvoiceHeaderGuid == header.GUID).ToList();
                                    // All payments on the invoice are summed, but only the first
                                    // non-empty check number is shown.
                                    decimal PaymtAmount = Payment.Sum(sum => sum.Amount);
                                    string CheckNumber = "";
                                    TransactionPayment ChqNum = Payment.Where(find => !string.IsNullOrEmpty(find.CheckNumber)).FirstOrDefault();
                                    if (ChqNum != null)
                                        CheckNumber = ChqNum.CheckNumber;

                                    String CustomerSaleData = "";
                                    if (this.printer.GetCharactersPerLine(Printer.Font.Q) >= 52)
                                    {
                                        // Each invoice gives two lines: this customer line of
                                        // account number and stop name, then a figures line. Both
                                        // go to the COD or charge list according to the customer.
                                        CustomerSaleData = header.AccountNumber.Fit(7) + stop.Name;
                                        if (customer.COD)
                                            CODCustomerSaleSummary.Add(CustomerSaleData);
                                        else
                                            ChargeCustomerSaleSummary.Add(CustomerSaleData);

                                        // The Fit widths here match the wide header columns, so
                                        // the figures sit under their headings.
                                        CustomerSaleData = header.InvoiceNumber.Fit(10) + QtySold.ToString().Fit(6, true) + QtyFree.ToString().Fit(6, true) + header.Amount.ToTotalString().Fit(12, true) + PaymtAmount.ToTotalString().Fit(12, true) + " " + CheckNumber.Fit(5);
                                    }
                                    else
                                    {
                                        CustomerSaleData = header.AccountNumber.Fit(7) + stop.Name.Fit(20);
                                        if (customer.COD)
                                            CODCustomerSaleSummary.Add(CustomerSaleData);
                                        else
                                            ChargeCustomerSaleSummary.Add(CustomerSaleData);

                                        CustomerSaleData = header.InvoiceNumber.Fit(8) + QtySold.ToString().Fit(4, true) + QtyFree.ToString().Fit(3, true) + header.Amount.ToTotalString().Fit(8, true) + PaymtAmount.ToTotalString().Fit(8, true) + " " + CheckNumber.Fit(5);
                                    }

                                    // The figures line is added right after its customer line so
                                    // the two print as a pair. Only then are the invoice's amounts
                                    // added to that group's totals.
                                    if (customer.COD)
                                    {
                                        CODCustomerSaleSummary.Add(CustomerSaleData);

                                        ttlQtySold += QtySold;
                                        ttlQtyFree += QtyFree;
                                        ttlInv += header.Amount;
                                        ttlPaymt += PaymtAmount;
                                    }
                                    else
                                    {
                                        ChargeCustomerSaleSummary.Add(CustomerSaleData);

                                        chgQtySold += QtySold;
                                        chgQtyFree += QtyFree;
                                        chgInv += header.Amount;
                                        chgPaymt += PaymtAmount;
                                    }
                                }
                            }
                            // The cash section prints first from its buffered lines, because an
                            // invoice's group is only known while looping.
                            printer.Print(Printer.Font.Q, Printer.Justification.Left, "Cash Sales");
                            // An empty group prints a centred placeholder instead of lines.
                            if (CODCustomerSaleSummary.Count > 0)
                            {
                                foreach (String Line in CODCustomerSaleSummary)
                                {
                                    printer.Print(Printer.Font.Q, Printer.Justification.Left, Line);
                                }
                            }
                            else
                            {
                                printer.Print(Printer.Font.Q, Printer.Justification.Center, "NO CASH SALES");
                            }
                            printer.SeparatorLine();
                            // FOOTER
                            if (this.printer.GetCharactersPerLine(Printer.Font.Q) >= 52)
                            {
                                // The cash subtotal uses the same widths as the detail figures of
                                // the chosen layout.
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Sub Total:" + ttlQtySold.ToString().Fit(6, true) + ttlQtyFree.ToString().Fit(6, true) + ttlInv.ToTotalString().Fit(12, true) + ttlPaymt.ToTotalString().Fit(12, true));
                            }
                            else
                            {
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Sub Ttl:" + ttlQtySold.ToString().Fit(4, true) + ttlQtyFree.ToString().Fit(3, true) + ttlInv.ToTotalString().Fit(8, true) + ttlPaymt.ToTotalString().Fit(8, true));
                            }
                            printer.NewLine();

                            // The charge section follows the same pattern as the cash section.
                            printer.Print(Printer.Font.Q, Printer.Justification.Left, "Charge Sales");
                            if (ChargeCustomerSaleSummary.Count > 0)
                            {
                                foreach (String Line in ChargeCustomerSaleSummary)
                                {
                                    printer.Print(Printer.Font.Q, Printer.Justification.Left, Line);
                                }
                            }
                            else
                            {
                                printer.Print(Printer.Font.Q, Printer.Justification.Center, "NO CHARGE SALES");
                            }
                            printer.SeparatorLine();

                            // FOOTER
                            if (this.printer.GetCharactersPerLine(Printer.Font.Q) >= 52)
                            {
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Sub Total:" + chgQtySold.ToString().Fit(6, true) + chgQtyFree.ToString().Fit(6, true) + chgInv.ToTotalString().Fit(12, true) + chgPaymt.ToTotalString().Fit(12, true));
                                printer.NewLine();
                                // The grand total adds the cash and charge totals column by
                                // column.
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "  Total:" + (ttlQtySold + chgQtySold).ToString().Fit(6, true) + (ttlQtyFree + chgQtyFree).ToString().Fit(6, true) + (ttlInv + chgInv).ToTotalString().Fit(12, true) + (ttlPaymt + chgPaymt).ToTotalString().Fit(12, true));
                            }
                            else
                            {
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "Sub Ttl:" + chgQtySold.ToString().Fit(4, true) + chgQtyFree.ToString().Fit(3, true) + chgInv.ToTotalString().Fit(8, true) + chgPaymt.ToTotalString().Fit(8, true));
                                printer.NewLine();
                                printer.Print(Printer.Font.Q, Printer.Justification.Left, "  Total:" + (ttlQtySold + chgQtySold).ToString().Fit(4, true) + (ttlQtyFree + chgQtyFree).ToString().Fit(3, true) + (ttlInv + chgInv).ToTotalString().Fit(8, true) + (ttlPaymt + chgPaymt).ToTotalString().Fit(8, true));

                            }

                            //eject the paper
                            this.printer.Eject();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while printing is logged and not rethrown, so the caller sees
                    // Print return normally.
                    logging.Error(Data.Enum.LoggingType.Error, "Error printing history!", ex, true);
                }
                finally
                {
                    // Close runs whenever a printer exists, even if Open failed or the width check
                    // skipped printing.
                    this.printer.Close();
                }
            }
        }

        /// <summary>
        /// Passes cancellation to the printer; without a printer it does nothing.
        /// </summary>
        public void CancelPrinting()
        {
            if(printer != null)
            {
                this.printer.CancelPrinting();
            }
        }

        /// <summary>
        /// Reloads settings on the existing printer instead of building a new one, and gives false
        /// when CreatePrinter has not run. The form argument is not used.
        /// </summary>
        public bool LoadPrinter(object printingForm)
        {
            bool printerLoaded = false;

            if(printer != null)
            {
                printerLoaded = printer.ReloadSettings();
            }

            return printerLoaded;
        }
        #endregion
    }
}
