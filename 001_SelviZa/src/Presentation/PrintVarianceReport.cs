/*
 * Prints end-of-day route reports on a Bluetooth receipt printer. A caller first builds the
 * printer with CreatePrinter and may hand this object to PrintVarianceReportActivity through
 * InitializePrint. It then calls Print, which opens the printer, picks either the stock summary or
 * the variance report from a handheld setting, and closes the printer in a finally block. Both
 * reports read route, truck, driver and inventory data from DataAccess, size their columns from
 * the printer's characters per line, and add up each column while printing rows. The stock summary
 * always continues into the returns report, the variance report only in its long format, and the
 * printer field is the state shared between these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Java.Interop;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Keeps one printer between calls, so CreatePrinter must run before Print, CancelPrinting or
    /// LoadPrinter can do anything. Each of those checks the field for null and does nothing, or
    /// returns false, until then.
    /// </summary>
    public class PrintVarianceReport : BaseObject
    {
        /// <summary>
        /// Null until CreatePrinter assigns it; a second CreatePrinter call replaces it with a new
        /// instance.
        /// </summary>
        private Printer printer;

        #region Constructor

        /// <summary>
        /// Leaves printer null, so the object can be created and passed around before any printer
        /// exists.
        /// </summary>
        public PrintVarianceReport()
        { }
        /// <summary>
        /// The Android runtime uses this constructor to build a managed wrapper around an existing
        /// Java instance; it only passes the handle and ownership to the base class.
        /// </summary>
        public PrintVarianceReport(System.IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        { }

        // Dummy function to trick Xamarin into adding the Serializable attribute
        [Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source) => System.Console.WriteLine($"FakeObject.ReadObjectDummy");
        /// <summary>
        /// Java serialization looks for private readObject and writeObject methods by these exact
        /// names. Both bodies only write a console line, so they add no field data of their own to
        /// the stream.
        /// </summary>
        [Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination) => System.Console.WriteLine($"FakeObject.WriteObjectDummy");

        // Private helper functions for reading and writing nullable strings from the data streams for serialization
        private static void WriteNullableString(ObjectOutputStream dest, string value)
        {
            // A presence flag goes first so the reader can tell null from a string. For example,
            // null writes only false, while "abc" writes true followed by the modified UTF-8 form
            // of "abc".
            dest.WriteBoolean(value != null);
            if (value != null)
            {
                dest.WriteUTF(value);
            }
        }
        private static string ReadNullableString(ObjectInputStream source)
        {
            // Must read values in the same order WriteNullableString wrote them. A false flag
            // returns null without reading anything further from the stream.
            if (source.ReadBoolean())
            {
                return source.ReadUTF();
            }
            else
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Creates a new instance of the Printer and keeps it for use by the Print() function
        /// </summary>
        /// <param name="printingForm"></param>
        /// <returns></returns>
        public bool CreatePrinter(object printingForm)
        {
            // Builds a generic Bluetooth printer from the calling form and passes the empty string
            // and the trailing true straight to the Printer constructor. The result is the new
            // printer's ReadyToPrint flag, which callers can check before going on to Print.
            printer = new Printer(printingForm, "", PrinterType.Generic, PrinterCommunicationType.Bluetooth, true);

            return printer.ReadyToPrint;
        }

        /// <summary>
        /// Creats an instance of the PrintVarianceReportActivity and runs it for the user's selections
        /// </summary>
        /// <param name="printingForm"></param>
        /// <returns></returns>
        public bool InitializePrint(object printingForm)
        {
            bool started = false;

            // Only an Activity can start another activity; any other object leaves started false
            // and launches nothing.
            Activity activityForm = printingForm as Activity;
            if (activityForm != null)
            {
                started = true;

                Intent intent = new Intent(activityForm, typeof(PrintVarianceReportActivity));
                // The started activity receives this instance under the key Parent. That requires
                // the object to travel as an intent extra, which is what the serialization exports
                // above are for.
                intent.PutExtra("Parent", this);
                activityForm.StartActivity(intent);
            }

            // True means only that the activity was asked to start, not that anything was printed.
            return started;
        }

        /// <summary>
        /// if the printer is open, prints the variance report based on which options were selected.  Requires that
        /// CreatePrinter() have been called to setup the printer.
        /// </summary>
        /// <param name="printingForm"></param>
        public void Print(object printingForm)
        {
            // Without a prior CreatePrinter call nothing happens and no error is raised.
            if (printer != null)
            {
                try
                {
                    // If Open(0) returns false, no report is printed, but the finally block still
                    // calls Close.
                    if (printer.Open(0))
                    {
                        // The perpetual inventory setting picks exactly one of the two reports for
                        // each call.
                        if (DataAccess.HandheldClassSettings.PerpetualInventoryModule)
                        {
                            PrintStockSummary();
                        }
                        else
                        {
                            PrintVariance();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from either report is logged with its message and stack trace
                    // and is not rethrown, so Print returns normally either way.
                    Log.Error("MangoMobile_Printing", "Error printing!  Message: " + ex.Message + " -- " + ex.StackTrace);
                }
                finally
                {
                    // Runs after success, after an exception and after a false Open, so Close is
                    // called on every path once a printer exists.
                    printer.Close();
                }
            }
        }

        /// <summary>
        /// Prints the stock summary report
        /// </summary>
        private void PrintStockSummary()
        {
            string line = string.Empty;
            printer.Print(Printer.Font.N, Printer.Justification.Center, "Stock Summary");
            printer.NewLine();
            // The truck may not be found; the footer then prints an empty truck code.
            Truck truck = DataAccess.Database.Find<Truck>(DataAccess.TodaysRouteSettings.TruckID);

            // Products in the class whose Code is "*" are left out of this report. If no such
            // class exists, productClass stays null and every inventory product is listed.
            ProductClass productClass = DataAccess.Database.Find<ProductClass>(row => (row.Code == "*"));
            int Numsp = 0;
            printer.Print(Printer.Font.B, Printer.Justification.Left, "[Code] Description");
            // Numsp divides the Font B width, minus 9 characters, among the five quantity columns
            // that follow Unit. For example, 64 characters give (64 - 9) / 5 = 11 each, and 48
            // characters give 39 / 5 = 7 through integer division.
            Numsp = (printer.GetCharactersPerLine(Printer.Font.B) - 9) / 5;
            // Above 50 characters each heading fits on one row. Narrower printers split the long
            // headings into two rows, Carry over Over and End of over Day: the first row is
            // printed inside the else branch and the second by the shared Print below.
            if (printer.GetCharactersPerLine(Printer.Font.B) > 50)
            {
                line =
                printer.Column("Unit", Printer.Justification.Right, 8) +
                printer.Column("Carry Over", Printer.Justification.Right, Numsp) +
                printer.Column("Add", Printer.Justification.Right, Numsp) +
                printer.Column("Unload", Printer.Justification.Right, Numsp) +
                printer.Column("Sold", Printer.Justification.Right, Numsp) +
                printer.Column("End of Day", Printer.Justification.Right, Numsp);
            }
            else
            {
                line =
                printer.Column("Unit", Printer.Justification.Right, 8) +
                printer.Column("Carry", Printer.Justification.Right, Numsp) +
                printer.Column("", Printer.Justification.Right, Numsp) +
                printer.Column("", Printer.Justification.Right, Numsp) +
                printer.Column("", Printer.Justification.Right, Numsp) +
                printer.Column("End of", Printer.Justification.Right, Numsp);
                printer.Print(Printer.Font.B, Printer.Justification.Left, line);
                line =
                printer.Column("".PadRight(8), Printer.Justification.Right, Numsp) +
                printer.Column("Over", Printer.Justification.Right, Numsp) +
                printer.Column("Add", Printer.Justification.Right, Numsp) +
                printer.Column("Unload", Printer.Justification.Right, Numsp) +
                printer.Column("Sold", Printer.Justification.Right, Numsp) +
                printer.Column("Day", Printer.Justification.Right, Numsp);
            }
            // Prints either the single wide heading row or the second narrow heading row.
            printer.Print(Printer.Font.B, Printer.Justification.Left, line);
            printer.SeparatorLine();

            List<StockSummaryReportData> productInventory = StockSummaryReportData.Get();
            decimal CarryOverTotal = 0;
            decimal CheckedOutTotal = 0;
            decimal CheckedInTotal = 0;
            decimal SoldTotal = 0;
            decimal EODTotal = 0;

            // Each kept row adds to all five totals before it is printed, so the total line covers
            // exactly the rows that appear.
            foreach (StockSummaryReportData item in productInventory)
            {
                // skip separator product code NP
                if (item.Product.NonInventoryProduct)
                    continue;

                // print details
                if (productClass == null || item.Product.ProductClassID != productClass.ID)
                {
                    CarryOverTotal += item.CarryOver;
                    CheckedOutTotal += item.CheckedOut;
                    CheckedInTotal += item.CheckedIn;
                    SoldTotal += item.Sold;
                    EODTotal += item.EndOfDay;

                    // Code and description get their own wrapped Font A line, and the quantities
                    // follow on a Font B line aligned under the headings.
                    printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, string.Concat("[", item.Product.DisplayCode, "] ", item.Product.Description));

                    // Each quantity is formatted against its own product, while the total line
                    // below uses the overload without a product because it mixes products.
                    line =
                        printer.Column(item.Product.UnitCode, Printer.Justification.Right, 8) +
                        printer.Column(item.CarryOver.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        printer.Column(item.CheckedOut.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        printer.Column(item.CheckedIn.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        printer.Column(item.Sold.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        printer.Column(item.EndOfDay.ToQuantityString(item.Product), Printer.Justification.Right, Numsp);
                    printer.Print(Printer.Font.B, Printer.Justification.Left, line);
                }
            }

            printer.SeparatorLine();
            // The blank 8-character cell keeps the totals under the same columns as the product
            // rows.
            line =
                printer.Column("", Printer.Justification.Right, 8) +
                printer.Column(CarryOverTotal.ToQuantityString(), Printer.Justification.Right, Numsp) +
                printer.Column(CheckedOutTotal.ToQuantityString(), Printer.Justification.Right, Numsp) +
                printer.Column(CheckedInTotal.ToQuantityString(), Printer.Justification.Right, Numsp) +
                printer.Column(SoldTotal.ToQuantityString(), Printer.Justification.Right, Numsp) +
                printer.Column(EODTotal.ToQuantityString(), Printer.Justification.Right, Numsp);
            printer.Print(Printer.Font.B, Printer.Justification.Left, line);
            printer.NewLine();

            Employee employee = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);

            printer.Print(Printer.Font.A, Printer.Justification.Left, "Company: " + DataAccess.BranchSettings.Name);
            // Labels shorter than 7 characters are padded so the colon lines up with "Route  :"
            // and the other fixed labels. For example, "Driver" becomes "Driver " followed by ":
            // ", while a longer label prints unpadded.
            printer.Print(Printer.Font.A, Printer.Justification.Left, (DataAccess.HandheldClassSettings.DriverLabel.Length < 7 ? DataAccess.HandheldClassSettings.DriverLabel.PadRight(7) : DataAccess.HandheldClassSettings.DriverLabel) + ": " + employee.Name);
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Route  : " + DataAccess.TodaysRouteSettings.DisplayRoute);
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Truck  : " + (truck == null ? "" : truck.Code));
            // The warehouse line appears only for branches that choose a warehouse for loads.
            if (DataAccess.BranchSettings.SelectWarehouseForLoads)
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Warehouse : " + Warehouse.PrintDescription(DataAccess.TodaysRouteSettings.AfternoonWarehouse));
            }
            // Date and time each read DateHelper.CurrentTime separately, once per line.
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Date   : " + DateHelper.CurrentTime.ToShortDateString());
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Time   : " + DateHelper.CurrentTime.ToLongTimeString());
            printer.NewLine();


            printer.Print(Printer.Font.A, Printer.Justification.Left, "Beginning Mileage : " + DataAccess.TodaysRouteSettings.StartingMileage.ToString());
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Ending Mileage    : " + DataAccess.TodaysRouteSettings.EndingMileage.ToString());
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Starting Invoice  : " + DataAccess.TodaysRouteSettings.StartingInvoiceNumber.ToString(DataAccess.BranchSettings.InvoiceNumberMask));
            // NextInvoiceNumber is the number still to be used, so the last issued one is one
            // less. A next number of 1051 prints 1050, formatted with the branch's invoice mask.
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Ending Invoice    : " + (DataAccess.TodaysRouteSettings.NextInvoiceNumber - 1).ToString(DataAccess.BranchSettings.InvoiceNumberMask));
            printer.NewLine();

            // The stock summary always ends with the returns report, which also ejects the paper.
            PrintReturnsReport(truck, employee);
        }

        /// <summary>
        /// Prints out the variance report
        /// </summary>
        private void PrintVariance()
        {
            string line = string.Empty;
            string sql = string.Empty;

            // Driver and truck are looked up once and reused in this report's footer and in the
            // returns report.
            Employee employeeData = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);
            Truck truckData = DataAccess.Database.Find<Truck>(DataAccess.TodaysRouteSettings.TruckID);

            printer.Print(Printer.Font.N, Printer.Justification.Center, "Variance Report");
            printer.NewLine();

            #region Deposits
            // Numsp here serves only the deposits section; the product section computes it again.
            int Numsp = 0;
            int FirstColumnWidth = 25;

            ProductClass productClass = DataAccess.Database.Find<ProductClass>(row => (row.Code == "*"));
            // Deposits are listed only when a product class with Code "*" exists, and that class's
            // products are left out of the product section below.
            if (productClass != null)
            {
                // Above 54 characters the layout uses a 25-character description column and full
                // headings, so 64 characters give (64 - 25) / 3 = 13 per numeric column. Otherwise
                // the description gets 11 characters and short headings, so 48 characters give (48
                // - 11) / 3 = 12.
                if (printer.GetCharactersPerLine(Printer.Font.B) > 54)
                {
                    Numsp = (printer.GetCharactersPerLine(Printer.Font.B) - FirstColumnWidth) / 3;
                    line = "Deposits:".PadRight(FirstColumnWidth) +
                           printer.Column("Returned", Printer.Justification.Right, Numsp) +
                           printer.Column("Checked In", Printer.Justification.Right, Numsp) +
                           printer.Column("Variance", Printer.Justification.Right, Numsp);
                }
                else
                {
                    FirstColumnWidth = 11;
                    Numsp = (printer.GetCharactersPerLine(Printer.Font.B) - FirstColumnWidth) / 3;
                    line = "Deposits:".PadRight(FirstColumnWidth) +
                           printer.Column("Ret", Printer.Justification.Right, Numsp) +
                           printer.Column("Chk In", Printer.Justification.Right, Numsp) +
                           printer.Column("Var", Printer.Justification.Right, Numsp);
                }
                printer.Print(Printer.Font.B, Printer.Justification.Left, line);
                printer.SeparatorLine();

                List<DepositType> depositTypes = new List<DepositType>();
                // The empty list created on the line above is replaced by the result of this call.
                depositTypes = DepositType.GetTruckStatusEmpties();
                foreach (DepositType item in depositTypes)
                {
                    // Checked In is the driver quantity summed over truck inventory rows for Empty
                    // and AdditionalEmpty loads of products in this deposit type and the "*"
                    // class. Returned is the deposit type's own Quantity, and variance is Returned
                    // minus Checked In, so 40 returned and 36 checked in prints 4.
                    long sumQuantity = DataAccess.Database.ExecuteScalar<long>("SELECT SUM(b.QuantityDriver) FROM product a " +
                                                         "LEFT JOIN TruckInventory b ON b.ProductID == a.ID " +
                                                         "WHERE a.DepositTypeID == ? " +
                                                         "AND a.ProductClassID == ? " +
                                                         "AND (b.LoadType = ? OR b.LoadType = ?) GROUP BY a.DepositTypeID",
                                                         item.ID, productClass.ID, (int)TruckLoadType.Empty, (int)TruckLoadType.AdditionalEmpty);

                    // FirstColumnWidth is still 25 only in the wide layout, so this test repeats
                    // the earlier width choice. Narrow printers put the description on its own
                    // Font A line and the three numbers on a blank-indented Font B line.
                    if (FirstColumnWidth == 25)
                    {
                        line = item.Description.PadRight(FirstColumnWidth) +
                            printer.Column((item.Quantity).ToString(), Printer.Justification.Right, Numsp) +
                            printer.Column(sumQuantity.ToString(), Printer.Justification.Right, Numsp) +
                            printer.Column((item.Quantity - sumQuantity).ToString(), Printer.Justification.Right, Numsp);
                        printer.Print(Printer.Font.B, Printer.Justification.Left, line);
                    }
                    else
                    {
                        printer.Print(Printer.Font.A, Printer.Justification.Left, item.Description);
                        printer.Print(Printer.Font.B, Printer.Justification.Left, "".PadRight(FirstColumnWidth) +
                            printer.Column((item.Quantity).ToString(), Printer.Justification.Right, Numsp) +
                            printer.Column(sumQuantity.ToString(), Printer.Justification.Right, Numsp) +
                            printer.Column((item.Quantity - sumQuantity).ToString(), Printer.Justification.Right, Numsp));
                    }
                }

                printer.NewLine();
            }

            #endregion

            #region Products
            // Headings
            Numsp = (printer.GetCharactersPerLine(Printer.Font.B) - 1) / (5 + (DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles ? 1 : 0));
            // Numsp, set just above, divides the Font B width minus one among five columns, or six
            // when broken bottles are entered. For example, 64 characters give 63 / 5 = 12, or 63
            // / 6 = 10. Each heading spans two rows, such as Chkd over Out.
            line =
                printer.Column("Chkd", Printer.Justification.Center, Numsp) +
                printer.Column("Chkd", Printer.Justification.Center, Numsp) +
                printer.Column("Prod", Printer.Justification.Center, Numsp) +
                printer.Column("Prod", Printer.Justification.Center, Numsp) +
                (DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles ? printer.Column("Brkn", Printer.Justification.Center, Numsp) : "") +
                printer.Column("Prod", Printer.Justification.Center, Numsp);
            printer.Print(Printer.Font.B, Printer.Justification.Left, line);
            line =
                printer.Column("Out", Printer.Justification.Center, Numsp) +
                printer.Column("In", Printer.Justification.Center, Numsp) +
                printer.Column("Used", Printer.Justification.Center, Numsp) +
                printer.Column("Sold", Printer.Justification.Center, Numsp) +
                (DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles ? printer.Column("Ret", Printer.Justification.Center, Numsp) : "") +
                printer.Column("Var", Printer.Justification.Center, Numsp);
            printer.Print(Printer.Font.B, Printer.Justification.Left, line);

            printer.SeparatorLine();

            List<VarianceReportDetailData> products = VarianceReportDetailData.Get();
            decimal CheckedOutTotal = 0;
            decimal CheckedInTotal = 0;
            decimal BrokenTotal = 0;
            decimal FactoryTotal = 0;
            decimal SoldTotal = 0;

            foreach (VarianceReportDetailData item in products)
            {
                // skip separator product code NP
                if (item.Product.NonInventoryProduct)
                    continue;

                // print details
                if (productClass == null || item.Product.ProductClassID != productClass.ID)
                {
                    // Every kept row adds to the totals, including factory damage, which has no
                    // column of its own and appears only on the extra line below.
                    CheckedOutTotal += item.CheckedOut;
                    CheckedInTotal += item.CheckedIn;
                    SoldTotal += item.Sold;
                    BrokenTotal += item.CustomerDamaged;
                    FactoryTotal += item.FactoryDamaged;

                    printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, string.Concat("[", item.Product.DisplayCode, "] ", item.Product.Description));

                    // Prod Used is CheckedOut - CheckedIn and the last column is CheckedOut -
                    // (CheckedIn + Sold). For example, 100 out, 20 in and 75 sold print 80 used
                    // and a variance of 5. The optional broken column shows CustomerDamaged but
                    // does not enter the variance.
                    line =
                        printer.Column(item.CheckedOut.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        printer.Column(item.CheckedIn.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        printer.Column((item.CheckedOut - item.CheckedIn).ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        printer.Column(item.Sold.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) +
                        (DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles ? printer.Column(item.CustomerDamaged.ToQuantityString(item.Product), Printer.Justification.Right, Numsp) : "") +
                        printer.Column((item.CheckedOut - (item.CheckedIn + item.Sold)).ToQuantityString(item.Product), Printer.Justification.Right, Numsp);
                    printer.Print(Printer.Font.B, Printer.Justification.Left, line);


                    // Rows with factory damage get a second line made of a four-column-wide damage
                    // cell and a two-column cell with the variance after subtracting it. For
                    // example, 3 damaged against the variance of 5 above prints New Var: 2.
                    if (item.FactoryDamaged != 0)
                    {
                        line =
                            printer.Column(("Factory Dmg: " + item.FactoryDamaged.ToQuantityString(item.Product)), Printer.Justification.Right, Numsp * 4) +
                            printer.Column(("New Var: " + (item.CheckedOut - (item.CheckedIn + item.Sold) - item.FactoryDamaged).ToQuantityString(item.Product)), Printer.Justification.Right, Numsp * 2);
                        printer.Print(Printer.Font.B, Printer.Justification.Left, line);
                    }
                }
            }

            printer.SeparatorLine();
            // The totals use the same formulas as the rows, applied to the summed columns.
            line =
                printer.Column(CheckedOutTotal.ToQuantityString(), Printer.Justification.Right, Numsp) +
                printer.Column(CheckedInTotal.ToQuantityString(), Printer.Justification.Right, Numsp) +
                printer.Column((CheckedOutTotal - CheckedInTotal).ToQuantityString(), Printer.Justification.Right, Numsp) +
                printer.Column(SoldTotal.ToQuantityString(), Printer.Justification.Right, Numsp) +
                (DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles ? printer.Column(BrokenTotal.ToQuantityString(), Printer.Justification.Right, Numsp) : "") +
                printer.Column((CheckedOutTotal - (CheckedInTotal + SoldTotal)).ToQuantityString(), Printer.Justification.Right, Numsp);
            printer.Print(Printer.Font.B, Printer.Justification.Left, line);

            // The factory damage total line is printed only when some row had factory damage.
            if (FactoryTotal != 0)
            {
                line =
                    printer.Column(("Factory Dmg: " + FactoryTotal.ToQuantityString()), Printer.Justification.Right, Numsp * 4) +
                    printer.Column(("New Var: " + (CheckedOutTotal - (CheckedInTotal + SoldTotal) - FactoryTotal).ToQuantityString()), Printer.Justification.Right, Numsp * 2);
                printer.Print(Printer.Font.B, Printer.Justification.Left, line);
            }
            #endregion


            printer.NewLine();

            printer.Print(Printer.Font.A, Printer.Justification.Left, "Company: " + DataAccess.BranchSettings.Name);
            printer.Print(Printer.Font.A, Printer.Justification.Left, (DataAccess.HandheldClassSettings.DriverLabel.Length < 7 ? DataAccess.HandheldClassSettings.DriverLabel.PadRight(7) : DataAccess.HandheldClassSettings.DriverLabel) + ": " + employeeData.Name);
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Route  : " + DataAccess.TodaysRouteSettings.DisplayRoute);
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Truck  : " + (truckData == null ? "" : truckData.Code));
            if (DataAccess.BranchSettings.SelectWarehouseForLoads)
            {
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Warehouse : " + Warehouse.PrintDescription(DataAccess.TodaysRouteSettings.AfternoonWarehouse));
            }
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Date   : " + DateHelper.CurrentTime.ToShortDateString());
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Time   : " + DateHelper.CurrentTime.ToLongTimeString());
            printer.NewLine();

            printer.Print(Printer.Font.A, Printer.Justification.Left, "Beginning Mileage : " + DataAccess.TodaysRouteSettings.StartingMileage.ToString());
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Ending Mileage    : " + DataAccess.TodaysRouteSettings.EndingMileage.ToString());
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Starting Invoice  : " + DataAccess.TodaysRouteSettings.StartingInvoiceNumber.ToString(DataAccess.BranchSettings.InvoiceNumberMask));
            printer.Print(Printer.Font.A, Printer.Justification.Left, "Ending Invoice    : " + (DataAccess.TodaysRouteSettings.NextInvoiceNumber - 1).ToString(DataAccess.BranchSettings.InvoiceNumberMask));
            printer.NewLine();

            #region Load order numbers (if applicable)
            // Lists only load orders received in full or in part; the Any check skips the whole
            // section when there are none.
            if (DataAccess.Database.Table<LoadOrder>().Any((d) => d.LoadReceived == LoadReceivedType.Full || d.LoadReceived == LoadReceivedType.Partial))
            {
                LoadOrder[] arrLoadOrder = DataAccess.Database.Table<LoadOrder>().Where((item) => item.LoadReceived == LoadReceivedType.Full
                                                                       || item.LoadReceived == LoadReceivedType.Partial).ToArray();
                // The order numbers are joined with commas, so "A1" and "B2" give "A1,B2".
                // Aggregate would throw on an empty array, which the length check rules out.
                string[] loadOrders = arrLoadOrder.Select((d) => d.OrderNumber).ToArray();

                if (loadOrders != null && loadOrders.Length > 0)
                {
                    string orderLine = orderLine = "Load Orders       : " + loadOrders.Aggregate((x, y) => x + "," + y);
                    printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, orderLine);
                }
            }
            #endregion

            printer.NewLine();

            // The long format adds money totals and the returns report, while the short format
            // ejects right after the load orders.
            if (!DataAccess.HandheldClassSettings.ShortFormatVarianceReport)
            {
                // TotalAmount and TotalCount add up sales, credits, skips and tax. TransAmount
                // starts from sales and tax only, and payments are taken off it later.
                decimal TotalAmount = 0;
                int TotalCount = 0;

                decimal TransAmount = 0;
                int TransCount = 0;

                // Sales Invoices
                sql = "SELECT SUM(Amount) AS Amount, COUNT(Amount) AS Count FROM TransactionInvoiceHeader WHERE Amount >= 0 AND SkipReasonProductID IS NULL";
                // An aggregate query without GROUP BY returns one row even when no invoice
                // matches, so totalData[0] is present. Sales are non-negative invoices that carry
                // no skip reason.
                List<VarianceReportTotalData> totalData = DataAccess.TransactionDatabase.Query<VarianceReportTotalData>(sql);
                // Amounts are right-aligned in 12 characters and counts in 6, so the figures line
                // up across all the summary lines.
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Total Sales      : " + totalData[0].Amount.ToTotalString(false).PadLeft(12) + totalData[0].Count.ToString().PadLeft(6));
                TotalAmount = TotalAmount + totalData[0].Amount;
                TotalCount = TotalCount + totalData[0].Count;
                TransAmount = TransAmount + totalData[0].Amount;
                TransCount = TransCount + totalData[0].Count;

                // Credit Invoices
                sql = "SELECT SUM(Amount) AS Amount, COUNT(Amount) AS Count FROM TransactionInvoiceHeader WHERE Amount < 0 AND SkipReasonProductID IS NULL";
                // Credits are negative invoice amounts, so adding them lowers TotalAmount.
                totalData = DataAccess.TransactionDatabase.Query<VarianceReportTotalData>(sql);
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Total Credits    : " + totalData[0].Amount.ToTotalString(false).PadLeft(12) + totalData[0].Count.ToString().PadLeft(6));
                TotalAmount = TotalAmount + totalData[0].Amount;
                TotalCount = TotalCount + totalData[0].Count;

                // Skip Invoices
                sql = "SELECT SUM(Amount) AS Amount, COUNT(Amount) AS Count FROM TransactionInvoiceHeader WHERE SkipReasonProductID IS NOT NULL";
                // Skips are invoices that carry a skip reason product, whatever their amount.
                totalData = DataAccess.TransactionDatabase.Query<VarianceReportTotalData>(sql);
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Total Skips      : " + totalData[0].Amount.ToTotalString(false).PadLeft(12) + totalData[0].Count.ToString().PadLeft(6));
                TotalAmount = TotalAmount + totalData[0].Amount;
                TotalCount = TotalCount + totalData[0].Count;

                // Taxes/Fees
                sql = "SELECT SUM(Tax) AS Amount FROM TransactionInvoiceHeader WHERE SkipReasonProductID IS NULL";
                totalData = DataAccess.TransactionDatabase.Query<VarianceReportTotalData>(sql);
                // Tax has no count of its own, so the count column shows "--".
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Total Tax        : " + totalData[0].Amount.ToTotalString(false).PadLeft(12) + "--".PadLeft(6));
                TotalAmount = TotalAmount + totalData[0].Amount;
                TotalCount = TotalCount + totalData[0].Count;
                TransAmount = TransAmount + totalData[0].Amount;
                TransCount = TransCount + totalData[0].Count;

                printer.SeparatorLine();

                // Total
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Total            : " + TotalAmount.ToTotalString(false).PadLeft(12) + TotalCount.ToString().PadLeft(6));
                printer.NewLine();

                // Only positive payment amounts are subtracted. For example, sales of 500 plus tax
                // of 40, less payments of 300, leaves 240 in Total Charges.
                sql = "SELECT SUM(Amount) AS Amount FROM TransactionPayment WHERE Amount > 0";
                totalData = DataAccess.TransactionDatabase.Query<VarianceReportTotalData>(sql);
                TransAmount -= totalData[0].Amount;
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Total Charges    : " + TransAmount.ToTotalString(false).PadLeft(12) + TransCount.ToString().PadLeft(6));

                // Long-format variance reports end with the returns report, which ejects the
                // paper.
                PrintReturnsReport(truckData, employeeData);
            }
            else
            {
                // The short format ejects here because the returns report, which would otherwise
                // eject, is not printed.
                printer.Eject();
            }
        }

        #region Product Returns Report

        /// <summary>
        /// Lists customer product returns grouped by return code, with a subtotal for each code,
        /// and then repeats the footer. It ejects the paper whether or not any returns were found.
        /// The query joins invoice tables with Product and InventoryCode while the data database
        /// file is attached as DataDB.
        /// </summary>
        private void PrintReturnsReport(Truck truck, Employee employee)
        {
            // The branch setting picks the alternate or the regular product code, and the same
            // choice is used in the select, the grouping and the sort. SUM(-tid.Quantity) turns
            // negative return quantities positive, so lines of -3 and -2 for one invoice, product
            // and code give 5. Sorting by return code keeps each code's rows together, which the
            // subtotal logic below relies on.
            string returnItemsSQL = "SELECT tih.CustomerStopID, " +
                                    (DataAccess.BranchSettings.ShowSecondaryProductCode ? "p.AlternateProductCode" : "p.Code") + " AS ProductCode, p.Description AS ProductDescription, tid.ReturnCode, SUM(-tid.Quantity) AS Quantity, ic.DamagedGoods, ic.Reason " +
                                    " FROM TransactionInvoiceDetail tid, TransactionInvoiceHeader tih, Product p, InventoryCode ic " +
                                    " WHERE tid.Quantity < 0 AND tid.ReturnCode IS NOT NULL AND tid.TransactionInvoiceHeaderGUID = tih.GUID and tid.ProductID = p.ID AND tid.ReturnCode = ic.Code" +
                                    " GROUP BY tih.ID, " + (DataAccess.BranchSettings.ShowSecondaryProductCode ? "p.AlternateProductCode" : "p.Code") + ", tid.ReturnCode ORDER BY tid.ReturnCode, " +
                                    (DataAccess.BranchSettings.ShowSecondaryProductCode ? "p.AlternateProductCode" : "p.Code");

            // The attach must come before the query and the detach after it. In SQLite, leaving
            // DataDB attached would make the next ATTACH under the same name fail.
            DataAccess.TransactionDatabase.Execute("ATTACH DATABASE ? AS DataDB", DataAccess.DataDatabaseFilePath);

            List<ReturnsReportData> returnItems = DataAccess.TransactionDatabase.Query<ReturnsReportData>(returnItemsSQL);

            DataAccess.TransactionDatabase.Execute("DETACH DATABASE DataDB");

            // With no returns, only the eject at the end runs.
            if (returnItems.Count > 0)
            {
                // lastCode and returnsLineQty track the current return-code group. The empty
                // starting code means no subtotal is printed before the first group.
                string lastCode = "";
                decimal returnsLineQty = 0;

                int maxLength = printer.GetCharactersPerLine(Printer.Font.A);

                printer.NewLine();
                printer.NewLine();
                printer.Print(Printer.Font.A, Printer.Justification.Center, "Product Returns Report");
                printer.NewLine();

                foreach (var item in returnItems)
                {
                    // Rows whose customer stop is not found are skipped and add nothing to the
                    // subtotal.
                    CustomerStop customerstop = DataAccess.Database.Find<CustomerStop>(data => data.ID == item.CustomerStopID);
                    if(customerstop != null)
                    { 
                        // The stop name is cut or padded to exactly 28 characters before the
                        // bracketed product code. For example, "Corner Market" with code A12 gives
                        // a 34-character prefix, which leaves 14 characters for the quantity on a
                        // 48-character line.
                        string prodDescrLine = (customerstop.Name.Length > 28 ? customerstop.Name.Substring(0, 28) : customerstop.Name.PadRight(28)) + " [" + item.ProductCode + "]";

                        // A new return code closes the previous group's subtotal, resets the
                        // running quantity and prints the new code's reason header, marked
                        // [DAMAGED] for damaged-goods codes.
                        if (lastCode != item.ReturnCode)
                        {
                            if (lastCode.Length > 0)
                            {
                                printer.SeparatorLine();
                                // "     Total" is 10 characters, so padding to maxLength - 10
                                // makes the N2 subtotal end at the edge of the line.
                                printer.Print(Printer.Font.A, Printer.Justification.Left, "     Total" + returnsLineQty.ToString("N2").PadLeft(maxLength - 10));
                                printer.NewLine();
                            }
                            returnsLineQty = 0;

                            lastCode = item.ReturnCode;
                            printer.Print(Printer.Font.A, Printer.Justification.Left, item.Reason.PadRight(21) + (item.DamagedGoods ? "[DAMAGED]" : ""));
                            printer.SeparatorLine();
                        }

                        // The quantity is padded so the row ends at the Font A line width. If
                        // prodDescrLine is already longer than maxLength, no padding is added and
                        // the quantity follows it directly.
                        printer.Print(Printer.Font.A, Printer.Justification.Left, prodDescrLine + item.Quantity.ToQuantityString(item.ProductID).PadLeft(Math.Max(0, maxLength - prodDescrLine.Length)));
                        // Only rows that were printed add to the group's running quantity.
                        returnsLineQty += item.Quantity;
                    }
                }

                // The loop never prints the last group's subtotal, so it is printed here.
                printer.SeparatorLine();
                printer.Print(Printer.Font.A, Printer.Justification.Left, "     Total" + returnsLineQty.ToString("N2").PadLeft(maxLength - 10));
                printer.NewLine();

                // Repeats the same footer as the main reports so the returns section identifies
                // company, driver, route and truck on its own.
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Company: " + DataAccess.BranchSettings.Name);
                printer.Print(Printer.Font.A, Printer.Justification.Left, (DataAccess.HandheldClassSettings.DriverLabel.Length < 7 ? DataAccess.HandheldClassSettings.DriverLabel.PadRight(7) : DataAccess.HandheldClassSettings.DriverLabel) + ": " + employee.Name);
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Route  : " + DataAccess.TodaysRouteSettings.DisplayRoute);
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Truck  : " + (truck == null ? "" : truck.Code));
                if (DataAccess.BranchSettings.SelectWarehouseForLoads)
                {
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Warehouse : " + Warehouse.PrintDescription(DataAccess.TodaysRouteSettings.AfternoonWarehouse));
                }
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Date   : " + DateHelper.CurrentTime.ToShortDateString());
                printer.Print(Printer.Font.A, Printer.Justification.Left, "Time   : " + DateHelper.CurrentTime.ToLongTimeString());
            }

            // Eject runs even when no returns were found, so both reports that reach this method
            // end the page here.
            printer.Eject();
        }
        #endregion

        /// <summary>
        /// Stops any current printing
        /// </summary>
        public void CancelPrinting()
        {
            // Does nothing before CreatePrinter has run.
            if (printer != null)
            {
                printer.CancelPrinting();
            }
        }

        /// <summary>
        /// Loads the printer settings for the printer selected by the user
        /// </summary>
        /// <param name="printingForm"></param>
        /// <returns></returns>
        public bool LoadPrinter(object printingForm)
        {
            bool returnValue = false;
            // Returns false while no printer exists; otherwise it passes on the result of
            // ReloadSettings.
            if (printer != null)
            {
                returnValue = printer.ReloadSettings();
            }

            return returnValue;
        }

        /// <summary>
        /// Receives the Amount and Count columns of the summary queries, matched by their aliases.
        /// </summary>
        public class VarianceReportTotalData
        {
            public decimal Amount { get; set; }
            public int Count { get; set; }
        }

        /// <summary>
        /// Receives the columns of the returns query, matched by their aliases.
        /// </summary>
        public class ReturnsReportData
        {
            public long CustomerStopID { get; set; }
            public string ProductCode { get; set; }
            public long ProductID { get; set; }
            public string ReturnCode { get; set; }
            public string ProductDescription { get; set; }
            public decimal Quantity { get; set; }
            public string Reason { get; set; }
            public bool DamagedGoods { get; set; }
        }
    }
}
