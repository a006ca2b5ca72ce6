/*
 * Prints a truck status report and carries its lines between Android screens through Java
 * serialization. A caller fills ReportData and calls InitializePrint, which puts this object into
 * an Intent and starts PrintTruckStatusReportActivity. On that side the exported readObject
 * rebuilds ReportData, and CreatePrinter must then run, because Print, CancelPrinting and
 * LoadPrinter do nothing until the printer field is set. Print reads ReportData in one of two
 * layouts, chosen by a handheld setting. It then appends damaged returns from the transaction
 * database, route and driver details and any received load orders, and ejects the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    public class PrintTruckStatusReport : BaseObject
    {
        /// <summary>
        /// Hides the base class logger with its own instance; Print writes its caught exceptions
        /// here.
        /// </summary>
        private new ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Flat list whose layout depends on the print format: four entries per product (quantity,
        /// weight, description, product code) in hazmat format, otherwise alternating label and
        /// value entries.
        /// </summary>
        public List<string> ReportData;

        /// <summary>
        /// Stays null until CreatePrinter runs; Print, CancelPrinting and LoadPrinter all use it.
        /// </summary>
        private Printer printer;

        /// <summary>
        /// Method to be invoked when the object is being deserialized.
        /// </summary>
        /// <param name="source">
        /// </param>
        /// <exception cref="Java.IO.IOException">
        /// Any exceptions while doing I/O. They abort the deserialization process. 
        /// </exception>
        /// <exception cref="Java.Lang.ClassNotFoundException">
        /// If deserialization operation was unable to resolve a Java class. 
        /// </exception>
        [Java.Interop.Export("readObject", Throws = new[] { typeof (IOException), typeof (Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source)
        {
            // The count comes first as a string, matching WriteObjectDummy; a null count converts
            // to 0 and gives an empty list.
            var count = Convert.ToInt32(ReadNullableString(source));

            ReportData = new List<string>();

            for (var i = 0; i < count; i++)
            {
                // Entries are read in the order they were written; each one is trimmed again on
                // arrival.
                ReportData.Add(ReadNullableString(source).Trim());
            }

            System.Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        /// <summary>
        /// Method to be invoked when the object is being serialized.
        /// </summary>
        /// <param name="destination">
        /// </param>
        /// <exception cref="Java.IO.IOException">
        /// Any exceptions while doing I/O. They abort the serialization process. 
        /// </exception>
        /// <exception cref="Java.Lang.ClassNotFoundException">
        /// If serialization operation was unable to resolve a Java class. 
        /// </exception>
        [Java.Interop.Export("writeObject", Throws = new[] { typeof (IOException), typeof (Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination)
        {
            // The count is written before the entries so the reader knows how many strings follow;
            // the field order must match ReadObjectDummy exactly.
            WriteNullableString(destination, ReportData.Count.ToString());

            foreach (var item in ReportData)
            {
                WriteNullableString(destination, item.Trim());
            }

            System.Console.WriteLine("FakeObject.WriteObjectDummy");
        }

        private static void WriteNullableString(ObjectOutputStream dest, string value)
        {
            // Writes a presence flag, then the UTF text only when a value exists, so a null costs
            // a single false boolean.
            dest.WriteBoolean(value != null);
            if (value != null)
            {
                dest.WriteUTF(value);
            }
        }

        private static string ReadNullableString(ObjectInputStream source)
        {
            // Mirrors WriteNullableString: a false flag means no UTF string follows and null is
            // returned.
            return source.ReadBoolean() ? source.ReadUTF() : null;
        }

        /// <summary>
        ///     Main constructor
        /// </summary>
        public PrintTruckStatusReport()
        {

        }

        /// <summary>
        ///     Constructor called when the the object is being unmarshalled from a Parcel
        /// </summary>
        /// <param name="handle">
        /// The handle. 
        /// </param>
        /// <param name="transfer">
        /// The transfer. 
        /// </param>
        public PrintTruckStatusReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        /// <summary>
        /// The create printer.
        /// </summary>
        /// <param name="printingForm">
        /// The calling activity. 
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>. 
        /// </returns>
        public bool CreatePrinter(object printingForm)
        {
            // Replaces any earlier printer, so later calls act on the printer for this form.
            printer = new Printer(printingForm);
            return printer.ReadyToPrint;
        }

        /// <summary>
        /// The initialize print.
        /// </summary>
        /// <param name="printingForm">
        /// The printing form. 
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>. 
        /// </returns>
        public bool InitializePrint(object printingForm)
        {
            var result = false;
            // A null form passes the cast and leaves the result false, so no activity is started.
            var activity = (Activity)printingForm;
            if (activity != null)
            {
                result = true;
                var selectCustomer = new Intent(activity, typeof (PrintTruckStatusReportActivity));

                // Passes this object as the "Parent" extra, which serializes ReportData through
                // WriteObjectDummy.
                selectCustomer.PutExtra("Parent", this);

                activity.StartActivity(selectCustomer);
            }
            return result;
        }

        /// <summary>
        /// The print.
        /// </summary>
        public void Print(object printingForm)
        {
            // Without CreatePrinter nothing is printed, and the finally block is never reached, so
            // Close is not called.
            if (printer == null)
            {
                return;
            }

            try
            {
                // When Open fails the report is skipped, but the finally block still closes the
                // printer.
                if (printer.Open())
                {
                    var printedMessage = "";

                    // Looked up once here for the footer; a missing truck prints an empty code
                    // there.
                    var truck = DataAccess.Database.Find<Truck>(TodaysRouteSettings.TruckID);

                    // Font A line width, used for the label/value lines and the damaged-inventory
                    // lines.
                    var charactersPerLine = printer.GetCharactersPerLine(Printer.Font.A);

                    if (HandheldClassSettings.PrintTruckStatusReportInHazmatFormat)
                    {
                        // Each of the eight headers is printed only when it is not blank; headers
                        // 1 and 5 use font N and the rest font A, with a blank line after headers
                        // 4 and 8.
                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader1))
                        {
                            printer.Print(Printer.Font.N,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader1);
                        }

                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader2))
                        {
                            printer.Print(Printer.Font.A,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader2);
                        }

                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader3))
                        {
                            printer.Print(Printer.Font.A,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader3);
                        }

                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader4))
                        {
                            printer.Print(Printer.Font.A,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader4);
                        }

                        printer.NewLine();

                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader5))
                        {
                            printer.Print(Printer.Font.N,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader5);
                        }

                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader6))
                        {
                            printer.Print(Printer.Font.A,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader6);
                        }

                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader7))
                        {
                            printer.Print(Printer.Font.A,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader7);
                        }

                        if (!string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportHazmatHeader8))
                        {
                            printer.Print(Printer.Font.A,
                                Printer.Justification.Center,
                                HandheldClassSettings.TruckStatusReportHazmatHeader8);
                        }

                        printer.NewLine();

                        var quantityToken =
                            HandheldClassSettings.NetCaseQuantitiesFromEaches ? "Cases / Eaches " : "Quantity ";
                        // Column width left for the description after the quantity token, an
                        // 11-character weight column, a 7-character code column when secondary
                        // codes are hidden, and one spare character. Example: a 64-character font
                        // B line with "Quantity " and hidden secondary codes gives 64 - 9 - 11 - 7
                        // - 1 = 36.
                        var descriptionLength =
                            printer.GetCharactersPerLine(Printer.Font.B) - quantityToken.Length - 11 -
                            (BranchSettings.ShowSecondaryProductCode ? 0 : 7) - 1;

                        // With secondary codes shown, the code prints on its own line above each
                        // row, so the header has no Product column.
                        if (BranchSettings.ShowSecondaryProductCode)
                        {
                            printer.Print(Printer.Font.B,
                                Printer.Justification.Center,
                                quantityToken + "Description".PadRight(descriptionLength) + "Weight ".PadLeft(11));
                        }
                        else
                        {
                            printer.Print(Printer.Font.B,
                                Printer.Justification.Center,
                                quantityToken + "Description".PadRight(descriptionLength) + "Weight ".PadLeft(11) +
                                "Product".PadLeft(BranchSettings.ShowSecondaryProductCode ? 15 : 5));
                        }

                        printer.SeparatorLine();

                        decimal totalWeight = 0;
                        // Steps four entries at a time, so ReportData.Count must be a multiple of
                        // four; a short last record throws, and the catch below logs it.
                        for (var i = 0; i < ReportData.Count; i += 4)
                        {
                            if (BranchSettings.ShowSecondaryProductCode)
                            {
                                // The product code goes on its own line and the data row follows,
                                // with the description padded and then cut to exactly
                                // descriptionLength.
                                printer.Print(Printer.Font.A,
                                    Printer.Justification.Left,
                                    "[" + ReportData[i + 3].Trim() + "]");
                                printer.Print(Printer.Font.A,
                                    Printer.Justification.Left,
                                    ReportData[i].PadLeft(quantityToken.Length - 1) + " " +
                                    ReportData[i + 2].PadRight(descriptionLength).Substring(0, descriptionLength) +
                                    ReportData[i + 1].PadLeft(10));
                            }
                            else
                            {
                                // One line holds quantity, truncated description, weight and the
                                // bracketed code padded to 7; any description beyond
                                // descriptionLength continues on the next line, indented by the
                                // quantity column width.
                                printer.Print(Printer.Font.A,
                                    Printer.Justification.Left,
                                    ReportData[i].PadLeft(quantityToken.Length - 1) + " " +
                                    ReportData[i + 2].PadRight(descriptionLength).Substring(0, descriptionLength) +
                                    ReportData[i + 1].PadLeft(10) + " " +
                                    ("[" + ReportData[i + 3] + "]").PadLeft(7));
                                if (ReportData[i + 2].Length > descriptionLength)
                                {
                                    printer.Print(Printer.Font.A,
                                        Printer.Justification.Left,
                                        "".PadLeft(quantityToken.Length) + ReportData[i + 2].Substring(descriptionLength));
                                }
                            }
                            // Weights are kept as strings in ReportData and parsed here; text that
                            // is not a number throws and ends the print through the catch.
                            totalWeight += Convert.ToDecimal(ReportData[i + 1]);
                        }

                        printer.SeparatorLine();

                        // The label is padded to end where the weight column starts, so the total
                        // sits under the weights; "F0" rounds to whole units, so weights 12.4 and
                        // 7.3 print as 20.
                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Total Weight:  ".PadLeft(quantityToken.Length + descriptionLength) + totalWeight.ToString("F0").PadLeft(10));
                    }
                    else
                    {
                        for (var loop = 0; loop < 10; loop++)
                        {
                            // Ten invoice message slots are read; empty slots are skipped.
                            printedMessage = HandheldClassSettings.GetMessage(loop,
                                InvoiceMessageType.Invoice);
                            if (printedMessage.Length > 0)
                            {
                                // A leading "I" marks an image slot; any other message holds a
                                // justification code as its first character and a font code as its
                                // second, and the text starts at the third.
                                if (printedMessage.Substring(0, 1) == "I")
                                {
                                    var image = HandheldClassSettings.GetMessageImage(loop, InvoiceMessageType.Invoice);
                                    if (image != null)
                                    {
                                        printer.PrintImage(image);
                                    }
                                }
                                else
                                {
                                    printer.Print(Printer.GetFont(printedMessage.Substring(1, 1)),
                                        Printer.GetJustification(printedMessage.Substring(0, 1)),
                                        printedMessage.Substring(2));
                                }
                            }
                        }

                        printer.NewLine();
                        // Falls back to "Truck Status Report" when no label is configured.
                        printer.Print(Printer.Font.N,
                            Printer.Justification.Center,
                            string.IsNullOrWhiteSpace(HandheldClassSettings.TruckStatusReportLabel)
                                ? "Truck Status Report"
                                : HandheldClassSettings.TruckStatusReportLabel);
                        printer.NewLine();
                        printer.SeparatorLine();

                        for (var i = 0; i < ReportData.Count; i++)
                        {
                            // Only odd indexes print, each pairing the previous entry (label) with
                            // the current one (value); an unpaired final entry is ignored.
                            if (i % 2 != 0)
                            {
                                // If label, value and one space do not fit, they print on two
                                // lines. Example: a 32-character line with "Cases" and "120" needs
                                // 9, so the value is left-padded to 27 and the single line ends
                                // exactly at column 32.
                                if (charactersPerLine < ReportData[i - 1].Length + ReportData[i].Length + 1)
                                {
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, ReportData[i - 1]);
                                    printer.Print(Printer.Font.A, Printer.Justification.Right, ReportData[i]);
                                }
                                else
                                {
                                    printer.Print(Printer.Font.A,
                                        Printer.Justification.Left,
                                        ReportData[i - 1] + ReportData[i].PadLeft(charactersPerLine - ReportData[i - 1].Length));
                                }
                            }
                        }
                        printer.SeparatorLine();
                    }

                    //check if any items are damaged and supposed to be put on the truck status report
                    var inventoryCodeDamaged = DataAccess.Database.Table<InventoryCode>()
                        .ToDictionary(d => d.Code, d => d.DamagedGoods);
                    // Maps each inventory code to its damaged flag, then keeps invoice details
                    // with negative quantities whose return code is flagged damaged. ToList pulls
                    // the rows into memory before the dictionary lookup, and the rows are summed
                    // per product. A return code missing from the dictionary throws, and the catch
                    // below logs it.
                    var damagedItems =
                        DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>()
                            .Where(d => d.Quantity < 0)
                            .ToList()
                            .Where(d => !string.IsNullOrWhiteSpace(d.ReturnCode) && inventoryCodeDamaged[d.ReturnCode])
                            .GroupBy(d => d.ProductID)
                            .Select(
                                d =>
                                new TruckStatusData
                                {
                                    Quantity = d.Sum(e => e.Quantity), ProductID = d.First().ProductID
                                })
                            .ToList();

                    // The damaged section prints only when at least one product qualifies.
                    if (damagedItems.Any())
                    {
                        printer.NewLine();
                        printer.Print(Printer.Font.B, Printer.Justification.Center, "Damaged Inventory");
                        printer.SeparatorLine();
                        foreach (var item in damagedItems)
                        {
                            // Summed quantities are negative, so they are negated before
                            // formatting for the product.
                            var quantity = (-item.Quantity).ToQuantityString(item.Product);
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "[" + item.Product.DisplayCode.Trim() + "]");
                            // Description and quantity share one line. Example: a 32-character
                            // line, quantity "5" and a 40-character description give 32 < 41, so
                            // the description is cut to 30 and the line becomes 30 + 1 + 1 = 32
                            // characters.
                            printer.Print(
                                Printer.Font.A,
                                Printer.Justification.Left,
                                (charactersPerLine < quantity.Length + item.Product.Description.Trim().Length)
                                    ? item.Product.Description.Trim().Substring(0, charactersPerLine - (quantity.Length + 1)) + " " + quantity
                                    : item.Product.Description.Trim().PadRight(charactersPerLine - (quantity.Length + 1)) + " " + quantity);
                        }
                        printer.SeparatorLine();
                    }

                    printer.NewLine();
                    var driver = DataAccess.Database.Find<Employee>(TodaysRouteSettings.DriverEmployeeID);
                    // A driver label shorter than 10 is padded to 10 so its colon lines up with
                    // the fixed labels below; a longer label is printed as is.
                    printer.Print(Printer.Font.A, Printer.Justification.Left, (HandheldClassSettings.DriverLabel.Length < 10 ? HandheldClassSettings.DriverLabel.PadRight(10) : HandheldClassSettings.DriverLabel) + ": " + driver.Name);
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Company   : " + BranchSettings.Name);
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Route     : " + TodaysRouteSettings.RouteCode);
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Truck     : " + (truck == null ? "" : truck.Code));
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Start Mile: " + TodaysRouteSettings.StartingMileage);
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Date      : " + DateHelper.CurrentTime.ToShortDateString());
                    printer.Print(Printer.Font.A, Printer.Justification.Left, "Time      : " + DateHelper.CurrentTime.ToLongTimeString());

                    //print any load orders
                    if (DataAccess.Database.Table<LoadOrder>().Any(d => d.LoadReceived == LoadReceivedType.Full || d.LoadReceived == LoadReceivedType.Partial))
                    {
                        // Only orders marked as fully or partially received are listed.
                        var loadOrders =
                            DataAccess.Database.Table<LoadOrder>()
                                .Where(
                                    item =>
                                    item.LoadReceived == LoadReceivedType.Full ||
                                    item.LoadReceived == LoadReceivedType.Partial)
                                .ToArray();
                        var loadOrderNumbers = loadOrders.Select(d => d.OrderNumber).ToArray();
                        if (loadOrderNumbers != null && loadOrderNumbers.Length > 0)
                        {
                            // Aggregate would throw on an empty array, hence the length guard; for
                            // example, orders "A1" and "B2" print as "Load Order: A1,B2", wrapped
                            // by PrintWrap.
                            var loadOrderLabel = "Load Order: " +
                                                 loadOrderNumbers.Aggregate((x, y) => x + "," + y);
                            printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, loadOrderLabel);
                        }
                    }

                    printer.Eject();
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the report is logged to file rather than passed to
                // the caller.
                logging.Error(LoggingType.File, "Error Truck Status Report!", ex);
            }
            finally
            {
                // Runs after success, failure or a failed Open, so the printer is always released
                // once printing was attempted.
                printer.Close();
            }
        }

        public void CancelPrinting()
        {
            // Does nothing when no printer was created.
            if (printer != null)
            {
                printer.CancelPrinting();
            }
        }

        public bool LoadPrinter(object printingForm)
        {
            var accepted = false;
            if (printer != null)
            {
                // Returns false when no printer exists, otherwise whatever the settings reload
                // reports.
                accepted = printer.ReloadSettings();
            }
            return accepted;
        }
    }
}
