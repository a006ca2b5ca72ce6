/*
 * Prints an end-of-day payments report on a Bluetooth receipt printer from an Android app.
 * InitializePrint starts PrintDayEndPaymentReportActivity and passes this object in the intent.
 * CreatePrinter must then build the Printer, because Print, LoadPrinter and CancelPrinting do
 * nothing while that field is null. Print opens the printer and, for each copy, reads the
 * transaction database one section at a time: each payment type enabled in a flag string, then
 * refunds, summary totals, unpaid balances on cash-type invoices, pending credit cards and a
 * footer with company, driver, route and load details. Running totals in local variables carry
 * across sections so the summary lines can add them, and PrintPaymentLine lays out every detail
 * row in the same two-line form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;
using Java.IO;
using static SelviZa.BusinessLayer.Printer;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Print job for the day-end payments report; it is handed to an activity through an intent, so
    /// it derives from BaseObject and exposes Java serialization hooks below.
    /// </summary>
    public class PrintDayEndPaymentReport : BaseObject, IPrintJob
    {
        /// <summary>
        /// Set only by CreatePrinter. Until then Print, CancelPrinting and LoadPrinter skip their
        /// work, and PrintPaymentLine is reached only from inside Print's null check.
        /// </summary>
        private Printer printer;
        /// <summary>
        /// Logger used by Print's catch block to record any exception raised while the report is
        /// being printed.
        /// </summary>
        private ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Exported to the Java side under the name readObject, which Java serialization looks up
        /// by name; it reads nothing from the stream and only writes a console message, so no field
        /// of this object is restored from serialized data.
        /// </summary>
        [Java.Interop.Export("readObject", Throws = new Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void ReadObjectDummy(Java.IO.ObjectInputStream source)

        {
            System.Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        /// <summary>
        /// Java-side writeObject hook, the counterpart of ReadObjectDummy; it writes nothing to the
        /// stream, so a serialized copy of this object carries none of its fields, including the
        /// printer.
        /// </summary>
        [Java.Interop.Export("writeObject", Throws = new Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void WriteObjectDummy(Java.IO.ObjectOutputStream destination)

        {
            System.Console.WriteLine("FakeObject.WriteObjectDummy");
        }

        /// <summary>
        /// Writes a presence flag first and the UTF text only when the flag is true, so a null
        /// string and an empty string stay distinct in the stream; ReadNullableString must read
        /// back in the same order.
        /// </summary>
        static void WriteNullableString(ObjectOutputStream dest, string value)

        {
            dest.WriteBoolean(value != null);
            if (value != null)
            {
                dest.WriteUTF(value);
            }
        }
        /// <summary>
        /// Reverses WriteNullableString: reads the boolean flag and then the UTF text only if the
        /// flag was true, returning null otherwise.
        /// </summary>
        static string ReadNullableString(ObjectInputStream source)

        {
            if (source.ReadBoolean())
            {
                return source.ReadUTF();
            }

            return null;
        }


        /// <summary>
        /// Parameterless constructor used by managed code; the printer stays null until
        /// CreatePrinter is called.
        /// </summary>
        public PrintDayEndPaymentReport() : base()
        {
        }

        /// <summary>
        /// Constructor with the standard Xamarin.Android signature, used when the runtime wraps an
        /// existing Java instance in a managed object.
        /// </summary>
        public PrintDayEndPaymentReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        /// <summary>
        /// Builds the printer for this job and reports whether it is ready; Print later opens it,
        /// and LoadPrinter and CancelPrinting act on it.
        /// </summary>
        public bool CreatePrinter(object printingForm)
        {
            // The empty string, printer type, Bluetooth communication and true flag are passed
            // unchanged to Printer; each call replaces any earlier printer instance.
            this.printer = new Printer(printingForm, "", PrinterType.ZebraZQ620, PrinterCommunicationType.Bluetooth, true);
            // The result tells the caller whether printing can go ahead; a false result still
            // leaves the new printer assigned.
            return this.printer.ReadyToPrint;
        }

        /// <summary>
        /// Hands this job to PrintDayEndPaymentReportActivity; it returns true once the activity is
        /// started and false only when the form is null.
        /// </summary>
        public bool InitializePrint(object printingForm)
        {
            bool result = false;
            // A direct cast, so a form that is not an Activity throws InvalidCastException rather
            // than returning false.
            Android.App.Activity activity = (Android.App.Activity)printingForm;
            if (activity != null)
            {
                result = true;
                // The activity class is named explicitly, so the report screen is always
                // PrintDayEndPaymentReportActivity whatever the calling form is.
                Android.Content.Intent intent = new Android.Content.Intent((Android.Content.Context)activity, typeof(PrintDayEndPaymentReportActivity));
                // The job travels under the key "Parent"; the started activity is expected to read
                // it back with that same key.
                intent.PutExtra("Parent", this);
                ((Android.Content.Context)activity).StartActivity(intent);
            }

            return result;
        }

        /// <summary>
        /// Prints one detail entry as two lines: sequence, account and optional customer name on
        /// the first, then check number, COD/ROA label and a right-aligned amount on the second.
        /// The name field width comes from Print's heading layout; zero leaves the name off.
        /// </summary>
        private void PrintPaymentLine(TransactionInvoiceHeader invoiceHeader, TransactionPayment payment, int spaceForCustomerName, bool showCODROA = true)
        {
            // Print the line item
            CustomerStop customerStop = DataAccess.Database.Find<CustomerStop>(invoiceHeader.CustomerStopID);
            // The sequence number is padded to 8 characters. The account column is either the
            // additional account number padded to 13, or account and stop joined by a dash padded
            // to 10, matching the widths of the "Acct." heading in Print. PadRight never
            // truncates, so longer values push the rest of the line right.
            string strFormat = invoiceHeader.SequenceNumber.PadRight(8) +
                (DataAccess.BranchSettings.UseAdditionalAccountNumber ? invoiceHeader.AdditionalAccountNumber.PadRight(13) : (invoiceHeader.AccountNumber + "-" + invoiceHeader.StopNumber.Trim()).PadRight(10));

            // spaceForCustomerName is 0 when Print found too little width for a Name column, so no
            // name text is added.
            if (spaceForCustomerName > 0)
            {
                // Names are cut or padded to exactly the column width; for example, with a
                // 20-character column a 26-character name keeps only its first 20 characters, and
                // a 12-character name gets 8 trailing spaces.
                if (customerStop.Name.Length > spaceForCustomerName)
                {
                    strFormat += customerStop.Name.Substring(0, spaceForCustomerName);
                }
                else
                {
                    strFormat += customerStop.Name.PadRight(spaceForCustomerName);
                }
            }
            // Detail rows use Font A, although the heading width was measured in Font B.
            this.printer.Print(Font.A, Justification.Left, strFormat);
            // Print the second line
            strFormat = (!string.IsNullOrEmpty(payment.CheckNumber) ? "   CHK# " + payment.CheckNumber : "").PadRight(19) + (showCODROA ? (payment.COD == true ? "COD" : "ROA") : "");
            // The amount fills the rest of the line, right-aligned. For example, a check "1234"
            // gives "   CHK# 1234" padded to 19 plus "COD", 22 characters; at 48 characters per
            // line the amount is padded to 26, ending at the right margin.
            strFormat += payment.Amount.ToTotalString().PadLeft(this.printer.GetCharactersPerLine(Font.A) - strFormat.Length);
            this.printer.Print(Font.A, Justification.Left, strFormat);
        }

        /// <summary>
        /// Prints the full report, once per configured copy. The printer is closed in every case,
        /// and any exception is logged rather than passed to the caller.
        /// </summary>
        public void Print(object printingForm)
        {

            // Without a prior CreatePrinter call this method does nothing at all, not even a log
            // entry.
            if (this.printer != null)
            {
                try
                {
                    // If the printer cannot be opened nothing is printed, but the finally block
                    // still closes it.
                    if (this.printer.Open(0))
                    {
                        // The "|| i < 1" guarantees at least one copy: a setting of 0 still prints
                        // once, while a setting of 3 prints three. All database queries run again
                        // for each copy, so each copy reflects the data at the time it is printed.
                        for (int i = 0; i < DataAccess.HandheldClassSettings.CopiesOfEndOfDayReports || i < 1; i++)
                        {
                            // Report title, centered in Font N.
                            this.printer.Print(Font.N, Justification.Center, "Day End Payments");
                            this.printer.NewLine();

                            // First heading
                            string strFormat = "Seq No.".PadRight(8) + (DataAccess.BranchSettings.UseAdditionalAccountNumber ? "Acct.".PadRight(13) : "Acct.".PadRight(10));
                            // The name column takes whatever Font B width is left after the
                            // sequence and account headings. For example, with 64 characters per
                            // line and 8 + 10 used, 46 remain, so "Name" is padded to 42 and
                            // "Amt." fills the last 4 characters.
                            int spaceForCustomerName = this.printer.GetCharactersPerLine(Font.B) - strFormat.Length;
                            // Second heading
                            if (spaceForCustomerName > 10)
                            {
                                strFormat += "Name".PadRight(spaceForCustomerName - 4);
                            }
                            else
                            {
                                // When 10 or fewer characters remain, the heading keeps "Amt." at
                                // the right edge by padding blank space instead of "Name". Setting
                                // the width to 0 makes PrintPaymentLine leave names out.
                                strFormat += "".PadRight(spaceForCustomerName - 4);
                                spaceForCustomerName = 0;
                            }
                            // strFormat now holds the column heading printed at the top of every
                            // section below.
                            strFormat += "Amt.";
                            // Looked up once here for the footer; a missing truck later prints as
                            // an empty code.
                            Truck truck = DataAccess.Database.Find<Truck>(DataAccess.TodaysRouteSettings.TruckID);

                            // These totals run across all sections of one copy and start again at
                            // zero for each copy. COD and ROA add up every printed payment, split
                            // by its COD flag, and are summarised at the end.
                            decimal CODAmount = 0;
                            decimal ROAAmount = 0;
                            decimal CashAmount = 0;
                            decimal CheckAmount = 0;
                            decimal CreditCardAmount = 0;
                            decimal RefundsAmount = 0;
                            decimal DebitCardAmount = 0;
                            decimal BankTransferAmount = 0;
                            decimal BarterAmount = 0;
                            decimal DirectDepositAmount = 0;
                            decimal MoneyOrderAmount = 0;
                            // Reused by the credit card, charge sales and pending credit card
                            // sections to record whether any row would be printed before a heading
                            // is written.
                            bool paymentTypeExists;

                            // Print the Cash Payment Section
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(0, 1).Equals("1"))
                            {
                                // Character 0 of PaymentTypeFlags enables the cash section. Only
                                // positive amounts are listed, ordered by ID; negative amounts go
                                // to the refunds section instead.
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.Cash && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                // An empty section is still printed, with only heading and zero
                                // total, unless HideEmptySectionsOnDayEnd is set.
                                if (paymentList.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.Cash));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        // The invoice supplies the sequence, account and customer
                                        // stop shown on the first line of each payment row.
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        CashAmount += payment.Amount;
                                        // Every payment also counts toward either the COD or the
                                        // ROA total, so those two totals together match the sum of
                                        // all printed sections.
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }
                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    // Section total, labelled with the branch's own upper-cased
                                    // name for the payment type and right-aligned in a
                                    // 12-character field.
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.Cash).ToUpper() + " = " + CashAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Character 1 of PaymentTypeFlags enables the check section; it is
                            // laid out the same way as the cash section.
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(1, 1).Equals("1"))
                            {
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.Check && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                if (paymentList.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.Check));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        CheckAmount += payment.Amount;
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }

                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.Check).ToUpper() + " = " + CheckAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Character 2 of PaymentTypeFlags enables the credit card section.
                            // Only card payments that carry an approval code are shown and counted
                            // here; those without one are left for the pending section near the
                            // end.
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(2, 1).Equals("1"))
                            {
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.CreditCard && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                // Unlike the other sections, this one is counted empty unless at
                                // least one payment has an approval code, because the list may
                                // hold only pending payments.
                                paymentTypeExists = false;
                                foreach (TransactionPayment payment in paymentList)
                                {
                                    if (payment.CreditCardApprovalCode != null && payment.CreditCardApprovalCode.Length > 0)
                                    {
                                        paymentTypeExists = true;
                                        break;
                                    }
                                }
                                if (paymentTypeExists || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.CreditCard));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        // This check repeats the approval-code filter so pending
                                        // card payments add nothing to CreditCardAmount, COD/ROA
                                        // or the received total.
                                        if (payment.CreditCardApprovalCode != null && payment.CreditCardApprovalCode.Length > 0)
                                        {
                                            TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                            CreditCardAmount += payment.Amount;
                                            if (payment.COD)
                                            {
                                                CODAmount += payment.Amount;
                                            }
                                            else
                                            {
                                                ROAAmount += payment.Amount;
                                            }

                                            PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                        }
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.CreditCard).ToUpper() + " = " + CreditCardAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Character 5 of PaymentTypeFlags enables the debit card section.
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(5, 1).Equals("1"))
                            {
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.DebitCard && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                if (paymentList.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.DebitCard));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        DebitCardAmount += payment.Amount;
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }

                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.DebitCard).ToUpper() + " = " + DebitCardAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Character 6 of PaymentTypeFlags enables the bank transfer section.
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(6, 1).Equals("1"))
                            {
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.BankTransfer && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                if (paymentList.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.BankTransfer));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        BankTransferAmount += payment.Amount;
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }

                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.BankTransfer).ToUpper() + " = " + BankTransferAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Character 7 of PaymentTypeFlags enables the barter section.
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(7, 1).Equals("1"))
                            {
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.Barter && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                if (paymentList.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.Barter));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        BarterAmount += payment.Amount;
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }

                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.Barter).ToUpper() + " = " + BarterAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Character 8 of PaymentTypeFlags enables the direct deposit section.
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(8, 1).Equals("1"))
                            {
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.DirectDeposit && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                if (paymentList.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.DirectDeposit));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        DirectDepositAmount += payment.Amount;
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }

                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.DirectDeposit).ToUpper() + " = " + DirectDepositAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Character 4 of PaymentTypeFlags enables the money order section,
                            // which prints last among the payment types even though its flag sits
                            // before the debit card flag.
                            if (DataAccess.HandheldClassSettings.PaymentTypeFlags.Substring(4, 1).Equals("1"))
                            {
                                List<TransactionPayment> paymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.MoneyOrder && data.Amount > 0).OrderBy(d => d.ID).ToList();
                                if (paymentList.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, DataAccess.BranchSettings.PaymentLabel(SelviZa.Common.DataLayer.Data.PaymentType.MoneyOrder));
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in paymentList)
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        MoneyOrderAmount += payment.Amount;
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }

                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL " + DataAccess.BranchSettings.PaymentLabel(PaymentType.MoneyOrder).ToUpper() + " = " + MoneyOrderAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            // Print the Refund section
                            List<TransactionPayment> refunds = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Amount < 0).ToList();
                            // Refunds are any payment with a negative amount, whatever its type.
                            // They are summed only when refunds are allowed and the section is
                            // printed; otherwise RefundsAmount stays 0 and the summary lines below
                            // subtract nothing.
                            if (DataAccess.HandheldClassSettings.AllowRefunds)
                            {
                                if (refunds.Count > 0 || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    this.printer.Print(Font.N, Justification.Center, "Refunds");
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionPayment payment in refunds)
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        // Refund amounts are negative, so adding them here lowers
                                        // both RefundsAmount and the COD or ROA total.
                                        RefundsAmount += payment.Amount;
                                        if (payment.COD)
                                        {
                                            CODAmount += payment.Amount;
                                        }
                                        else
                                        {
                                            ROAAmount += payment.Amount;
                                        }

                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL REFUNDS = " + RefundsAmount.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }

                            this.printer.NewLine();
                            // Received total covers only the sections that were enabled and
                            // printed; a type whose flag is off contributes 0.
                            this.printer.Print(Font.A, Justification.Right, "  TOTAL RECEIVED " + (CashAmount + CheckAmount + BankTransferAmount + DirectDepositAmount + BarterAmount + CreditCardAmount + DebitCardAmount + MoneyOrderAmount).ToTotalString().PadLeft(12) + " ");
                            // Because refunds are stored as negative amounts, this line shows a
                            // negative figure.
                            this.printer.Print(Font.A, Justification.Right, "  LESS REFUNDS   " + RefundsAmount.ToTotalString().PadLeft(12) + " ");
                            this.printer.SeparatorLine();
                            // Adding the negative refund total gives the net amount; for example,
                            // 500.00 received with refunds of -20.00 gives 480.00 on hand.
                            this.printer.Print(Font.A, Justification.Right, "  AMOUNT ON HAND " + (CashAmount + CheckAmount + BankTransferAmount + DirectDepositAmount + BarterAmount + CreditCardAmount + DebitCardAmount + MoneyOrderAmount + RefundsAmount).ToTotalString().PadLeft(12) + " ");
                            this.printer.NewLine();
                            // COD and ROA include the refunds as well as the payments, so together
                            // they equal the amount on hand.
                            this.printer.Print(Font.A, Justification.Right, "  TOTAL COD      " + CODAmount.ToTotalString().PadLeft(12) + " ");
                            this.printer.Print(Font.A, Justification.Right, "  TOTAL ROA      " + ROAAmount.ToTotalString().PadLeft(12) + " ");

                            // Print the Cash Sales section
                            if (DataAccess.HandheldClassSettings.UseCashSalesSectionOnDayEnd)
                            {
                                // Lists invoices whose sale type is Cash but whose amount plus tax
                                // exceeds the payments recorded against them. All invoice headers
                                // are loaded once and scanned twice: first to find whether any
                                // such balance exists, then to print the rows.
                                var invoiceHeaders = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().ToList();
                                paymentTypeExists = false;
                                foreach (TransactionInvoiceHeader invoiceHeader in invoiceHeaders)
                                {
                                    if (invoiceHeader.SaleType == TransactionInvoiceHeader.SaleTypes.Cash)
                                    {
                                        decimal paymentsTotal = 0;
                                        // Payments of every type and sign for this invoice are
                                        // summed, so a refund on the invoice increases the balance
                                        // shown.
                                        var thePayments = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.TransactionInvoiceHeaderGuid == invoiceHeader.GUID).ToList();
                                        foreach (TransactionPayment thePayment in thePayments)
                                        {
                                            paymentsTotal += thePayment.Amount;
                                        }
                                        // The first invoice with a positive balance is enough to
                                        // show the section, so the scan stops there.
                                        if ((invoiceHeader.Amount + invoiceHeader.Tax - paymentsTotal) > 0)
                                        {
                                            paymentTypeExists = true;
                                            break;
                                        }
                                    }
                                }

                                // This section is printed under the heading "Charge Sales".
                                if (paymentTypeExists || !DataAccess.HandheldClassSettings.HideEmptySectionsOnDayEnd)
                                {
                                    decimal grandTotal = 0;
                                    this.printer.NewLine();
                                    this.printer.Print(Font.N, Justification.Center, "Charge Sales");
                                    this.printer.NewLine();
                                    this.printer.Print(Font.B, Justification.Left, strFormat);
                                    this.printer.SeparatorLine();
                                    foreach (TransactionInvoiceHeader invoiceHeader in invoiceHeaders)
                                    {
                                        if (invoiceHeader.SaleType == TransactionInvoiceHeader.SaleTypes.Cash)
                                        {
                                            decimal paymentsTotal = 0;
                                            decimal totalDue = 0;
                                            var thePayments = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.TransactionInvoiceHeaderGuid == invoiceHeader.GUID).ToList();
                                            foreach (TransactionPayment thePayment in thePayments)
                                            {
                                                paymentsTotal += thePayment.Amount;
                                            }
                                            // Outstanding balance; for example, amount 100.00 plus
                                            // tax 8.00 with 50.00 paid leaves 58.00. Fully paid or
                                            // overpaid invoices give 0 or less and are skipped.
                                            totalDue = invoiceHeader.Amount + invoiceHeader.Tax - paymentsTotal;
                                            if (totalDue > 0)
                                            {
                                                grandTotal += totalDue;
                                                // A temporary cash payment with COD false carries
                                                // the balance so the shared row layout can be
                                                // reused. Passing false hides the COD/ROA label, and
                                                // these balances are not added to the COD or ROA
                                                // totals.
                                                PrintPaymentLine(invoiceHeader, new TransactionPayment(PaymentType.Cash, false, totalDue), spaceForCustomerName, false);
                                            }
                                        }

                                    }
                                    this.printer.SeparatorLine();
                                    this.printer.Print(Font.B, Justification.Right, "TOTAL = " + grandTotal.ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();

                                    // The day total adds the balances to the net received figure,
                                    // including the negative refunds.
                                    this.printer.Print(Font.A, Justification.Right, "  TOTAL DAY      " + (CashAmount + CheckAmount + BankTransferAmount + DirectDepositAmount + RefundsAmount + BarterAmount + CreditCardAmount + DebitCardAmount + MoneyOrderAmount + grandTotal).ToTotalString().PadLeft(12) + " ");
                                    this.printer.NewLine();
                                }
                            }
                            this.printer.NewLine();

                            // Print the Pending credit cards
                            decimal pendingCCAmount = 0;
                            // Pending card payments are positive credit card payments with no
                            // approval code; they are kept out of every total above and listed
                            // only here.
                            List<TransactionPayment> pendingPaymentList = DataAccess.TransactionDatabase.Table<TransactionPayment>().Where(data => data.Type == PaymentType.CreditCard && data.Amount > 0).OrderBy(d => d.ID).ToList();
                            paymentTypeExists = false;
                            foreach (TransactionPayment payment in pendingPaymentList)
                            {
                                if (payment.CreditCardApprovalCode == null || payment.CreditCardApprovalCode.Length == 0) // A pending transaction
                                {
                                    paymentTypeExists = true;
                                    break;
                                }
                            }
                            // This section ignores HideEmptySectionsOnDayEnd and is printed only
                            // when at least one pending payment exists.
                            if (paymentTypeExists)
                            {
                                this.printer.Print(Font.N, Justification.Center, "Credit Card (Pending)");
                                this.printer.NewLine();
                                this.printer.Print(Font.B, Justification.Left, strFormat);
                                this.printer.SeparatorLine();
                                foreach (TransactionPayment payment in pendingPaymentList)
                                {
                                    if (payment.CreditCardApprovalCode == null || payment.CreditCardApprovalCode.Length == 0) // A pending transaction
                                    {
                                        TransactionInvoiceHeader invoiceHeader = DataAccess.TransactionDatabase.Find<TransactionInvoiceHeader>(data => data.GUID == payment.TransactionInvoiceHeaderGuid);
                                        pendingCCAmount += payment.Amount;
                                        PrintPaymentLine(invoiceHeader, payment, spaceForCustomerName);
                                    }
                                }

                                this.printer.SeparatorLine();
                                this.printer.Print(Font.B, Justification.Right, "TOTAL PENDING CC = " + pendingCCAmount.ToTotalString().PadLeft(12) + " ");
                                this.printer.NewLine();

                                this.printer.NewLine();
                            }
                            this.printer.NewLine();

                            // Print the driver info
                            Employee driver = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);
                            this.printer.Print(Font.A, Justification.Left, "Company   : " + DataAccess.BranchSettings.Name);
                            // Driver labels shorter than 10 characters are padded so the colon
                            // lines up with the other footer labels, which are 10 characters wide
                            // before ": ".
                            this.printer.Print(Font.A, Justification.Left, (DataAccess.HandheldClassSettings.DriverLabel.Length < 10 ? DataAccess.HandheldClassSettings.DriverLabel.PadRight(10) : DataAccess.HandheldClassSettings.DriverLabel) + ": " + driver.Name);
                            this.printer.Print(Font.A, Justification.Left, "Route     : " + DataAccess.TodaysRouteSettings.DisplayRoute);
                            // A truck ID with no matching record prints an empty code rather than
                            // failing.
                            this.printer.Print(Font.A, Justification.Left, "Truck     : " + (truck == null ? "" : truck.Code));
                            // The warehouse line appears only for branches that choose a warehouse
                            // for loads.
                            if (DataAccess.BranchSettings.SelectWarehouseForLoads)
                            {
                                this.printer.Print(Font.A, Justification.Left, "Warehouse : " + Warehouse.PrintDescription(DataAccess.TodaysRouteSettings.AfternoonWarehouse));
                            }
                            // Date and time come from DateHelper.CurrentTime, read separately for
                            // each line.
                            this.printer.Print(Font.A, Justification.Left, "Date      : " + DateHelper.CurrentTime.ToShortDateString());
                            this.printer.Print(Font.A, Justification.Left, "Time      : " + DateHelper.CurrentTime.ToLongTimeString());
                            // Load orders that were received in full or in part are listed by
                            // order number.
                            if (DataAccess.Database.Table<LoadOrder>().Any(d => d.LoadReceived == LoadReceivedType.Full || d.LoadReceived == LoadReceivedType.Partial))
                            {
                                var query = DataAccess.Database.Table<LoadOrder>().Where(item => item.LoadReceived == LoadReceivedType.Full || item.LoadReceived == LoadReceivedType.Partial);
                                var orderNumbers = query.Select(d => d.OrderNumber).ToArray();
                                if (orderNumbers != null && orderNumbers.Count() > 0)
                                {
                                    // Numbers are joined with commas, for example "Load Order:
                                    // 101,102,105". The count check above keeps Aggregate from
                                    // running on an empty array, where it would throw.
                                    string loadOrder = "Load Order: " + orderNumbers.Aggregate((x, y) => x + "," + y);
                                    // PrintWrap is used because the list can run past one line.
                                    this.printer.PrintWrap(Font.A, Justification.Left, loadOrder);
                                }
                            }
                            // Ends this copy; the loop then starts the next copy from the title.
                            this.printer.Eject();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any failure while printing is logged with its exception instead of being
                    // rethrown, so the caller cannot tell that the report failed.
                    this.logging.Error(LoggingType.Info, "Error printing!  Message: ", exception, true);
                }
                finally
                {
                    // Runs after success, failure or a failed open, so the connection is always
                    // released before Print returns.
                    this.printer.Close();
                }
            }
        }

        /// <summary>
        /// Forwards the cancel to the printer; it does nothing if CreatePrinter has not been
        /// called.
        /// </summary>
        public void CancelPrinting()
        {
            if (this.printer != null)
            {
                this.printer.CancelPrinting();
            }
        }

        /// <summary>
        /// Reloads the printer's settings and returns whether that succeeded; without a printer it
        /// returns false.
        /// </summary>
        public bool LoadPrinter(object printingForm)
        {
            bool result = false;
            if (this.printer != null)
            {
                result = this.printer.ReloadSettings();
            }

            return result;
        }
    }
}
