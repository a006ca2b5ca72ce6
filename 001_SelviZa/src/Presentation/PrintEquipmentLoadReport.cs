/*
 * Builds and prints an equipment load report for one of three report types, and carries its two
 * settings across to an Android activity. InitializePrint hands this object, written through the
 * exported readObject and writeObject hooks, to PrintEquipmentLoadReportActivity, which calls
 * CreatePrinter and then runs Print on a background thread. Print opens the printer and lists
 * on-truck equipment grouped by type. It can then list unloaded equipment after asking the user,
 * and it prints route, staff, order, mileage, time and signature lines before ejecting.
 * PrintDirtyEquipment blocks that background thread until a UI-thread dialog is answered, sharing
 * the dialogAnswer and waitingForAnswer fields with the dialog's button handlers.
 */
namespace SelviZa.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Common.DataLayer.Data;
    using Common.BusinessLayer.Interface;
    using Common.DataLayer.Utility;
    using static Common.DataLayer.Utility.DataAccess;
    using Common.Utilities;
    using Java.Interop;

    using Printer = BusinessLayer.Printer;
    using Android.OS;

    /// <summary>
    /// Holds the report choice and signature flag that Print reads, plus the printer built by
    /// CreatePrinter; CancelPrinting and LoadPrinter act on that printer only after CreatePrinter
    /// has run.
    /// </summary>
    public class PrintEquipmentLoadReport : BaseObject
    {
        #region Enums
        /// <summary>
        /// Selects which sections Print emits. Morning adds starting mileage and morning
        /// signatures. Afternoon adds the unloaded-equipment section, ending mileage, the afternoon
        /// checker and warehouse, and afternoon signatures. StatusReport uses its own titles, adds
        /// the unloaded section and prints no mileage or signatures. Members are serialized by
        /// integer value, so reordering them changes how a stored object reads back.
        /// </summary>
        public enum ReportType
        {
            Morning,
            Afternoon,
            StatusReport
        }
        #endregion
        #region Private Variables
        /// <summary>
        /// Created by CreatePrinter; Print, CancelPrinting and LoadPrinter do nothing while it is
        /// still null.
        /// </summary>
        private Printer printer;
        private ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// Shared between the polling loop in PrintDirtyEquipment on the worker thread and the
        /// dialog button handlers on the UI thread; the loop runs until a handler clears
        /// waitingForAnswer.
        /// </summary>
        private bool dialogAnswer;
        private bool waitingForAnswer = true;
        #endregion
        #region Public Variables
        public ReportType ReportingType;
        /// <summary>
        /// When true, Print appends the stored driver and checker signature images for Morning or
        /// Afternoon reports.
        /// </summary>
        public bool PrintSignatures;
        #endregion
        #region Construction
        public PrintEquipmentLoadReport()
            : base()
        {
        }

        /// <summary>
        /// Constructor used by the Java bridge when wrapping an existing Java object, with handle
        /// ownership following transfer.
        /// </summary>
        public PrintEquipmentLoadReport(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Java serialization hook that reads the two values back in the same order
        /// WriteObjectDummy writes them. For example, a stream holding "1" then "0" gives Afternoon
        /// with PrintSignatures false. A null first value converts to 0, which is Morning.
        /// </summary>
        [Export("readObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(Java.IO.ObjectInputStream source)
        {
            ReportingType = (ReportType)Convert.ToInt32(ReadNullableString(source));
            PrintSignatures = ReadNullableString(source) == "1";
            Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        /// <summary>
        /// Writes the report type as its integer text and the signature flag as "1" or "0". Printer
        /// and dialog state are not written, so the receiving side must call CreatePrinter again.
        /// </summary>
        [Export("writeObject", Throws = new[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException), })]
        private void WriteObjectDummy(Java.IO.ObjectOutputStream destination)
        {
            WriteNullableString(destination, ((int)ReportingType).ToString());
            WriteNullableString(destination, PrintSignatures ? "1" : "0");
            Console.WriteLine("FakeObject.WriteObjectDummy");
        }

        /// <summary>
        /// Writes a presence flag before the value so ReadNullableString can tell null from text; a
        /// null value writes only the false flag.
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
        /// Mirror of WriteNullableString: reads the flag, then reads the UTF string only when the
        /// flag is true.
        /// </summary>
        private static string ReadNullableString(Java.IO.ObjectInputStream source)
        {
            if (source.ReadBoolean())
            {
                return source.ReadUTF();
            }
            return null;
        }
        #endregion
        #region Print Functions
        /// <summary>
        /// Replaces any earlier printer with a new one bound to the given form and reports whether
        /// it is ready; Print depends on this having run first.
        /// </summary>
        public bool CreatePrinter(object printingForm)
        {
            printer = new Printer(printingForm);
            return printer.ReadyToPrint;
        }

        /// <summary>
        /// Starts the printing activity with this object in the "Parent" extra, where it is rebuilt
        /// through the serialization hooks. A null form returns false without starting anything,
        /// while a non-null object that is not an Activity makes the cast throw.
        /// </summary>
        public bool InitializePrint(object printingForm)
        {
            bool result = false;
            Activity printingFormAsActivity = (Activity)printingForm;
            if (printingFormAsActivity != null)
            {
                result = true;
                printingFormAsActivity.StartActivity(new Intent(printingFormAsActivity, typeof(PrintEquipmentLoadReportActivity)).PutExtra("Parent", this));
            }
            return result;
        }

        /// <summary>
        /// Must run off the UI thread because PrintDirtyEquipment waits for a dialog answer. Errors
        /// are logged rather than thrown. Once a printer exists it is closed in every case,
        /// including when Open fails.
        /// </summary>
        public void Print(object printingForm)
        {
            // Sentinel meaning no equipment group has started yet, so the first row prints a type
            // header without a preceding count footer.
            const string FAKE_TYPE_TO_INITIALIZE = "<<FAKE_TYPE_TO_INITIALIZE>>";
            string detailHeaderFormat;
            string detailFormat;

            if (printer != null)
            {
                try
                {
                    if (printer.Open())
                    {
                        var printingFormAsActivity = (Activity)printingForm;

                        detailHeaderFormat = printingFormAsActivity.GetString(Resource.String.LBL_ER_DETAIL_HEADER);
                        detailFormat = printingFormAsActivity.GetString(Resource.String.LBL_ER_DETAIL);
                        // Looked up before printing so the truck line can fall back to empty text
                        // when no truck is found.
                        Truck truck = DataAccess.Database.Find<Truck>(TodaysRouteSettings.TruckID);

                        // Ordering by type description keeps each type contiguous, which the
                        // group-change check below relies on; unsorted rows would print one type
                        // as several groups.
                        List<EquipmentLoad> items = DataAccess.Database.Table<EquipmentLoad>().Where(row => row.Status == Data.Enum.EquipmentLoadStatus.OnTruck).OrderBy(row => row.EquipmentTypeDescription).ToList();
                        string lastEquipmentDescription = FAKE_TYPE_TO_INITIALIZE;
                        int countForThisType = 0;

                        if (items != null && items.Count > 0)
                        {
                            if (ReportingType == ReportType.StatusReport)
                            {
                                printer.Print(Printer.Font.N, Printer.Justification.Center, printingFormAsActivity.GetString(Resource.String.LBL_PRINT_TRUCK_STATUS_REPORT_SUBTITLE));
                                printer.NewLine();

                                printer.Print(Printer.Font.B, Printer.Justification.Center, printingFormAsActivity.GetString(Resource.String.LBL_PRINT_TRUCK_STATUS_REPORT_LOAD_HEADER));

                            }
                            else
                            {
                                printer.Print(Printer.Font.N, Printer.Justification.Center, printingFormAsActivity.GetString(Resource.String.LBL_PRINT_MORNING_REPORT_SUBTITLE));
                            }

                            printer.NewLine();

                            // Trace: rows sorted as Cylinder/A1, Cylinder/A2, Tank/B1 print the
                            // Cylinder header, a separator, A1 and A2, a separator, a footer with
                            // count 2, then the Tank header, a separator and B1. The Tank footer
                            // with count 1 comes from the block after the loop.
                            foreach (var equipmentLoad in items)
                            {
                                if (lastEquipmentDescription != equipmentLoad.EquipmentTypeDescription)
                                {
                                    // Skipped for the first group, which has no count to close.
                                    if (lastEquipmentDescription != FAKE_TYPE_TO_INITIALIZE)
                                    {
                                        printer.SeparatorLine();
                                        printer.Print(Printer.Font.B, Printer.Justification.Left, string.Format(detailHeaderFormat, countForThisType));
                                        printer.NewLine();
                                        countForThisType = 0;
                                    }

                                    lastEquipmentDescription = equipmentLoad.EquipmentTypeDescription;
                                    printer.Print(Printer.Font.B, Printer.Justification.Left, string.Format(detailFormat, equipmentLoad.EquipmentTypeDescription));
                                    printer.SeparatorLine();
                                }
                                printer.Print(Printer.Font.A, Printer.Justification.Left, equipmentLoad.SerialNumber);
                                countForThisType++;
                            }

                            // Closes the last group, whose end the loop never detects.
                            if (lastEquipmentDescription != FAKE_TYPE_TO_INITIALIZE)
                            {
                                printer.SeparatorLine();
                                printer.Print(Printer.Font.B, Printer.Justification.Left, string.Format(detailHeaderFormat, countForThisType));
                                printer.NewLine();
                            }
                        }

                        // Unloaded equipment appears only for Afternoon and StatusReport, and only
                        // when at least one row exists and the user answers yes. Count is checked
                        // first, so the question is not asked when there are no rows.
                        if (ReportingType == ReportType.Afternoon || ReportingType == ReportType.StatusReport)
                        {
                            items = DataAccess.Database.Table<EquipmentLoad>().Where(row => row.Status == Data.Enum.EquipmentLoadStatus.Unload).OrderBy(row => row.EquipmentTypeDescription).ToList();
                            if (items.Count > 0 && PrintDirtyEquipment(printingFormAsActivity))
                            {
                                printer.NewLine();

                                if (ReportingType == ReportType.StatusReport)
                                {
                                    printer.Print(Printer.Font.B, Printer.Justification.Center, printingFormAsActivity.GetString(Resource.String.LBL_PRINT_TRUCK_STATUS_REPORT_DIRTY_LOAD_HEADER));
                                }
                                else
                                {
                                    printer.Print(Printer.Font.N, Printer.Justification.Center, printingFormAsActivity.GetString(Resource.String.LBL_PRINT_DIRTY_REPORT_SUBTITLE));
                                }

                                printer.NewLine();

                                // Reset so the unloaded list starts its own groups instead of
                                // continuing the last type and count of the on-truck list.
                                lastEquipmentDescription = FAKE_TYPE_TO_INITIALIZE;
                                countForThisType = 0;

                                foreach (var equipmentLoad in items)
                                {
                                    if (lastEquipmentDescription != equipmentLoad.EquipmentTypeDescription)
                                    {
                                        if (lastEquipmentDescription != FAKE_TYPE_TO_INITIALIZE)
                                        {
                                            printer.SeparatorLine();
                                            printer.Print(Printer.Font.B, Printer.Justification.Left, string.Format(detailHeaderFormat, countForThisType));
                                            printer.NewLine();
                                            countForThisType = 0;
                                        }

                                        lastEquipmentDescription = equipmentLoad.EquipmentTypeDescription;
                                        printer.Print(Printer.Font.B, Printer.Justification.Left, string.Format(detailFormat, equipmentLoad.EquipmentTypeDescription));
                                        printer.SeparatorLine();
                                    }
                                    printer.Print(Printer.Font.A, Printer.Justification.Left, equipmentLoad.SerialNumber);
                                    countForThisType++;
                                }

                                if (lastEquipmentDescription != FAKE_TYPE_TO_INITIALIZE)
                                {
                                    printer.SeparatorLine();
                                    printer.Print(Printer.Font.B, Printer.Justification.Left, string.Format(detailHeaderFormat, countForThisType));
                                    printer.NewLine();
                                }
                            }
                        }

                        printer.NewLine();

                        Employee driver = DataAccess.Database.Find<Employee>(TodaysRouteSettings.DriverEmployeeID);
                        printer.Print(Printer.Font.A, Printer.Justification.Left, "Company: " + BranchSettings.Name);
                        // Pads labels shorter than 7 characters to 7 so the colons line up. For
                        // example, "Driver" becomes "Driver " before ": " and the name, while
                        // "Operator" prints unchanged.
                        printer.Print(Printer.Font.A, Printer.Justification.Left, ((HandheldClassSettings.DriverLabel.Length < 7) ? HandheldClassSettings.DriverLabel.PadRight(7) : HandheldClassSettings.DriverLabel) + ": " + driver.Name);
                        // Afternoon reports use the afternoon checker, and Morning and
                        // StatusReport use the general checker. An id of zero or less, or one with
                        // no matching employee, leaves out the checker line.
                        var checkerEmployeeId = (ReportingType == ReportType.Afternoon) ? TodaysRouteSettings.CheckerAfternoonEmployeeID : TodaysRouteSettings.CheckerEmployeeID;
                        if (checkerEmployeeId > 0)
                        {
                            driver = DataAccess.Database.Find<Employee>(checkerEmployeeId);
                            if (driver != null)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, String.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_CHECKER), driver.Name));
                            }
                        }
                        printer.Print(Printer.Font.A, Printer.Justification.Left, String.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_ROUTENBR), TodaysRouteSettings.RouteCode));
                        printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_TRUCK), (truck == null) ? "" : truck.Code));
                        // The warehouse line follows the same afternoon-versus-morning choice as
                        // the checker.
                        if (BranchSettings.SelectWarehouseForLoads)
                        {
                            printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_WAREHOUSE), Warehouse.PrintDescription((ReportingType == ReportType.Afternoon) ? TodaysRouteSettings.AfternoonWarehouse : TodaysRouteSettings.MorningWarehouse)));
                        }

                        // Orders received fully or partially are joined with commas, so orders 101
                        // and 102 print as "101,102" and wrap if long. The length check keeps
                        // Aggregate, which throws on an empty sequence, from running with no
                        // orders.
                        if (DataAccess.Database.Table<LoadOrder>().Any(d => d.LoadReceived == LoadReceivedType.Full || d.LoadReceived == LoadReceivedType.Partial))
                        {
                            LoadOrder[] orders = DataAccess.Database.Table<LoadOrder>().Where(item => item.LoadReceived == LoadReceivedType.Full || item.LoadReceived == LoadReceivedType.Partial).ToArray();
                            string[] loadOrders = orders.Select(d => d.OrderNumber).ToArray<string>();
                            if (loadOrders != null && loadOrders.Length > 0)
                            {
                                string ordersLoaded = string.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_LOADORDERS), loadOrders.Aggregate((x, y) => x + "," + y));

                                printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, ordersLoaded);
                            }
                        }

                        // Morning prints starting mileage and Afternoon prints ending mileage;
                        // StatusReport prints neither.
                        if (ReportingType == ReportType.Morning)
                        {
                            printer.Print(Printer.Font.A, Printer.Justification.Left, String.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_STARTINGMILEAGE), TodaysRouteSettings.StartingMileage));
                        }

                        if (ReportingType == ReportType.Afternoon)
                        {
                            printer.Print(Printer.Font.A, Printer.Justification.Left, String.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_ENDINGMILEAGE), TodaysRouteSettings.EndingMileage));
                        }

                        printer.Print(Printer.Font.A, Printer.Justification.Left, String.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_TIMEDATE), DateHelper.CurrentTime.ToShortDateString()));
                        printer.Print(Printer.Font.A, Printer.Justification.Left, String.Format(printingFormAsActivity.GetString(Resource.String.LBL_PRINT_REPORT_HEADER_TIMETIME), DateHelper.CurrentTime.ToLongTimeString()));


                        //print signatures
                        if (PrintSignatures)
                        {
                            // Driver and checker signatures are checked separately, so either can
                            // print without the other. A null or empty image is skipped, and
                            // StatusReport prints none.
                            if (ReportingType == ReportType.Afternoon
                                && TodaysRouteSettings.SignatureAfternoonDriver != null
                                && TodaysRouteSettings.SignatureAfternoonDriver.Length > 0)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, printingFormAsActivity.GetString(Resource.String.LBL_DRIVER_SIGNATURE));
                                printer.PrintImage(TodaysRouteSettings.SignatureAfternoonDriver);
                            }
                            else if (ReportingType == ReportType.Morning 
                                && TodaysRouteSettings.SignatureMorningDriver != null
                                && TodaysRouteSettings.SignatureMorningDriver.Length > 0)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, printingFormAsActivity.GetString(Resource.String.LBL_DRIVER_SIGNATURE));
                                printer.PrintImage(TodaysRouteSettings.SignatureMorningDriver);
                            }
                            if (ReportingType == ReportType.Afternoon && TodaysRouteSettings.SignatureAfternoonChecker != null && TodaysRouteSettings.SignatureAfternoonChecker.Length > 0)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, printingFormAsActivity.GetString(Resource.String.LBL_CHECKER_SIGNATURE));
                                printer.PrintImage(TodaysRouteSettings.SignatureAfternoonChecker);
                            }
                            else if (ReportingType == ReportType.Morning && TodaysRouteSettings.SignatureMorningChecker != null && TodaysRouteSettings.SignatureMorningChecker.Length > 0)
                            {
                                printer.Print(Printer.Font.A, Printer.Justification.Left, printingFormAsActivity.GetString(Resource.String.LBL_CHECKER_SIGNATURE));
                                printer.PrintImage(TodaysRouteSettings.SignatureMorningChecker);
                            }
                        }

                        // Runs only when every step above succeeded; an exception skips the eject
                        // and goes to the log.
                        printer.Eject();
                    }
                }
                catch (Exception ex)
                {
                    logging.Error(SelviZa.Data.Enum.LoggingType.SaveFile, "Error Truck Status Report!", ex, true);
                }
                finally
                {
                    printer.Close();
                }
            }
        }

        /// <summary>
        /// Shows a yes/no question on the UI thread and blocks the calling thread, polling every
        /// 100 ms, until a button is pressed; it returns true only for yes. The flags are reset
        /// first so an answer from an earlier call cannot end the wait at once. Called on the UI
        /// thread, it would block the thread that must show the dialog.
        /// </summary>
        private bool PrintDirtyEquipment(Activity printingForm)
        {
            waitingForAnswer = true;
            dialogAnswer = false;
            printingForm.RunOnUiThread(new Action(() =>
            {
                // Not cancelable, so the dialog closes only through its two buttons, which are the
                // only code that clears waitingForAnswer.
                Android.App.AlertDialog disclaimerDialog = new Android.App.AlertDialog.Builder(printingForm)
                    .SetMessage(Resource.String.MSG_ASK_PRINT_SOILED_EQUIPMENT)
                    .SetPositiveButton(Resource.String.LBL_YES, (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) =>
                    {
                        dialogAnswer = true;
                        waitingForAnswer = false;
                    })
                    .SetNegativeButton(Resource.String.LBL_NO, (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) =>
                    {
                        waitingForAnswer = false;
                    })
                    .SetCancelable(false)
                    .Create();
                disclaimerDialog.Show();
            }));
            while (waitingForAnswer)
            {
                System.Threading.Thread.Sleep(100);
            }
            return dialogAnswer;
        }

        /// <summary>
        /// Forwards cancellation to the printer, and does nothing if CreatePrinter has not run.
        /// </summary>
        public void CancelPrinting()
        {
            if (printer != null)
            {
                printer.CancelPrinting();
            }
        }

        /// <summary>
        /// Reloads the existing printer's settings and returns that result, or returns false if no
        /// printer was created.
        /// </summary>
        public bool LoadPrinter(object printingForm)
        {
            var result = false;
            if (printer != null)
            {
                result = printer.ReloadSettings();
            }
            return result;
        }
        #endregion
    }
}
