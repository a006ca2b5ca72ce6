/*
 * Prints a daily transaction report of deposit movements on a USB Persona printer. The object is
 * serialized into an intent, so its custom writeObject/readObject hooks let it travel to
 * PrintDailyTransactionReportActivity. That activity calls CreatePrinter and then Print on a
 * worker thread. Print opens the printer and prints a title, route, driver and the deposit totals
 * from ending truck inventory. It then prints one row per invoice detail and deposit type whose
 * counts or weight are not near zero, keeping running count and weight. The printer is closed in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    public class PrintDailyTransactionReport : BaseObject
    {
        #region Private Fields

        private SelviZa.BusinessLayer.Printer printer;
        private ILogging logging = Common.BusinessLayer.Interface.Logging.SetupLogging();

        #endregion

        #region Public Fields

        /// <summary>
        /// Lines written out by the Java serialization hook, each trimmed, after a count string.
        /// </summary>
        public List<string> ReportData = new List<string>();

        #endregion

        #region Constructor

        public PrintDailyTransactionReport()
        {
        }

        #endregion

        #region Main Screen

        /// <summary>
        /// Exported as Java's private readObject so Java deserialization calls it when the object
        /// is rebuilt from an intent extra. It reads the leading count string first.
        /// </summary>
        [Java.Interop.Export("readObject", Throws = new System.Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(Java.IO.ObjectInputStream source)
        {
            int numStrings = System.Convert.ToInt32(ReadNullableString(source));

            for (int i = 0; i < numStrings; i++)
            {

            }

            System.Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        [Java.Interop.Export("writeObject", Throws = new System.Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(Java.IO.ObjectOutputStream destination)
        {
            // The stream layout is a count string followed by one nullable string per entry. Each
            // entry is a presence flag, then modified UTF-8 text when the value is non-null.
            WriteNullableString(destination, ReportData.Count.ToString());

            foreach (string data in ReportData)
            {
                WriteNullableString(destination, data.Trim());
            }

            System.Console.WriteLine("FakeObject.WriteObjectDummy");
        }

        /// <summary>
        /// A boolean precedes each value so null can be told apart from an empty string.
        /// ReadNullableString reads the same flag-then-text layout back.
        /// </summary>
        static void WriteNullableString(Java.IO.ObjectOutputStream dest, string value)
        {
            dest.WriteBoolean(value is not null);
            if (value is not null)
                dest.WriteUTF(value);
        }

        static string ReadNullableString(Java.IO.ObjectInputStream source)
        {
            if (source.ReadBoolean())
                return source.ReadUTF();
            return null;
        }

        #endregion

        #region Printer Stuff

        /// <summary>
        /// Handle constructor used by the Xamarin Java bridge when it wraps an existing Java-side
        /// instance, as happens when the object is deserialized.
        /// </summary>
        public PrintDailyTransactionReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
          : base(handle, transfer)
        {
        }

        /// <summary>
        /// Creates instance of printer using designated printer settings
        /// </summary>
        /// <param name="printingForm">Form that created the printer; sent for error handling</param>
        /// <returns>True if printer successfully created</returns>
        public bool CreatePrinter(object printingForm)
        {
            // Each call replaces any earlier printer instance. The result reports whether the new
            // one is ready, and the activity closes when it is not.
            printer = new SelviZa.BusinessLayer.Printer(printingForm, "", PrinterType.Persona, PrinterCommunicationType.USB, true);
            return printer.ReadyToPrint;
        }

        public bool InitializePrint(object printingForm)
        {
            bool result = false;

            // A non-Activity form throws on this cast, while a null form leaves result false and
            // starts nothing.
            Android.App.Activity activity = (Android.App.Activity)printingForm;
            if (activity is not null)
            {
                result = true;

                var intent = new Android.Content.Intent(activity, typeof(PrintDailyTransactionReportActivity));
                // The report itself is passed as the "Parent" extra, which the activity reads back
                // with GetSerializableExtra.
                intent.PutExtra("Parent", this);
                activity.StartActivity(intent);
            }

            return result;
        }

        /// <summary>
        /// Prints a transaction, including grand totals
        /// </summary>
        /// <param name="printingForm">Form that is printing; sent for error handling</param>
        public void Print(object printingForm)
        {
            if (printer is not null)
            {
                try
                {
                    // Nothing is printed when Open fails, but the finally block below still closes
                    // the printer.
                    if (printer.Open(0))
                    {
                        Android.App.Activity activity = printingForm as Android.App.Activity;

                        // The invoice column is at least 9 wide, or wider for a longer mask. With
                        // a 12-character mask and 96 characters per line, the driver/description
                        // column gets 96-32-12 = 52.
                        int invtLen = System.Math.Max(DataAccess.BranchSettings.InvoiceNumberMask.Length, 9);
                        int drvrLen = printer.GetCharactersPerLine(SelviZa.BusinessLayer.Printer.Font.A) - 32 - invtLen; //96-32-9 = 55...71-32-9=30

                        string invoicePad = activity.GetString(Resource.String.PrintReportTransaction_DriverInvoice).PadRight(invtLen);
                        string customerPad = activity.GetString(Resource.String.PrintReportTransaction_Customer);
                        string driverPad = activity.GetString(Resource.String.PrintReportTransaction_Driver).PadRight(drvrLen);

                        string timePad = activity.GetString(Resource.String.PrintReportTransaction_Time);
                        string descriptionPad = activity.GetString(Resource.String.PrintReportTransaction_Description);
                        string taxPad = activity.GetString(Resource.String.PrintReportTransaction_Tax);
                        string costPad = activity.GetString(Resource.String.PrintReportTransaction_Cost);

                        printer.PrintMessages(InvoiceMessageType.BeginPrinting);
                        printer.NewLine();

                        printer.Print(SelviZa.BusinessLayer.Printer.Font.K, SelviZa.BusinessLayer.Printer.Justification.Center, Resource.String.PrintReportTransaction_Title);
                        printer.NewLine();

                        printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, Resource.String.PrintDayEndPaymentReport_Route, DataAccess.TodaysRouteSettings.DisplayRoute, DateTime.Today.ToShortDateString());
                        printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, Resource.String.PrintDayEndPaymentReport_Driver, DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID)?.Name ?? DataAccess.TodaysRouteSettings.DriverEmployeeInitials);
                        printer.NewLine();

                        // Shared FROM/WHERE tail for both scalar queries: inventory products with
                        // a hazmat deposit type, limited to the two ending load types passed as
                        // parameters. Coalesce makes an empty result read as 0.
                        string pattern = "FROM TruckInventory a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct AND length(b.HazmatDTRDepositType) > 0 AND (LoadType == ? OR LoadType == ?)";
                        decimal totalDepositsMoved = DataAccess.Database.ExecuteScalar<decimal>("SELECT coalesce(SUM(a.QuantityChecker + a.QuantityStarting), 0) AS qty " + pattern, TruckLoadType.Ending, TruckLoadType.EndingConsignment);
                        decimal totalDepositsMovedWeight = DataAccess.Database.ExecuteScalar<decimal>("SELECT coalesce(SUM((a.QuantityChecker + a.QuantityStarting) * b.WeightPerUnit), 0) AS weight " + pattern, TruckLoadType.Ending, TruckLoadType.EndingConsignment);

                        // The running account count and weight start from the truck totals and
                        // grow by each printed row's net values.
                        decimal accountCount = totalDepositsMoved;
                        decimal accountWeight = totalDepositsMovedWeight;

                        var depositTypes = DataAccess.Database.Table<DepositType>().ToList();

                        printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, Resource.String.PrintReportTransaction_Totals, totalDepositsMoved, totalDepositsMovedWeight);
                        printer.NewLine();

                        // Header
                        printer.Print(SelviZa.BusinessLayer.Printer.Font.B, SelviZa.BusinessLayer.Printer.Justification.Left, Resource.String.PrintReportTransaction_GridHeader, invoicePad, customerPad, driverPad, timePad, descriptionPad, taxPad, costPad);

                        // List the invoice(s)
                        var headers = DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().ToList();
                        // Each invoice is loaded by id through the Invoice class and then walked
                        // detail by detail.
                        var headerIds = headers.Select(d => d.ID);

                        foreach (long recid in headerIds)
                        {
                            Invoice invoice = new Invoice(this, recid);

                            foreach (Common.BusinessLayer.InvoiceDetailData detail in invoice.Data)
                            {
                                foreach (DepositType deposit in depositTypes)
                                {
                                    // The empty-bottle product for this deposit type supplies the
                                    // weight for non-deposit lines. It may be null, in which case
                                    // that weight step is skipped.
                                    Product emptyBottle = DataAccess.Database.Find<Product>(d => d.Type == ProductType.EmptyBottle && d.DepositTypeID == deposit.ID);
                                    string description = deposit.Description;

                                    decimal total = 0.00m, totalWeight = 0.00m, returned = 0.00m;

                                    // Only items whose product's hazmat deposit code matches the
                                    // current deposit type count toward this row.
                                    foreach (var item in detail.Details)
                                    {
                                        if (item.Product.HazmatDTRDepositType == deposit.Code)
                                        {
                                            // Deposit products add their quantity and weight
                                            // directly. For example, 4 units at 2.5 add 4 to total
                                            // and 10 to totalWeight.
                                            if (item.Product.Type == ProductType.Deposit)
                                            {
                                                total += item.Quantity;
                                                totalWeight += item.Quantity * item.Product.WeightPerUnit;
                                            }
                                            else
                                            {
                                                if (emptyBottle is not null)
                                                {
                                                    if (item.Quantity > 0)
                                                    {
                                                        total += item.Quantity;
                                                        totalWeight += item.Quantity * emptyBottle.WeightPerUnit;
                                                    }
                                                    else
                                                    {
                                                        returned += item.Quantity * -1;
                                                        totalWeight += item.Quantity * -1 * emptyBottle.WeightPerUnit;
                                                    }
                                                }

                                                if (item.Quantity > 0)
                                                {
                                                    returned += item.Quantity;
                                                    totalWeight -= item.Quantity * item.Product.WeightPerUnit;
                                                }
                                                else
                                                {
                                                    total += -1 * item.Quantity;
                                                    totalWeight += -1 * item.Quantity * item.Product.WeightPerUnit;
                                                }
                                            }
                                        }
                                    }

                                    // A row is printed only when returned, total or weight lies
                                    // outside ±0.01. This leaves out deposit types with no
                                    // meaningful movement on this detail.
                                    if (returned > 0.01m || returned < -0.01m || total > 0.01m || total < -0.01m || totalWeight > 0.01m || totalWeight < -0.01m)
                                    {
                                        // Running sums are cumulative across all rows, so each
                                        // printed line shows the totals so far, not just its own.
                                        accountCount += total - returned;
                                        accountWeight += totalWeight;

                                        // Rows reuse the grid header format in font A.
                                        // Descriptions longer than the column are cut: with a
                                        // 30-wide column, a 40-character description prints its
                                        // first 30 characters.
                                        printer.Print(SelviZa.BusinessLayer.Printer.Font.A, SelviZa.BusinessLayer.Printer.Justification.Left, Resource.String.PrintReportTransaction_GridHeader,
                                                            invoice.Header.InvoiceNumber.PadRight(invtLen),
                                                            invoice.Header.AccountNumber,
                                                            description.Length <= drvrLen ? description.PadRight(drvrLen) : description.Substring(0, drvrLen),
                                                            returned, total, accountCount, accountWeight
                                                            );
                                    }
                                }
                            }
                        }
                        printer.NewLine();

                        printer.PrintMessages(InvoiceMessageType.EndPrinting);
                        printer.NewLine();

                        printer.Eject();
                    }
                }
                catch (System.Exception ex)
                {
                    logging.Error(LoggingType.Error, "Error Truck Status Report!", ex, true);
                }
                finally
                {
                    // Runs after success, after a logged exception, and when Open returned false.
                    printer.Close();
                }
            }
        }

        /// <summary>
        /// Cancels printer communication
        /// </summary>
        public void CancelPrinting()
        {
            // Safe to call before CreatePrinter; it does nothing without a printer.
            if (printer is not null)
                printer.CancelPrinting();
        }

        /// <summary>
        /// Reloads printer settings
        /// </summary>
        /// <param name="printingForm">Form that created the printer; sent for error handling</param>
        /// <returns>True if printer successfully loaded; false if any error occured</returns>
        public bool LoadPrinter(object printingForm)
        {
            bool result = false;
            if (printer is not null)
            {
                // Without a created printer this returns false, so callers treat it as a failed
                // reload.
                result = printer.ReloadSettings();
            }

            return result;
        }

        #endregion
    }
}
