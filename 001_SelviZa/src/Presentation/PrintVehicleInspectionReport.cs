/*
 * Prints a driver's vehicle inspection report for one inspection header and carries that header's
 * ID between activities as a Java-serializable Intent extra. InitializePrint starts
 * PrintVehicleInspectionActivity with this object as the "Parent" extra. That activity then calls
 * CreatePrinter, runs Print on a background thread, and calls CancelPrinting or LoadPrinter as the
 * user acts. Print writes a fixed sequence: title, branch name, configured messages, truck, each
 * inspection's print data, an optional warehouse address, driver and route details, date and time,
 * mileage, and the signature image. The custom serializer writes only VehicleInspectionHeaderId,
 * so the printer field does not travel and must be rebuilt by CreatePrinter.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Widget;
using Android.Util;
using Android.Graphics;

using SelviZa.Common;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.BusinessLayer;
using Java.IO;

namespace SelviZa.Presentation
{
    public class PrintVehicleInspectionReport : BaseObject
    {
        private ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// The only state carried through serialization. It keys both the transaction header lookup
        /// and the inspection row query in Print.
        /// </summary>
        public long VehicleInspectionHeaderId;

        /// <summary>
        /// Created by CreatePrinter. While it is null, Print and CancelPrinting do nothing and
        /// LoadPrinter returns false.
        /// </summary>
        private Printer printer;

        public PrintVehicleInspectionReport() { }

        /// <summary>
        /// Constructor the Android binding uses when it wraps an existing Java-side instance, such
        /// as one rebuilt from an Intent extra.
        /// </summary>
        public PrintVehicleInspectionReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public bool CreatePrinter(object printingForm)
        {
            // Builds the printer with an empty name and undefined type and communication settings.
            // The caller decides whether to continue from ReadyToPrint.
            printer = new Printer(printingForm, "", PrinterType.Undefined, PrinterCommunicationType.Undefined, true);
            return printer.ReadyToPrint;
        }

        public bool InitializePrint(object printingForm)
        {
            var result = false;
            // The cast throws for an object that is not an activity. A null passes through to the
            // check below, and the method returns false.
            var printingActivity = (Android.App.Activity)printingForm;

            if (printingActivity != null)
            {
                result = true;
                var intent = new Intent(printingActivity, typeof(PrintVehicleInspectionActivity));
                // Passes this object itself; its exported writeObject and readObject decide what
                // reaches the new activity.
                intent.PutExtra("Parent", this);
                printingActivity.StartActivity(intent);
            }
            return result;
        }

        public void Print(object printingForm)
        {
            bool isOpen = false;
            
            if (printer != null)
            {
                try
                {
                    // Nothing is printed when opening fails, but the finally block still closes
                    // the printer.
                    isOpen = printer.Open(0);
                    if (isOpen)
                    {
                        // The transaction header supplies the inspection definition ID, the
                        // inspection type and the signature used below.
                        var header = DataAccess.TransactionDatabase.Find<TransactionVehicleInspectionHeader>(VehicleInspectionHeaderId);
                        
                        // Fallback title, used when the inspection definition is not found in the
                        // main database.
                        string title = "Driver's Vehicle Inspection Report";
                        var vehicleInspectionHeader = DataAccess.Database.Find<VehicleInspectionHeader>(header.VehicleInspectionHeaderID);
                        if (vehicleInspectionHeader != null)
                        {
                            title = vehicleInspectionHeader.Description;
                        }
                        printer.PrintWrap(Printer.Font.N, Printer.Justification.Center, title);
                        printer.NewLine();

                        printer.PrintWrap(Printer.Font.I, Printer.Justification.Center, DataAccess.BranchSettings.Name);
                        printer.NewLine();

                        bool printedMessage = false;
                        // Scans ten message slots. Each message longer than two characters that
                        // does not start with 'I' is printed: its first character picks the
                        // justification, its second the font, and the rest is word-wrapped to that
                        // font's line width. For example, "CNHello" goes to GetJustification("C")
                        // and GetFont("N"), and "Hello" is printed.
                        for (int i = 0; i < 10; i++)
                        {
                            string msg = DataAccess.HandheldClassSettings.GetMessage(i, InvoiceMessageType.Undefined);
                            if ((msg.Length > 2) && (msg[0] != 'I'))
                            {
                                Printer.Font fnt = Printer.GetFont(msg.Substring(1, 1));
                                Printer.Justification jst = Printer.GetJustification(msg.Substring(0, 1));
                                
                                string[] lines = msg.Substring(2).WordWrap(printer.GetCharactersPerLine(fnt));
                                foreach (string line in lines)
                                {
                                    printer.Print(fnt, jst, line);
                                }
                                printedMessage = true;
                            }
                        }

                        // A blank line separates the messages from what follows only when at least
                        // one message was printed.
                        if (printedMessage)
                        {
                            printer.NewLine();
                        }

                        // The truck is reused further down. If it is missing, the header line is
                        // skipped and an empty truck code is printed later.
                        Truck truck = DataAccess.Database.Find<Truck>(DataAccess.TodaysRouteSettings.TruckID);
                        if (truck != null)
                        {
                            printer.Print(Printer.Font.N, Printer.Justification.Center, "Truck #" + truck.Code);
                            printer.NewLine();
                        }

                        // Loads every inspection row linked to this header; rows whose PrintData
                        // is null or empty are skipped.
                        var transactionVehicleInspections = DataAccess.TransactionDatabase.Table<TransactionVehicleInspection>().Where(row =>
                            row.TransactionVehicleInspectionHeaderID == VehicleInspectionHeaderId).ToList();
                        foreach (var transactionVehicleInspection in transactionVehicleInspections)
                        {
                            if ((transactionVehicleInspection.PrintData != null) && (transactionVehicleInspection.PrintData.Length > 0)) 
                            {
                                var monoInspectionContents = transactionVehicleInspection.PrintData;
                                printer.Print(Printer.Font.A, Printer.Justification.Left, monoInspectionContents);
                            }
                        }

                        printer.NewLine();
                        // Address2 gets its own continuation line only when it is non-empty; the
                        // city, state and ZIP line is always printed.
                        if (DataAccess.HandheldClassSettings.UseBranchWarehouseAddressForVehicleInspectionReport)
                        {
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "WHSE Name: " + DataAccess.BranchSettings.WarehouseLocationName);
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "WHSE Addr: " + DataAccess.BranchSettings.WarehouseLocationAddress1);
                            
                            if (DataAccess.BranchSettings.WarehouseLocationAddress2.Length > 0)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, "         : " + DataAccess.BranchSettings.WarehouseLocationAddress2);
                            }

                            printer.Print(Printer.Font.A, Printer.Justification.Left, "         : " + DataAccess.BranchSettings.WarehouseLocationCity + ", " + DataAccess.BranchSettings.WarehouseLocationState + "  " + DataAccess.BranchSettings.WarehouseLocationZIP);
                            printer.NewLine();
                        }

                        Employee driver = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);

                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Company: " + DataAccess.BranchSettings.Name);

                        // Labels shorter than seven characters are padded to seven so the colon
                        // lines up with "Route  :" and "Truck  :". For example, "Driver" becomes
                        // "Driver : " followed by the name. Longer labels are used as they are.
                        printer.Print(Printer.Font.A, Printer.Justification.Left, ((DataAccess.HandheldClassSettings.DriverLabel.Length < 7) ? DataAccess.HandheldClassSettings.DriverLabel.PadRight(7) : DataAccess.HandheldClassSettings.DriverLabel) +
                            ": " + driver.Name);

                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Route  : " + DataAccess.TodaysRouteSettings.DisplayRoute);
                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Truck  : " + ((truck == null) ? "" : truck.Code));

                        if (DataAccess.BranchSettings.SelectWarehouseForLoads)
                        {
                            // Post-trip inspections show the afternoon warehouse; all other types
                            // show the morning warehouse.
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "Warehouse : " +
                                Warehouse.PrintDescription((header.Type == (int)Constants.InspectionHeaderType.Post) ? DataAccess.TodaysRouteSettings.AfternoonWarehouse : DataAccess.TodaysRouteSettings.MorningWarehouse));
                        }

                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Date   : " + DateHelper.CurrentTime.ToShortDateString());
                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Time   : " + DateHelper.CurrentTime.ToLongTimeString());
                        printer.NewLine();

                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Beginning Mileage : " + DataAccess.TodaysRouteSettings.StartingMileage.ToString());
                        // Ending mileage appears only on post-trip reports; beginning mileage is
                        // always printed.
                        if (header.Type == (int)Constants.InspectionHeaderType.Post)
                        {
                            printer.Print(Printer.Font.A, Printer.Justification.Left, "Ending Mileage    : " + DataAccess.TodaysRouteSettings.EndingMileage.ToString());
                        }
    
                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Driver Signature:");                        
                        // The signature image from the transaction header follows its caption, and
                        // Eject ends the report.
                        printer.PrintImage(header.Signature);

                        printer.Eject();
                    }
                }
                catch (Exception ex)
                {
                    logging.Error(LoggingType.Printer, "Error printing vehicle inspection report!", ex, true);
                }
                finally
                {
                    // Also runs after an exception or a failed open, so the printer is closed on
                    // every path once printing was attempted.
                    printer.Close();
                }
            }
        }

        /// <summary>
        /// Does nothing when no printer has been created.
        /// </summary>
        public void CancelPrinting()
        {
            if (printer != null)
            {
                printer.CancelPrinting();
            }
        }

        /// <summary>
        /// Reloads printer settings for a retry. Returns false when no printer exists or the reload
        /// fails.
        /// </summary>
        public bool LoadPrinter(object printingForm)
        {
            bool result = false;

            if (printer != null)
            {
                result = printer.ReloadSettings();
            }

            return result;
        }

        /// <summary>
        /// Writes a presence flag before the UTF string, so a null value can be told apart from an
        /// empty string when it is read back.
        /// </summary>
        private static void WriteNullableString(ObjectOutputStream dest, String value)
        {
            dest.WriteBoolean(value != null);
            if (value != null)
            {
                dest.WriteUTF(value);
            }
        }

        /// <summary>
        /// Mirrors WriteNullableString: reads the flag, then reads the string only when the flag is
        /// true.
        /// </summary>
        private static String ReadNullableString(ObjectInputStream source)
        {
            if (source.ReadBoolean())
            {
                return source.ReadUTF();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Exported under Java's readObject name so Java serialization calls it when rebuilding the
        /// object; it restores only the header ID. A null string converts to 0.
        /// </summary>
        [Java.Interop.Export("readObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source)
        {
            VehicleInspectionHeaderId = Convert.ToInt64(ReadNullableString(source));
            System.Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        /// <summary>
        /// Exported as writeObject. The ID is always written as non-null decimal text, so 42
        /// becomes "42", which ReadObjectDummy parses back.
        /// </summary>
        [Java.Interop.Export("writeObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination)
        {
            WriteNullableString(destination, VehicleInspectionHeaderId.ToString());
            System.Console.WriteLine("FakeObject.WriteObjectDummy");
        }
    }
}
