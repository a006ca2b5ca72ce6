/*
 * Describes the working day of a route as one sqlite-net row, TodaysRoute, together with smaller
 * tables for driver assistants and equipment loads. The driver's employee ID and initials are
 * cached in private fields and, while empty, filled by querying the TodaysRoute table itself.
 * Completed is computed on each read from the ScheduledStop table and is not stored. Android
 * permission flags are tagged with PermissionAttribuite, so each one carries its permission
 * string. EquipmentLoad builds on Transaction and counts as verified only after both driver and
 * checker confirm.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Specifies the Android application permission which is required by this component.
    /// </summary>
    public class PermissionAttribuite : Attribute
    {
        /// <summary>
        /// The constructor sets this once, and Permission exposes it read-only.
        /// </summary>
        private String permission;
        public PermissionAttribuite(String permission)
        {
            this.permission = permission;
        }
        public String Permission
        {
            get { return permission; }
        }
    }
    /// <summary>
    /// Most members are plain columns. DriverEmployeeID, DriverEmployeeInitials and Completed run
    /// database queries from their getters, so they need DataAccess.Database to be open to give
    /// real values.
    /// </summary>
    public class TodaysRoute : IData
    {
        /// <summary>
        /// Zero means not yet known; the DriverEmployeeID getter treats it as the signal to query.
        /// </summary>
        private long driverEmployeeId = 0;

        /// <summary>
        /// These are public fields rather than properties, so sqlite-net does not map them to
        /// columns; they start at DateTime.MinValue.
        /// </summary>
        public DateTime ReloadOutTime = new DateTime();
        public DateTime ReloadInTime = new DateTime();

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long RouteMasterID { get; set; }

        /// <summary>
        /// Initializers only apply to objects created in code; when sqlite-net reads a row, the
        /// column values overwrite them, NULL included.
        /// </summary>
        public string TruckNumber { get; set; } = "";

        public string TrailerNumber { get; set; } = "";

        /// <summary>
        /// Nullable, so a route with no truck or trailer stores NULL rather than 0.
        /// </summary>
        public long? TruckID { get; set; }

        public long? TrailerTruckID { get; set; }

        public DateTime DeliveryDate { get; set; }

        public DateTime? LoadOrderDate { get; set; }

        public decimal StartLatitude { get; set; }

        public decimal StartLongitude { get; set; }

        public decimal EndLatitude { get; set; }

        public decimal EndLongitude { get; set; }

        /// <summary>
        /// A mapped column whose getter falls back to the database. While the cached value is 0 and
        /// a database is open, it reads DriverEmployeeID from whichever TodaysRoute row the query
        /// returns first. A result of 0 or a failed query leaves the cache at 0, so the next read
        /// queries again.
        /// </summary>
        public long DriverEmployeeID
        {
            get
            {
                if (driverEmployeeId == 0 && DataAccess.Database != null)
                {
                    try
                    {
                        driverEmployeeId = DataAccess.Database.ExecuteScalar<long>("select DriverEmployeeID from TodaysRoute limit 1");
                    }catch(Exception ex)
                    {
                        // The failure is logged without rethrowing, and the getter still returns
                        // the cached value, which is 0 at this point.
                        SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.Create, "Error getting proper driver id: " + driverEmployeeId, ex, false);
                    }                   
                }
                return driverEmployeeId;
            }
            set
            {
                // Values of 0 or below are ignored, so once a positive ID is cached this setter
                // cannot clear it. A row loaded with 0 also leaves the lazy lookup armed.
                if (value > 0)
                {
                    driverEmployeeId = value;
                }
            }
        }

        private string driverEmployeeInitials = "";
        public string DriverEmployeeInitials
        {
            get
            {
                // Blank or whitespace initials trigger a lookup of the first row's
                // DriverEmployeeInitials, aliased to Data so it lands in Projection.Data.
                if (String.IsNullOrWhiteSpace(driverEmployeeInitials) && DataAccess.Database != null)
                {
                    try
                    {
                        Projection projection = DataAccess.Database.Query<Projection>("select DriverEmployeeInitials AS Data from TodaysRoute").FirstOrDefault(); ;
                        // With no rows, FirstOrDefault gives null, so this throws; the catch logs
                        // it and the initials stay empty for the next read to try again.
                        driverEmployeeInitials = projection.Data;
                    }catch(Exception ex)
                    {
                        Logging.SetupLogging().Error(SelviZa.Data.Enum.LoggingType.Create, "Error getting proper driver initials: " + driverEmployeeInitials, ex, false);
                    }                  
                }
                return driverEmployeeInitials;
            }
            set
            {
                // Null or whitespace values are ignored, keeping any initials already cached.
                if (!String.IsNullOrWhiteSpace(value))
                {
                    driverEmployeeInitials = value;
                }
            }
        }

        /// <summary>
        /// Stored as a blob column; no size limit is applied here.
        /// </summary>
        public byte[] DriverSignature { get; set; }

        public long CheckerEmployeeID { get; set; }

        public long CheckerAfternoonEmployeeID { get; set; }

        public string CheckerEmployeeInitials { get; set; } = "";

        public string CheckerAfternoonEmployeeInitials { get; set; } = "";

        public int ControlNumber { get; set; }

        public int StartingMileage { get; set; }

        public int EndingMileage { get; set; }

        public int FirstStopMileage { get; set; }

        public int LastStopMileage { get; set; }

        public string RouteCode { get; set; } = "";

        public string MorningWarehouse { get; set; } = "";

        public string AfternoonWarehouse { get; set; } = "";

        public string MorningPartsWarehouse { get; set; } = "";

        public string AfternoonPartsWarehouse { get; set; } = "";

        public string Version { get; set; } = "";

        public string DisplayRoute { get; set; } = "";

        /// <summary>
        /// Nullable times default to null, so an unset start or end is stored as NULL, not
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? StartTime1 { get; set; } = null;

        public DateTime? StartTime2 { get; set; } = null;

        public DateTime? EndTime1 { get; set; } = null;

        public DateTime? EndTime2 { get; set; } = null;

        public string TripGuid { get; set; } = "";

        public bool CheckOutVerified { get; set; }

        public bool CheckInVerified { get; set; }

        public bool TakeInventoryPrinted { get; set; }

        public bool MileageEntered { get; set; }

        public long StartingInvoiceNumber { get; set; }

        public long InvoiceQuantity { get; set; }

        public long NextInvoiceNumber { get; set; }

        public string ShiftUnitId { get; set; } = "";
        public byte[] SignatureMorningDriver { get; set; }

        public byte[] SignatureReloadOutDriver { get; set; }

        public byte[] SignatureReloadInDriver { get; set; }

        public byte[] SignatureAfternoonDriver { get; set; }

        public byte[] SignatureMorningChecker { get; set; }

        public byte[] SignatureReloadOutChecker { get; set; }

        public byte[] SignatureReloadInChecker { get; set; }

        public byte[] SignatureAfternoonChecker { get; set; }

        public byte[] SignatureMorningVehicleInspection { get; set; } = null;

        public byte[] SignatureAfternoonVehicleInspection { get; set; } = null;

        public byte[] SignaturePostReceipt { get; set; }

        public Guid Guid { get; set; }

        public int PrintWidth { get; set; }

        public string NoteMorningChecker { get; set; } = "";

        public string NoteReloadOutChecker { get; set; } = "";

        public string NoteReloadInChecker { get; set; } = "";

        public string NoteAfternoonChecker { get; set; } = "";

        public DateTime CheckOutTime { get; set; }

        public DateTime CheckInTime { get; set; }

        public bool MorningVehicleInspection { get; set; }

        public bool PrintMorningVehicleInspection { get; set; }

        public bool AfternoonVehicleInspection { get; set; }

        public bool PrintAfternoonVehicleInspection { get; set; }

        public DateTime PackagePlanBillingDateFrom { get; set; }
        public DateTime PackagePlanBillingDateTo { get; set; }

        public int ReloadMileage { get; set; }

        public int NewCustomerCount { get; set; }

        public decimal ExchangeRate { get; set; }

        public decimal TripNumber { get; set; }

        public bool Uploaded { get; set; } = false;

        public string TimeZone { get; set; } = "";

        public string DeviceID { get; set; } = "";

        public string DeviceType { get; set; } = "";

        public bool StopsFilteredByLoadOrder { get; set; } = false;

        public bool DriverLoad { get; set; } = false;

        public bool CheckerLoad { get; set; } = false;

        public bool DriverUnload { get; set; } = false;

        public bool CheckerUnload { get; set; } = false;

        public bool DayEndReportsPrinted { get; set; } = false;

        public bool IsMango { get; set; } = false;

        public bool AddedOnTruckProductsToUnload { get; set; } = false;

        public DateTime? FirstLogin { get; set; }

        public DateTime? LastLogOut { get; set; }

        public DateTime? ShiftStart { get; set; }

        public DateTime? ShiftFinish { get; set; }

        public decimal ShiftNet { get; set; }

        public decimal ShiftGross { get; set; }

        public decimal ShiftTotalNet { get; set; }

        public decimal ShiftTotalGross { get; set; }

        public int ShiftDeliveries { get; set; }

        public int ShiftInvoicedDeliveries { get; set; }

        public decimal ShiftInvoicedTotalNet { get; set; }

        public decimal ShiftCreepTestTotalNet { get; set; }

        public int ShiftCreepTestCount { get; set; }

        public int ShiftTransferCount { get; set; }

        public decimal ShiftTransferTotalNet { get; set; }

        public bool ShiftPrintComplete { get; set; } = false;

        public DateTime? LastSequenceCheck { get; set; }

        public int DeviceAndroidAPI { get; set; }

        /// <summary>
        /// Required for coarse GPS position in signature location.
        /// </summary>
        [PermissionAttribuite(global::Android.Manifest.Permission.AccessCoarseLocation)]
        public Boolean Pemission_AccessCoarseLocation { get; set; }

        /// <summary>
        /// Required for fine GPS position in signature location.
        /// </summary>
        [PermissionAttribuite(global::Android.Manifest.Permission.AccessFineLocation)]
        public Boolean Pemission_AccessFineLocation { get; set; }

        /// <summary>
        /// Required for storing photos on the device.
        /// </summary>
        [PermissionAttribuite(global::Android.Manifest.Permission.ReadExternalStorage)]
        public Boolean Pemission_ReadExternalStorage { get; set; }

        /// <summary>
        /// Required for storing photos on the device.
        /// </summary>
        [PermissionAttribuite(global::Android.Manifest.Permission.WriteExternalStorage)]
        public Boolean Pemission_WriteExternalStorage { get; set; }

        /// <summary>
        /// Required for taking photos with the device camera.
        /// </summary>
        [PermissionAttribuite(global::Android.Manifest.Permission.Camera)]
        public Boolean Pemission_Camera { get; set; }
    
        /// <summary>
        /// Required for today's tank inventory counts.
        /// </summary>
        [PermissionAttribuite(global::Android.Manifest.Permission.ReadPhoneState)]
        public Boolean Pemission_ReadPhoneState { get; set; }

        /// <summary>
        /// [Ignore] keeps this computed value out of the table; it is recalculated on every read.
        /// </summary>
        [Ignore]
        public Boolean Completed
        {
            get
            {
                // With no open database the result stays false.
                bool result = false;

                if (DataAccess.Database != null)
                {
                    // This branch loads every ScheduledStop into memory and drops those whose load
                    // order LoadOrder.Received reports as not received. A pending stop without a
                    // received load order therefore does not hold the route open.
                    if (DataAccess.HandheldClassSettings.FilterStopsByLoadOrdersReceived)
                    {
                        List<ScheduledStop> stops = DataAccess.Database.Table<ScheduledStop>().ToList();
                        stops.RemoveAll(d => LoadOrder.Received(d.LoadOrderNumber) == false);
                        // The route is complete when no remaining stop is still open, meaning it
                        // has no invoice header, is not a Skip calendar entry and is not deleted.
                        // For example, stops that are all invoiced, skipped or deleted give true,
                        // while one uninvoiced regular stop gives false.
                        result = stops.Any(d => d.TransactionInvoiceHeaderID == null &&
                                                   d.CalendarType != CalendarType.Skip && d.Deleted == false) == false;
                    }
                    else
                    {
                        // Without the filter the same test runs in the database. Find returns the
                        // first matching stop or null, so null means nothing is left.
                        result = DataAccess.Database.Find<ScheduledStop>(row => row.TransactionInvoiceHeaderID == null && row.CalendarType != CalendarType.Skip &&
                                                      row.Deleted == false) == null;

                    }
                }

                return result;
            }
        }

        public bool InventoryUpload { get; set; }

        public bool RMLiveUpload { get; set; }

    }

    /// <summary>
    /// A table that holds only employee initials, one row each.
    /// </summary>
    public class TodaysRouteDriverAssistants : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public string EmployeeInitials { get; set; } = "";
    }

    /// <summary>
    /// Adds its own auto-increment ID to whatever Transaction provides, along with nullable
    /// equipment and type references, a status, and the driver and checker confirmations.
    /// </summary>
    public class EquipmentLoad : Transaction, IData
    {

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; } = 0;

        public long? EquipmentID { get; set; }

        public string SerialNumber { get; set; }

        public string EquipmentTypeDescription { get; set; }

        public long? EquipmentTypeID { get; set; }

        public EquipmentLoadStatus Status { get; set; }

        //this is driver confirmation that item is on truck
        public bool Driver { get; set; } = false;

        //this is checkers confirmation that the item is properly stowed on truck
        public bool Checker { get; set; } = false;

        /// <summary>
        /// Nullable, so an item tied to no customer stop stores NULL.
        /// </summary>
        public long? CustomerStopID { get; set; }

        public bool Transferred { get; set; }

        /// <summary>
        /// Computed and not stored: true only when both Driver and Checker are true.
        /// </summary>
        [Ignore]
        public bool Verified { get { return this.Driver && this.Checker; } }
    }

    /// <summary>
    /// Adds no members. sqlite-net names a table after its class by default, so these rows live in
    /// a separate table with the same columns as EquipmentLoad.
    /// </summary>
    public class TransactionEquipmentLoad : EquipmentLoad
    {

    }
}
