/*
 * Prints truck load reports, bay-by-bay product quantities with totals, to a handheld printer on
 * Android, reading everything from the local SQLite databases. Callers set the public fields, then
 * InitializePrint starts PrintLoadReportActivity with this object as the "Parent" extra, and the
 * exported writeObject/readObject hooks carry those fields across that hand-off. Print,
 * CancelPrinting and LoadPrinter only act once CreatePrinter has set the printer field; otherwise
 * they do nothing. Within each copy, Print writes captions, per-bay lines, totals, batch codes, an
 * optional summary and a load-request footer, then ejects. For ReturnStartingInventory loads it
 * adds a second perpetual inventory slip. GetLoadReferenceQuantities regroups inventory rows under
 * their load-reference products before they are printed.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using Java.IO;
using Android.App;
using SQLite;
using Newtonsoft.Json;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.Utilities;
using CommonData = SelviZa.Common.DataLayer.Data;
using CommonDataUtility = SelviZa.Common.DataLayer.Utility;
using DataEnum = SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// A print job for the various load reports. The constructor taking a JNI handle and the
    /// exported Java serialization hooks let the object travel inside an Intent to
    /// PrintLoadReportActivity.
    /// </summary>
    public class PrintLoadReport : BaseObject, IPrintJob
    {
        #region Variables
        /// <summary>
        /// The numeric values are what WriteObjectDummy writes and ReadObjectDummy casts back, so
        /// renumbering a member changes what a serialized job means. The alias members share their
        /// base member's value, so Print's switch, which names only the base members, covers them
        /// too.
        /// </summary>
        public enum ReportType
        {
            MorningDriver = 0,
            MorningChecker = 1,
            MorningVerify = 2,
            AfternoonDriver = 3,
            AfternoonChecker = 4,
            AfternoonVerify = 5,
            TakeInventory = 6,
            LoadRequest = 7,
            LoadOrder = 8,
            // Reloads print the driver and checker reports, headed by their load type; load
            // verification prints the check-in and check-out statements.
            ReloadDriver = MorningDriver,
            ReloadChecker = MorningChecker,
            LoadVerificationCheckIn = AfternoonVerify,
            LoadVerificationCheckOut = MorningVerify,
        }

        /// <summary>
        /// Row type for the perpetual inventory query in Print. SQLite maps result columns by name,
        /// so the query's column aliases ProductID, Code, Description, TruckQty and StockQty must
        /// match these property names. The printed variance is StockQty minus TruckQty.
        /// </summary>
        public class PerpetualInventoryData
        {
            public long? ProductID { get; set; }
            public string Code { get; set; }
            public string Description { get; set; }
            public decimal TruckQty { get; set; }
            public decimal StockQty { get; set; }
        }

        /// <summary>
        /// Chooses the caption, the quantity column that is summed (driver or checker) and the
        /// optional layout blocks in Print.
        /// </summary>
        public ReportType ReportingType;
        /// <summary>
        /// Compared against the LoadType column in every query and in the batch code lookup. It
        /// also decides the reload headings and whether the perpetual inventory slip is printed.
        /// </summary>
        public DataEnum.TruckLoadType TruckLoadType;
        /// <summary>
        /// -1 prints every bay in the truck's bay range with "Bay NN:" headers. Any value from 0 up
        /// prints only that bay under a "Products in Bay NN" caption, except for LoadRequest and
        /// LoadOrder reports, which ignore it.
        /// </summary>
        public int BayNumber = -1;
        /// <summary>
        /// Not serialized, so it is "" after the activity hand-off. Print fills it from the reload
        /// record, and a non-empty value turns the verify captions into truck-to-truck transfer
        /// headings.
        /// </summary>
        public string TruckNumber = "";
        /// <summary>
        /// When set, every TruckInventory query in Print is narrowed to this reload, and the truck
        /// number is looked up from it.
        /// </summary>
        public long? TruckInventoryReloadID;
        /// <summary>
        /// Print runs its copy loop at least once, so 0 or a negative value still yields one copy.
        /// </summary>
        public int PrintCopies = 1;
        /// <summary>
        /// Used only as the LoadRouteCode filter when TruckLoadType is Request.
        /// </summary>
        public string RouteCode = "";
        /// <summary>
        /// Defaults to the time the object was built. It is the LoadDate filter for Request loads,
        /// and a "Load for" line is printed only when it is later than the current time.
        /// </summary>
        public DateTime RequestDate = SelviZa.Common.Utilities.DateHelper.CurrentTime;

        ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// Null until CreatePrinter runs; Print, CancelPrinting and LoadPrinter test for null and
        /// do nothing without it.
        /// </summary>
        BusinessLayer.Printer printer;
        #endregion

        #region Constructors
        public PrintLoadReport()
        { }

        /// <summary>
        /// Used by the Java interop runtime when it wraps an existing Java instance, as it does
        /// when the object is rebuilt from a serialized Intent extra.
        /// </summary>
        public PrintLoadReport(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        #endregion

        #region Methods
        /// <summary>
        /// Exported as Java's readObject, so Java deserialization calls it. It reads the same seven
        /// flagged strings in the exact order WriteObjectDummy writes them; changing one side
        /// without the other shifts every later field. Convert.ToInt32 of a null string gives 0,
        /// and Convert.ToDateTime of null gives DateTime.MinValue.
        /// </summary>
        [Export("readObject", Throws = new Type[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void ReadObjectDummy(ObjectInputStream source)
        {
            ReportingType = (ReportType)Convert.ToInt32(ReadNullableString(source));
            TruckLoadType = (DataEnum.TruckLoadType)Convert.ToInt32(ReadNullableString(source));
            BayNumber = Convert.ToInt32(ReadNullableString(source));

            // A null TruckInventoryReloadID was written as "", because Nullable<long>.ToString()
            // returns "" when there is no value. TryParse then fails and the field stays null, so
            // "" round-trips to null and "42" to 42.
            long truckId = 0;
            if (long.TryParse(ReadNullableString(source), out truckId))
            {
                TruckInventoryReloadID = truckId;
            }

            PrintCopies = Convert.ToInt32(ReadNullableString(source));
            // Parsed with the current culture from the text DateTime.ToString produced on the
            // writing side.
            RequestDate = Convert.ToDateTime(ReadNullableString(source));
            RouteCode = ReadNullableString(source);

            System.Console.WriteLine("FakeObject.ReadObjectDummy");
        }

        /// <summary>
        /// Exported as Java's writeObject. Each field is written as a flagged string, in the order
        /// ReadObjectDummy expects. TruckNumber and ReportingType aliases are not written
        /// separately: aliases travel as their shared numeric value.
        /// </summary>
        [Export("writeObject", Throws = new Type[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        void WriteObjectDummy(ObjectOutputStream destination)
        {
            WriteNullableString(destination, ((int)ReportingType).ToString());
            WriteNullableString(destination, ((int)TruckLoadType).ToString());
            WriteNullableString(destination, BayNumber.ToString());
            WriteNullableString(destination, TruckInventoryReloadID.ToString());
            WriteNullableString(destination, PrintCopies.ToString());
            WriteNullableString(destination, RequestDate.ToString());
            WriteNullableString(destination, RouteCode);

            System.Console.WriteLine("FakeObject.WriteObjectDummy");
        }

        /// <summary>
        /// Writes a presence flag before the value, so a null reads back as null rather than "".
        /// WriteUTF adds a length prefix and uses Java's modified UTF-8, which caps one value at
        /// 65535 encoded bytes.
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
        /// Mirror of WriteNullableString: a false flag means nothing else was written for this
        /// value.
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
        /// Builds a printer with an empty name and the default printer type, replacing any earlier
        /// one. It returns whether that printer reports itself ready; the printer is kept even when
        /// it is not.
        /// </summary>
        public bool CreatePrinter(object printingForm)
        {
            printer = new BusinessLayer.Printer(printingForm, "", DataEnum.PrinterType.Default);
            return printer.ReadyToPrint;
        }

        /// <summary>
        /// The explicit cast throws if printingForm is some other non-null type; a null form
        /// returns false without starting anything. True means only that the activity was started,
        /// not that anything printed.
        /// </summary>
        public bool InitializePrint(object printingForm)
        {
            bool status = false;

            Activity reportingActivity = (Activity)printingForm;
            if (reportingActivity != null)
            {
                status = true;

                // The job itself rides along as the "Parent" extra, which is why the serialization
                // hooks above exist.
                Intent intent = new Intent(reportingActivity, typeof(PrintLoadReportActivity));
                intent.PutExtra("Parent", this);
                reportingActivity.StartActivity(intent);
            }
            return status;
        }

        /// <summary>
        /// Each copy is printed entirely inside one Open/Close session. Any exception is logged and
        /// ends the remaining copies, and the finally block closes the printer whether or not Open
        /// succeeded.
        /// </summary>
        public void Print(object printingForm)
        {
            if (printer != null)
            {
                try
                {
                    if (printer.Open())
                    {
                        // The "|| i < 1" guarantees one pass: PrintCopies 0 gives one copy, and 3
                        // gives three.
                        for (int i = 0; i < PrintCopies || i < 1; i++)
                        {
                            /* Initialization */
                            string captionText = "";
                            // The TruckInventory column pair that is summed:
                            // QuantityChecker/BrokenQuantityChecker by default, or
                            // QuantityDriver/BrokenQuantityDriver for driver reports. The query
                            // aliases the sums back to QuantityChecker names, so the later code
                            // reads the same properties either way. Only these two fixed values
                            // ever reach the SQL text.
                            string keyText = "QuantityChecker";
                            // While true, each bay gets a "Bay NN:" header and a separator line. A
                            // single-bay report and LoadOrder clear it.
                            bool gehReport = true;
                            // Declared inside the copy loop, so the totals restart for every copy
                            // and add up across all printed bays.
                            decimal subTotalQty = default(decimal);
                            decimal subTotalBrknQty = default(decimal);
                            // The class-wide bay count is the fallback; the truck class of today's
                            // truck overrides it when the truck is found.
                            int beginBay = 1, endBay = CommonDataUtility.DataAccess.HandheldClassSettings.DefaultNumberOfBays; //default value
                            var truck = CommonDataUtility.DataAccess.Database.Find<CommonData.Truck>(CommonDataUtility.DataAccess.TodaysRouteSettings.TruckID);
                            if (truck != null)
                            {
                                var truckClass = CommonDataUtility.DataAccess.Database.Find<CommonData.TruckClass>(truck.TruckClassID);
                                endBay = truckClass.DefaultBays;
                            }

                            //Reload Info
                            if (TruckInventoryReloadID.HasValue)
                            {
                                var truckReload = CommonDataUtility.DataAccess.Database.Find<CommonData.TruckInventoryReload>(TruckInventoryReloadID);
                                if (truckReload != null)
                                {
                                    TruckNumber = truckReload.TruckNumber;
                                    if (TruckNumber == null) { TruckNumber = ""; }
                                }
                            }

                            // Reload and WrongDestination driver and checker reports print their
                            // two heading lines directly and clear captionText, so the general
                            // caption block below prints nothing unless a bay caption replaces it.
                            switch (ReportingType)
                            {
                                case ReportType.MorningDriver:
                                case ReportType.AfternoonDriver:
                                    {
                                        keyText = "QuantityDriver";
                                        captionText = "Driver Load Report";
                                        if ((TruckLoadType == DataEnum.TruckLoadType.Reload) || (TruckLoadType == DataEnum.TruckLoadType.WrongDestination))
                                        {
                                            captionText = "Driver Report";
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, captionText);
                                            // "In" for a Reload load, "Out" for WrongDestination,
                                            // the only other type that reaches this line.
                                            captionText = "Reload Check " + ((TruckLoadType == DataEnum.TruckLoadType.Reload) ? "In" : "Out");
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, captionText);
                                            captionText = "";
                                        }
                                    }
                                    break;
                                // keyText stays at the checker columns for these reports.
                                case ReportType.MorningChecker:
                                case ReportType.AfternoonChecker:
                                    {
                                        captionText = "Checker Load Report";
                                        if ((TruckLoadType == DataEnum.TruckLoadType.Reload) || (TruckLoadType == DataEnum.TruckLoadType.WrongDestination))
                                        {
                                            captionText = "Checker Report";
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, captionText);
                                            captionText = "Reload Check " + ((TruckLoadType == DataEnum.TruckLoadType.Reload) ? "In" : "Out");
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, captionText);
                                            captionText = "";
                                        }
                                    }
                                    break;
                                // Also reached by LoadVerificationCheckOut. The configured
                                // check-out label, trimmed, is used when it has text; otherwise
                                // the fixed default is used.
                                case ReportType.MorningVerify:
                                    {
                                        if ((TruckLoadType == DataEnum.TruckLoadType.Reload) || (TruckLoadType == DataEnum.TruckLoadType.WrongDestination))
                                        {
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, "Reload");
                                        }
                                        captionText = (string.IsNullOrWhiteSpace(CommonDataUtility.DataAccess.HandheldClassSettings.CheckOutStatementLabel))
                                            ? "Check Out Statement"
                                            : CommonDataUtility.DataAccess.HandheldClassSettings.CheckOutStatementLabel.Trim();
                                        // With a reload truck number the caption becomes a
                                        // transfer heading followed by "From Truck: <number>".
                                        if (TruckNumber.Length > 0)
                                        {
                                            captionText = "Truck to Truck Transfer";
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, captionText);
                                            captionText = "From Truck: " + TruckNumber;
                                        }
                                    }
                                    break;
                                // Also reached by LoadVerificationCheckIn. It mirrors the
                                // check-out case, but with the check-in label and "To Truck:".
                                case ReportType.AfternoonVerify:
                                    {
                                        if ((TruckLoadType == DataEnum.TruckLoadType.Reload) || (TruckLoadType == DataEnum.TruckLoadType.WrongDestination))
                                        {
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, "Reload");
                                        }

                                        captionText = (string.IsNullOrWhiteSpace(CommonDataUtility.DataAccess.HandheldClassSettings.CheckInStatementLabel))
                                            ? "Check In Statement"
                                            : CommonDataUtility.DataAccess.HandheldClassSettings.CheckInStatementLabel.Trim();

                                        if (TruckNumber.Length > 0)
                                        {
                                            captionText = "Truck to Truck Transfer";
                                            printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, captionText);
                                            captionText = "To Truck: " + TruckNumber;
                                        }
                                    }
                                    break;
                                case ReportType.TakeInventory:
                                    {
                                        captionText = "Truck Inventory";
                                    }
                                    break;
                                case ReportType.LoadRequest:
                                    captionText = "Load Request Statement";
                                    break;
                                case ReportType.LoadOrder:
                                    captionText = "Load Order";
                                    break;

                            }

                            // BayNumber 3 gives the caption "Products in Bay 03" and narrows the
                            // bay loop to 3..3. Load requests and orders always print all bays,
                            // and load orders also drop the per-bay headers.
                            if ((BayNumber > -1) && (ReportingType != ReportType.LoadRequest) && (ReportingType != ReportType.LoadOrder))
                            {
                                captionText = "Products in Bay " + BayNumber.ToString().PadLeft(2, '0');
                                gehReport = false;

                                beginBay = BayNumber;
                                endBay = BayNumber;
                            }
                            else if (ReportingType == ReportType.LoadOrder) { gehReport = false; }


                            // An empty caption, as left by the reload driver and checker cases,
                            // skips both the caption and the damaged-quantity column header.
                            if (captionText.Length > 0)
                            {	//print caption
                                printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, captionText);

                                // The header text lines up with the two right-aligned columns
                                // built later, widths 11 and 10, in each product line and in the
                                // total.
                                if (((ReportingType == ReportType.AfternoonVerify) ||
                                     (ReportingType == ReportType.AfternoonChecker) ||
                                     (ReportingType == ReportType.AfternoonDriver)) &&
                                    (CommonDataUtility.DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles))
                                {
                                    /* Include column header */
                                    printer.NewLine();
                                    printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Right,
                                        "Dmg Qty   Unload Qty");
                                    printer.SeparatorLine();
                                }
                            }

                            printer.NewLine();

                            /* Print Load To Date */
                            if ((ReportingType == ReportType.LoadRequest || ReportingType == ReportType.LoadOrder) &&
                                RequestDate > SelviZa.Common.Utilities.DateHelper.CurrentTime)
                            {
                                // Shown only for requests and orders dated in the future, so a
                                // same-day load prints no date line.
                                printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, "Load for " + RequestDate.ToShortDateString());
                                printer.NewLine();
                            }

                            //print products
                            bool useLoadReference = CommonDataUtility.DataAccess.Database.Table<CommonData.Product>().Any(d => d.BaseRelationLoadReference == true);
                            string getQuery = "SELECT ProductID, SUM(" + keyText + ") AS QuantityChecker, SUM(Broken" + keyText + ") AS BrokenQuantityChecker FROM TruckInventory " +
                                                "WHERE Bay == ? AND LoadType == ? ";

                            // The summary query has no Bay filter and no broken-quantity sum, so
                            // it totals each product across all bays.
                            string getQueryTotalQuantity = "SELECT ProductID, SUM(" + keyText + ") AS QuantityChecker FROM TruckInventory WHERE LoadType == ? ";
                            List<object> arguments = new List<object>();
                            arguments.Add(1);
                            arguments.Add(TruckLoadType);

                            List<object> totalArguments = new List<object>();
                            totalArguments.Add(TruckLoadType);

                            if (TruckInventoryReloadID.HasValue)
                            {
                                getQuery += " AND TruckInventoryReloadID = ? ";
                                getQueryTotalQuantity += " AND TruckInventoryReloadID = ? ";

                                arguments.Add(TruckInventoryReloadID.Value);
                                totalArguments.Add(TruckInventoryReloadID.Value);
                            }

                            if (TruckLoadType == DataEnum.TruckLoadType.Request)
                            {
                                getQuery += " AND LoadRouteCode == ? AND LoadDate == ? ";
                                getQueryTotalQuantity += " AND LoadRouteCode == ? AND LoadDate == ? ";
                                arguments.Add(RouteCode);
                                arguments.Add(RequestDate);
                                totalArguments.Add(RouteCode);
                                totalArguments.Add(RequestDate);
                            }

                            // Bay is fixed by the filter, so grouping by Bay and ProductID gives
                            // one row per product for the current bay.
                            getQuery += " GROUP BY Bay, ProductID";
                            getQueryTotalQuantity += " GROUP BY ProductID";
                            var args = arguments.ToArray();

                            // The same argument array is reused for every bay, with only slot 0
                            // rewritten.
                            for (int currentBay = beginBay; currentBay <= endBay; currentBay++)
                            {
                                args[0] = currentBay;

                                List<CommonData.TruckInventory> dataList = CommonDataUtility.DataAccess.Database.Query<CommonData.TruckInventory>(getQuery, args);
                                // Rows where both the good and the damaged sums are zero are
                                // dropped, and the rest are sorted by product code.
                                dataList = dataList.FindAll(data => data.QuantityChecker != 0 || data.BrokenQuantityChecker != 0).OrderBy(d => d.Product.Code).ToList();

                                if (useLoadReference)
                                {
                                    dataList = GetLoadReferenceQuantities(dataList);
                                }

                                if (gehReport) { printer.Print(BusinessLayer.Printer.Font.B, BusinessLayer.Printer.Justification.Left, "Bay " + currentBay.ToString().PadLeft(2, '0') + ":"); }

                                if (dataList != null && dataList.Count > 0)
                                {
                                    string keyVal = "";
                                    string prodLine = "";
                                    int charsPerLine = printer.GetCharactersPerLine(BusinessLayer.Printer.Font.A);
                                    // Filled only for MorningVerify reports. It maps each product
                                    // ID to the total LoadOrderDetail quantity across all load
                                    // orders received in full or in part. It is rebuilt for each
                                    // bay that has rows.
                                    Dictionary<long, decimal> loadOrderQuantities = new Dictionary<long, decimal>();

                                    if (ReportingType == ReportType.MorningVerify)
                                    {
                                        // The Any check skips the detail lookups entirely when no
                                        // order has been received.
                                        if (CommonDataUtility.DataAccess.Database.Table<CommonData.LoadOrder>().Any(d => d.LoadReceived == CommonData.LoadReceivedType.Full || d.LoadReceived == CommonData.LoadReceivedType.Partial))
                                        {
                                            var loadOrders = CommonDataUtility.DataAccess.Database.Table<CommonData.LoadOrder>().Where(item => (item.LoadReceived == CommonData.LoadReceivedType.Full || item.LoadReceived == CommonData.LoadReceivedType.Partial));
                                            foreach (CommonData.LoadOrder loadOrder in loadOrders)
                                            {
                                                var loadOrderDetails = CommonDataUtility.DataAccess.Database.Table<CommonData.LoadOrderDetail>().Where(item => item.OrderNumber == loadOrder.OrderNumber);
                                                foreach (CommonData.LoadOrderDetail loadOrderDetail in loadOrderDetails)
                                                {
                                                    if (loadOrderQuantities.ContainsKey(loadOrderDetail.ProductID))
                                                    {
                                                        loadOrderQuantities[loadOrderDetail.ProductID] += loadOrderDetail.Quantity;
                                                    }
                                                    else
                                                    {
                                                        loadOrderQuantities.Add(loadOrderDetail.ProductID, loadOrderDetail.Quantity);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    foreach (CommonData.TruckInventory data in dataList)
                                    {
                                        // Totals use the quantities after any load-reference
                                        // regrouping, so they match the printed lines.
                                        subTotalQty += data.QuantityChecker;
                                        subTotalBrknQty += data.BrokenQuantityChecker;

                                        // The display code is padded to 16 characters when
                                        // secondary codes are shown, otherwise to 6, and the unit
                                        // code is appended in brackets only when it is non-empty.
                                        // Code "123" becomes "123   " followed by the description.
                                        prodLine = data.Product.DisplayCode.PadRight((CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode) ? 16 : 6) +
                                            data.Product.Description + ((data.Product.UnitCode.Length > 0) ? " - [" + data.Product.UnitCode + "]" : "");

                                        if (((ReportingType == ReportType.AfternoonVerify) ||
                                             (ReportingType == ReportType.AfternoonChecker) ||
                                             (ReportingType == ReportType.AfternoonDriver)) &&
                                            (CommonDataUtility.DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles))
                                        {
                                            // The damaged quantity is padded to 11 and the unload
                                            // quantity to 10, matching the "Dmg Qty   Unload Qty"
                                            // header.
                                            keyVal = data.BrokenQuantityChecker.ToQuantityString(data.Product).PadLeft(11) + data.QuantityChecker.ToQuantityString(data.Product).PadLeft(10);
                                        }
                                        else
                                        {
                                            keyVal = data.QuantityChecker.ToQuantityString(data.Product);
                                        }

                                        // Appends the ordered amount, giving for example "12 of
                                        // 15". A product with no received orders shows "of 0".
                                        if (ReportingType == ReportType.MorningVerify && CommonDataUtility.DataAccess.HandheldClassSettings.IncludeLoadOrderQuantityOnCheckOutReport)
                                        {
                                            decimal loadOrderQty = loadOrderQuantities.ContainsKey(data.ProductID) ? loadOrderQuantities[data.ProductID] : 0;
                                            keyVal = keyVal + " of " + loadOrderQty.ToQuantityString(data.Product);
                                        }

                                        // With 32 characters per line, a 24-character product text
                                        // and a 5-character quantity need 30, so they share one
                                        // line and the quantity is padded to 7 to end at the
                                        // margin. A 28-character product text needs 34, so the
                                        // product wraps and the quantity follows right-aligned on
                                        // its own line.
                                        if (charsPerLine < prodLine.Length + keyVal.Length + 1)
                                        {
                                            /* Print product on first line and the quantity on second line */
                                            printer.PrintWrap(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, prodLine);
                                            printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Right, keyVal);
                                        }
                                        else
                                        {
                                            printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, prodLine + " " +
                                                keyVal.PadLeft(charsPerLine - prodLine.Length - 1));
                                        }
                                    }
                                }
                                else { printer.Print(BusinessLayer.Printer.Font.B, BusinessLayer.Printer.Justification.Left, "No Load"); }

                                if (gehReport) { printer.SeparatorLine(); }
                            }

                            // Uses the same condition as the column header, so the total lines up
                            // under the damaged and unload columns.
                            if (((ReportingType == ReportType.AfternoonVerify) ||
                                 (ReportingType == ReportType.AfternoonChecker) ||
                                 (ReportingType == ReportType.AfternoonDriver)) &&
                                (CommonDataUtility.DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles))
                            {	//afternoon reload print... print subtotal
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Right, "Total Quantity:  " + subTotalBrknQty.ToQuantityString().PadLeft(11) + subTotalQty.ToQuantityString().PadLeft(10));
                            }
                            else
                            {	//print total
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Right, "Total Quantity:  " + subTotalQty.ToQuantityString());
                            }


                            // Batch codes come from the transaction database for the same load
                            // type only, without the bay or reload filters. Rows sharing a Code
                            // collapse to one, which keeps the first row's product and load type
                            // and sums Quantity.
                            List<CommonData.TransactionInventoryBatchCode> list = CommonDataUtility.DataAccess.TransactionDatabase
                                .Table<CommonData.TransactionInventoryBatchCode>()
                                .Where(d => d.LoadType == TruckLoadType)
                                .OrderBy(data => data.Code)
                                .GroupBy(d => d.Code)
                                .Select(d => new CommonData.TransactionInventoryBatchCode
                                {
                                    Code = d.First().Code,
                                    LoadType = d.First().LoadType,
                                    ProductID = d.First().ProductID,
                                    Quantity = d.Sum(e => e.Quantity)
                                })
                                .OrderBy(d => d.ProductCode)
                                .ThenBy(d => d.Code)
                                .ToList();

                            if (list != null && list.Count > 0)
                            {
                                printer.NewLine();
                                // Three characters are held back from the line width before it is
                                // split 50/30/20. At 32 characters this leaves 29, so the widths
                                // are 14, 8 and 5. With secondary codes the quantity column must
                                // be at least 15, so it becomes 15 and the batch column shrinks by
                                // 7 to 7. Otherwise 8 already meets the minimum of 7.
                                int _decimals = 3;
                                int charPerLine = printer.GetCharactersPerLine(BusinessLayer.Printer.Font.A) - _decimals;
                                int[] columnWidth = { (int)(charPerLine * 0.5), (int)(charPerLine * 0.30), (int)(charPerLine * 0.20) };
                                int _correction = 0;
                                if (CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode)
                                {
                                    if (columnWidth[1] < 15)
                                    {
                                        _correction = 15 - columnWidth[1];
                                        columnWidth[1] = 15;
                                    }
                                }
                                else
                                {
                                    if (columnWidth[1] < 7)
                                    {
                                        _correction = 7 - columnWidth[1];
                                        columnWidth[1] = 7;
                                    }
                                }
                                columnWidth[0] -= _correction;

                                string lineData = printer.Column("Batch", BusinessLayer.Printer.Justification.Left, columnWidth[0], false) + " " + printer.Column("Qty", BusinessLayer.Printer.Justification.Right, columnWidth[1], false);
                                printer.Print(BusinessLayer.Printer.Font.B, BusinessLayer.Printer.Justification.Left, lineData);

                                // Because the list is ordered by ProductCode, each product's
                                // heading is printed once, just before its first batch line.
                                List<string> _productCodes = new List<string>();
                                foreach (CommonData.TransactionInventoryBatchCode batchCode in list)
                                {
                                    if (!_productCodes.Contains(batchCode.ProductCode))
                                    {
                                        printer.Print(BusinessLayer.Printer.Font.B, BusinessLayer.Printer.Justification.Left, batchCode.Product.DisplayCode.Trim() + " - " + batchCode.Product.Description);
                                        _productCodes.Add(batchCode.ProductCode);
                                    }

                                    // The batch code is indented three spaces under its product
                                    // heading.
                                    lineData = printer.Column("   " + batchCode.Code, BusinessLayer.Printer.Justification.Left, columnWidth[0], false) + " " + printer.Column(batchCode.Quantity.ToString(), BusinessLayer.Printer.Justification.Right, columnWidth[1], false);
                                    printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, lineData);
                                }
                            }

                            // Controlled by a handheld class setting. It reruns the total query,
                            // so the summary ignores bays and damaged quantities.
                            if (CommonDataUtility.DataAccess.HandheldClassSettings.PrintLoadSummaryReport)
                            {
                                printer.NewLine();
                                printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, "Summary");
                                printer.SeparatorLine();

                                List<CommonData.TruckInventory> totalDataList = CommonDataUtility.DataAccess.Database.Query<CommonData.TruckInventory>(getQueryTotalQuantity, totalArguments.ToArray());
                                // Here only the good quantity is checked, since the total query
                                // does not sum damaged quantities.
                                totalDataList = totalDataList.FindAll(data => data.QuantityChecker != 0).OrderBy(d => d.Product.Code).ToList();

                                if (useLoadReference)
                                {
                                    totalDataList = GetLoadReferenceQuantities(totalDataList);
                                }

                                if (totalDataList != null && totalDataList.Count > 0)
                                {
                                    string keyVal = "";
                                    string prodLine = "";
                                    // The summary lines use the same one-line-or-wrap rule as the
                                    // per-bay lines.
                                    int charsPerLine = printer.GetCharactersPerLine(BusinessLayer.Printer.Font.A);

                                    foreach (CommonData.TruckInventory data in totalDataList)
                                    {
                                        subTotalQty += data.QuantityChecker;
                                        prodLine = data.Product.DisplayCode.PadRight((CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode) ? 16 : 6) +
                                            data.Product.Description + ((data.Product.UnitCode.Length > 0) ? " - [" + data.Product.UnitCode + "]" : "");

                                        keyVal = data.QuantityChecker.ToQuantityString(data.Product);

                                        if (charsPerLine < prodLine.Length + keyVal.Length + 1)
                                        {
                                            /* Print product on first line and the quantity on second line */
                                            printer.PrintWrap(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, prodLine);
                                            printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Right, keyVal);
                                        }
                                        else
                                        {
                                            printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, prodLine + " " +
                                                keyVal.PadLeft(charsPerLine - prodLine.Length - 1));
                                        }
                                    }
                                }
                                else { printer.Print(BusinessLayer.Printer.Font.B, BusinessLayer.Printer.Justification.Left, "No Load"); }


                                printer.SeparatorLine();
                                printer.NewLine();
                            }

                            // The load request footer pads the driver label to 9 characters, so
                            // its colon lines up with "Company  : ". A longer label is printed as
                            // is.
                            if (ReportingType == ReportType.LoadRequest)
                            {
                                //print footer if load request
                                printer.SeparatorLine();
                                CommonData.Employee driver = CommonDataUtility.DataAccess.Database.Find<CommonData.Employee>(CommonDataUtility.DataAccess.TodaysRouteSettings.DriverEmployeeID);
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Company  : " + CommonDataUtility.DataAccess.BranchSettings.Name);
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, ((CommonDataUtility.DataAccess.HandheldClassSettings.DriverLabel.Length < 9) ? CommonDataUtility.DataAccess.HandheldClassSettings.DriverLabel.PadRight(9) : CommonDataUtility.DataAccess.HandheldClassSettings.DriverLabel) + ": " + driver.Name);
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Route    : " + CommonDataUtility.DataAccess.TodaysRouteSettings.RouteCode);
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Truck    : " + (truck == null ? "" : truck.Code));
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "End Mile : " + CommonDataUtility.DataAccess.TodaysRouteSettings.EndingMileage.ToString());
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Date     : " + SelviZa.Common.Utilities.DateHelper.CurrentTime.ToShortDateString());
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Time     : " + SelviZa.Common.Utilities.DateHelper.CurrentTime.ToLongTimeString());
                            }

                            //perform line feed and cut
                            printer.Eject();

                            /* Print Perpetual Inventory List */
                            if (TruckLoadType == DataEnum.TruckLoadType.ReturnStartingInventory)
                            {
                                //attach database
                                CommonDataUtility.DataAccess.Database.Execute("ATTACH DATABASE ? AS TransactionDB", CommonDataUtility.DataAccess.TransactionDatabaseFilePath);
                                // Reached only for ReturnStartingInventory loads, after the load
                                // report has been ejected. The statement runs while the
                                // transaction database is attached, which lets it read
                                // TransactionInvoiceDetail. TruckQty adds checker plus starting
                                // quantities of Morning and WrongDestination rows. It then
                                // subtracts the checker quantities of AfternoonStarting and Reload
                                // rows, and invoiced quantities other than free product lines and
                                // damaged-goods returns. StockQty is the ReturnStartingInventory
                                // checker count. Non-inventory products are excluded.
                                var _PerpetualInventoryQuery = "SELECT ProductID, Code, Description, SUM(TruckQty) AS TruckQty, SUM(StockQty) AS StockQty FROM";
                                _PerpetualInventoryQuery += "(SELECT a.ProductID, " + ((CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode) ? "b.AlternateProductCode" : "b.Code") + " AS Code, b.Description, SUM(a.QuantityChecker + a.QuantityStarting) AS TruckQty, 0 AS StockQty FROM TruckInventory a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct AND (LoadType == ? OR LoadType == ?) GROUP BY ProductID";
                                _PerpetualInventoryQuery += " UNION ALL ";
                                _PerpetualInventoryQuery += "SELECT a.ProductID, " + ((CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode) ? "b.AlternateProductCode" : "b.Code") + " AS Code, b.Description, (SUM(a.QuantityChecker) * -1) AS TruckQty, 0 AS StockQty FROM TruckInventory a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct AND (LoadType == ? OR LoadType == ?) GROUP BY ProductID";
                                _PerpetualInventoryQuery += " UNION ALL ";
                                _PerpetualInventoryQuery += "SELECT a.ProductID, " + ((CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode) ? "b.AlternateProductCode" : "b.Code") + " AS Code, b.Description, (SUM(a.Quantity) * -1) AS TruckQty, 0 AS StockQty FROM TransactionInvoiceDetail a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct AND a.Type <> " + ((int)DataEnum.LineItemType.FreeProduct).ToString();
                                _PerpetualInventoryQuery += " AND (a.ReturnCode is null OR NOT EXISTS(SELECT InventoryCode.Code From InventoryCode WHERE InventoryCode.Code = a.ReturnCode AND InventoryCode.DamagedGoods = 1)) GROUP BY ProductID";
                                _PerpetualInventoryQuery += " UNION ALL ";
                                _PerpetualInventoryQuery += "SELECT a.ProductID, " + ((CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode) ? "b.AlternateProductCode" : "b.Code") + " AS Code, b.Description, 0 AS TruckQty, SUM(a.QuantityChecker) AS StockQty FROM TruckInventory a LEFT JOIN Product b ON b.ID == a.ProductID WHERE NOT b.NonInventoryProduct AND (LoadType == ?) GROUP BY ProductID";
                                _PerpetualInventoryQuery += ") GROUP BY ProductID";
                                // The five arguments fill the placeholders in order: two for the
                                // first part, two for the second, one for the last. The outer
                                // GROUP BY sums the four parts per product. With 20+5 loaded, 3
                                // subtracted and 10 invoiced, TruckQty is 12; a stock count of 11
                                // prints a variance of -1.
                                var _PerpetualInventoryResult = CommonDataUtility.DataAccess.Database.Query<PrintLoadReport.PerpetualInventoryData>(
                                    _PerpetualInventoryQuery,
                                    new object[] { DataEnum.TruckLoadType.Morning, DataEnum.TruckLoadType.WrongDestination, DataEnum.TruckLoadType.AfternoonStarting, DataEnum.TruckLoadType.Reload, DataEnum.TruckLoadType.ReturnStartingInventory });
                                //detach database
                                CommonDataUtility.DataAccess.Database.Execute("DETACH DATABASE TransactionDB");

                                //print Perpetual Inventory
                                printer.Print(BusinessLayer.Printer.Font.N, BusinessLayer.Printer.Justification.Center, "Perpetual Inventory");
                                printer.NewLine();
                                int _otherColumnWidth = 0;
                                string prodLine = "";
                                // The wide layout is used only when font B fits more than 50
                                // characters and secondary codes are off. Code and description
                                // take fixed widths of 8 and 17, and the rest is split three ways,
                                // so 64 characters give columns of 13. Otherwise the code and
                                // description go on their own line and the full width is split
                                // into thirds, so 32 characters give 10.
                                bool _hasTooManyCharactersPerLine = printer.GetCharactersPerLine(BusinessLayer.Printer.Font.B) > 50 && !CommonDataUtility.DataAccess.BranchSettings.ShowSecondaryProductCode;
                                if (_hasTooManyCharactersPerLine)
                                {
                                    _otherColumnWidth = (printer.GetCharactersPerLine(BusinessLayer.Printer.Font.B) - 25) / 3;
                                    prodLine = printer.Column("Code", BusinessLayer.Printer.Justification.Left, 8, false) +
                                                       printer.Column("Description", BusinessLayer.Printer.Justification.Left, 17, false) +
                                                       printer.Column("On Truck", BusinessLayer.Printer.Justification.Center, _otherColumnWidth, false) +
                                                       printer.Column("Stock Qty", BusinessLayer.Printer.Justification.Center, _otherColumnWidth, false) +
                                                       printer.Column("Variance", BusinessLayer.Printer.Justification.Center, _otherColumnWidth, false);
                                }
                                else
                                {
                                    printer.Print(BusinessLayer.Printer.Font.B, BusinessLayer.Printer.Justification.Left, "[Code] Description");
                                    _otherColumnWidth = (printer.GetCharactersPerLine(BusinessLayer.Printer.Font.B) - 1) / 3;
                                    prodLine = printer.Column("On Truck", BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false) +
                                                       printer.Column("Stock Qty", BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false) +
                                                       printer.Column("Variance", BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false);
                                }
                                printer.Print(BusinessLayer.Printer.Font.B, BusinessLayer.Printer.Justification.Left, prodLine);
                                printer.SeparatorLine();
                                // Rows are printed in code order. With no rows, only the header
                                // and separators appear before the footer.
                                if (_PerpetualInventoryResult.Count > 0)
                                {
                                    foreach (var _perpetualInventory in _PerpetualInventoryResult.OrderBy(d => d.Code))
                                    {
                                        if (_hasTooManyCharactersPerLine)
                                        {
                                            prodLine = printer.Column("[" + _perpetualInventory.Code + "] ", BusinessLayer.Printer.Justification.Left, 8, false) +
                                             printer.Column(_perpetualInventory.Description, BusinessLayer.Printer.Justification.Center, 17, false) +
                                             printer.Column(_perpetualInventory.TruckQty.ToQuantityString(_perpetualInventory.ProductID), BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false) +
                                             printer.Column(_perpetualInventory.StockQty.ToQuantityString(_perpetualInventory.ProductID), BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false) +
                                             printer.Column((_perpetualInventory.StockQty - _perpetualInventory.TruckQty).ToQuantityString(_perpetualInventory.ProductID), BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false);
                                        }
                                        else
                                        {
                                            printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "[" + _perpetualInventory.Code + "] " + _perpetualInventory.Description);
                                            prodLine = printer.Column(_perpetualInventory.TruckQty.ToQuantityString(_perpetualInventory.ProductID), BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false) +
                                               printer.Column(_perpetualInventory.StockQty.ToQuantityString(_perpetualInventory.ProductID), BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false) +
                                               printer.Column((_perpetualInventory.StockQty - _perpetualInventory.TruckQty).ToQuantityString(_perpetualInventory.ProductID), BusinessLayer.Printer.Justification.Right, _otherColumnWidth, false);
                                        }

                                        printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, prodLine);
                                    }
                                }
                                printer.SeparatorLine();

                                //print footer
                                var driver = CommonDataUtility.DataAccess.Database.Find<CommonData.Employee>(CommonDataUtility.DataAccess.TodaysRouteSettings.DriverEmployeeID);
                                // This footer pads the driver label to 7 characters to line up
                                // with "Company: ", and shows DisplayRoute rather than RouteCode.
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Company: " + CommonDataUtility.DataAccess.BranchSettings.Name);
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, ((CommonDataUtility.DataAccess.HandheldClassSettings.DriverLabel.Length < 7) ? CommonDataUtility.DataAccess.HandheldClassSettings.DriverLabel.PadRight(7) : CommonDataUtility.DataAccess.HandheldClassSettings.DriverLabel) + ": " + driver.Name);
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Route  : " + CommonDataUtility.DataAccess.TodaysRouteSettings.DisplayRoute);
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Truck  : " + (truck == null ? "" : truck.Code));
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Date   : " + SelviZa.Common.Utilities.DateHelper.CurrentTime.ToShortDateString());
                                printer.Print(BusinessLayer.Printer.Font.A, BusinessLayer.Printer.Justification.Left, "Time   : " + SelviZa.Common.Utilities.DateHelper.CurrentTime.ToLongTimeString());
                                //perform line feed and cut
                                printer.Eject();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and not rethrown, so the caller gets no signal. Copies
                    // after the failing point are not printed.
                    logging.Error(DataEnum.LoggingType.Exception, "Error printing Load Report!", ex);
                }
                finally
                {
                    // Runs even when Open returned false, and then waits 300 ms before Print
                    // returns.
                    printer.Close();
                    Thread.Sleep(300);
                }
            }
        }

        /// <summary>
        /// Builds a new list keyed by product. Each input row asks its product for a LoadReference
        /// and adds the reference quantities to the row for the reference product, creating that
        /// row when it is missing. Output order is first appearance, not re-sorted. If a row
        /// reports 2 of product B and 4 remaining of A, the result holds B with 2 and a separate A
        /// row with 4.
        /// </summary>
        public static List<CommonData.TruckInventory> GetLoadReferenceQuantities(List<CommonData.TruckInventory> truckInventoryList)
        {
            List<CommonData.TruckInventory> list = new List<CommonData.TruckInventory>();
            for (int i = 0; i < truckInventoryList.Count; i++)
            {
                CommonData.TruckInventory truckInventory = truckInventoryList[i];
                CommonData.LoadReference loadReference = truckInventory.Product.GetLoadReference(truckInventory);

                // A linear search over the output so far, so rows mapping to the same product are
                // merged.
                CommonData.TruckInventory item = list.Where(d => d.Product.ID == loadReference.LoadReferenceProduct.ID).FirstOrDefault();
                if (item == null)
                {
                    // When the reference product is the row's own product, the input row object
                    // itself is added rather than a copy. It keeps its own quantities, and later
                    // merges change that object. A new row takes Bay and load type from the first
                    // row that contributed.
                    list.Add(!loadReference.OriginalProduct.ID.Equals(loadReference.LoadReferenceProduct.ID)
                        ? new CommonData.TruckInventory
                        {
                            Bay = truckInventory.Bay,
                            BrokenQuantityChecker = loadReference.LoadReferenceBrokenQuantity,
                            BrokenQuantityDriver = loadReference.LoadReferenceBrokenQuantity,
                            LoadType = truckInventory.LoadType,
                            Product = loadReference.LoadReferenceProduct,
                            ProductCode = loadReference.LoadReferenceProduct.Code,
                            QuantityChecker = loadReference.LoadReferenceQuantity,
                            QuantityDriver = loadReference.LoadReferenceQuantity,
                            QuantityStarting = loadReference.LoadReferenceStartingQuantity,
                            TruckInventoryReloadID = truckInventory.TruckInventoryReloadID,
                        }
                        : truckInventory);
                }
                else
                {
                    // Merging adds good and damaged quantities to both the checker and driver
                    // fields. The starting quantity is only set when a row is created.
                    item.QuantityChecker += loadReference.LoadReferenceQuantity;
                    item.QuantityDriver += loadReference.LoadReferenceQuantity;
                    item.BrokenQuantityChecker += loadReference.LoadReferenceBrokenQuantity;
                    item.BrokenQuantityDriver += loadReference.LoadReferenceBrokenQuantity;
                }

                // Any leftover original-product quantity gets its own row under the original
                // product, merged the same way.
                if (loadReference.OriginalProductRemainingQuantity != 0 || loadReference.OriginalProductRemainingStartingQuantity != 0 || loadReference.OriginalProductRemainingBrokenQuantity != 0)
                {
                    item = list.Where(d => d.Product.ID == loadReference.OriginalProduct.ID).FirstOrDefault();
                    if (item == null)
                    {
                        list.Add(new CommonData.TruckInventory
                        {
                            Bay = truckInventory.Bay,
                            BrokenQuantityChecker = loadReference.OriginalProductRemainingBrokenQuantity,
                            BrokenQuantityDriver = loadReference.OriginalProductRemainingBrokenQuantity,
                            LoadType = truckInventory.LoadType,
                            Product = loadReference.OriginalProduct,
                            ProductCode = loadReference.OriginalProduct.Code,
                            QuantityChecker = loadReference.OriginalProductRemainingQuantity,
                            QuantityDriver = loadReference.OriginalProductRemainingQuantity,
                            QuantityStarting = loadReference.OriginalProductRemainingStartingQuantity,
                            TruckInventoryReloadID = truckInventory.TruckInventoryReloadID,
                        });
                    }
                    else
                    {
                        item.QuantityChecker += loadReference.OriginalProductRemainingQuantity;
                        item.QuantityDriver += loadReference.OriginalProductRemainingQuantity;
                        item.BrokenQuantityChecker += loadReference.OriginalProductRemainingBrokenQuantity;
                        item.BrokenQuantityDriver += loadReference.OriginalProductRemainingBrokenQuantity;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Passes the cancel request to the printer if one has been created; otherwise it does
        /// nothing.
        /// </summary>
        public void CancelPrinting()
        {
            if (printer != null) { printer.CancelPrinting(); }
        }

        /// <summary>
        /// Returns whether the existing printer reloaded its settings, or false when CreatePrinter
        /// has not run.
        /// </summary>
        public bool LoadPrinter(object printingForm)
        {
            bool status = false;

            if (printer != null)
            {
                status = (printer.ReloadSettings());
            }

            return status;
        }
        #endregion
    }
}
