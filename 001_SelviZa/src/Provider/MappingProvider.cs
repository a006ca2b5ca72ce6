/*
 * Serves read-only map data to other apps through an Android content provider: Query matches the
 * URI to one of five codes and sends it to a builder that returns a MatrixCursor. Scheduled stops,
 * customer stops and selected off-route stops are each filled into a MappingCustomerStop, and
 * truck rows come from TruckLocation objects. The writable properties of these types are read by
 * reflection once, at type load, and supply both the cursor's column names and the order of each
 * row's values. JavaObject turns every value into a Java object, because a MatrixCursor row needs
 * them. Insert, Update, Delete and GetType all throw, so callers can only query.
 */
using System;
using Android.Net;
using Android.Content;
using Android.Database;
using Java.Lang;
using System.Linq;
using System.Reflection;
using SelviZa.Presentation;
using SelviZa.Data;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using Double = Java.Lang.Double;
using Exception = System.Exception;
using Integer = Java.Lang.Integer;
using String = Java.Lang.String;
using Uri = Android.Net.Uri;
using static SelviZa.Common.DataLayer.Data.Mapping;

namespace SelviZa.Provider
{
    /// <summary>
    /// Exported to other apps, but reads and writes each need their own named permission; with no
    /// writable operations, only the read permission matters in practice.
    /// </summary>
    [ContentProvider(new string[] { "com.priredex.mango.mobile" }, Exported = true, ReadPermission = "com.priredex.mango.mobile.READ_MAPPING", WritePermission = "com.priredex.mango.mobile.WRITE_MAPPING")]
    internal class MappingProvider : ContentProvider
    {
        static UriMatcher uriMatcher = BuildUriMatcher();
        // Column order for every customer-stop cursor; row values are built by walking this same
        // array, so names and values stay aligned.
        static readonly PropertyInfo[] customerStopProperties = typeof(SelviZa.Common.DataLayer.Data.MappingCustomerStop).GetProperties().Where(d => d.CanWrite).ToArray();
        static readonly string[] customerStopPropertyNames = customerStopProperties.Select(d => d.Name).ToArray();
        static readonly PropertyInfo[] truckLocationProperties = typeof(SelviZa.Data.Data.TruckLocation).GetProperties().Where(d => d.CanWrite).ToArray();
        static readonly string[] truckLocationPropertyNames = truckLocationProperties.Select(d => d.Name).ToArray();

        static UriMatcher BuildUriMatcher()
        {
            // Any URI not listed here matches NoMatch, and Query turns that into an
            // IllegalArgumentException.
            var result = new UriMatcher(UriMatcher.NoMatch);
            result.AddURI("com.priredex.mango.mobile", "Mapping/ScheduledStop", GET_ALL_SCHEDULED_STOPS);
            result.AddURI("com.priredex.mango.mobile", "Mapping/Truck", GET_ALL_TRUCKS);
            result.AddURI("com.priredex.mango.mobile", "Mapping/CustomerStop", GET_ALL_CUSTOMER_STOPS);
            result.AddURI("com.priredex.mango.mobile", "Mapping/SelectedOffRoute", GET_SELECTED_OFF_ROUTE);
            result.AddURI("com.priredex.mango.mobile", "Mapping/LicenseInfo", GET_LICENSE_INFO);
            return result;
        }

        // These codes are constants, so BuildUriMatcher can use them in the static initializer
        // above even though they are declared after it.
        const int GET_ALL_SCHEDULED_STOPS = 0;
        const int GET_ALL_TRUCKS = 1;
        const int GET_ALL_CUSTOMER_STOPS = 2;
        const int GET_SELECTED_OFF_ROUTE = 3;
        const int GET_LICENSE_INFO = 4;

        public override int Delete(Uri uri, string selection, string[] selectionArgs)
        {
            throw new NotSupportedException();
        }

        public override string GetType(Uri uri)
        {
            throw new NotSupportedException();
        }

        public override Uri Insert(Uri uri, ContentValues values)
        {
            throw new NotSupportedException();
        }

        // Nothing is loaded at creation; each query reads the database or settings when it runs.
        public override bool OnCreate()
        {
            return true;
        }

        // Projection, selection and sortOrder are ignored; selectionArgs is read only for customer
        // stops.
        public override ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            switch (uriMatcher.Match(uri))
            {
                case GET_ALL_SCHEDULED_STOPS:
                    return GetScheduledStops();
                case GET_ALL_TRUCKS:
                    return GetTrucks();
                case GET_ALL_CUSTOMER_STOPS:
                    {
                        // Defaults hold when fewer than two args are given: every stop type and no
                        // level filter.
                        var keepFullOnly = false;
                        var minAlarm = 1;
                        if (selectionArgs != null && selectionArgs.Length >= 2)
                        {
                            keepFullOnly = selectionArgs[0] == "1";
                            // A value that does not parse leaves minAlarm at 0, which
                            // GetCustomerStops treats like any value other than 1 or 2, that is,
                            // as the critical-level filter.
                            int.TryParse(selectionArgs[1], out minAlarm);
                        }

                        return GetCustomerStops(keepFullOnly, minAlarm);
                    }
                case GET_SELECTED_OFF_ROUTE:
                    {
                        return GetSelectedOffRoute();
                    }
                case GET_LICENSE_INFO:
                    {
                        return GetLicenseInfo();
                    }
                default:
                    throw new Java.Lang.IllegalArgumentException("Unknown Uri: " + uri);
            }
        }

        // Builds one row per scheduled stop that is not deleted, in sequence order, using the
        // delivery order's coordinates when it has them and otherwise the customer stop's. A stop
        // with no usable coordinates in either place produces no row.
        ICursor GetScheduledStops()
        {

            var result = new MatrixCursor(customerStopPropertyNames);

            var scheduledStops = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<SelviZa.Common.DataLayer.Data.ScheduledStop>().Where(d => !d.Deleted).OrderBy(d => d.SequenceNumber).ToList();

            foreach (var stop in scheduledStops)
            {
                var foundStopLocation = false;

                var customerStop = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<SelviZa.Common.DataLayer.Data.CustomerStop>(stop.CustomerStopID);
                // On-hand quantity is the sum of every deposit for the stop; with no deposits the
                // sum is 0.
                var onHandQuantity = (double)SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<SelviZa.Common.DataLayer.Data.CustomerDeposit>().Where(data => data.CustomerStopID == stop.CustomerStopID).Sum(d => d.Quantity);
                // Only equipment with a positive capacity counts toward monitoring, alarms and
                // total capacity.
                var monitorEquipments = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<SelviZa.Common.DataLayer.Data.Equipment>().Where(d => d.CustomerStopID == stop.CustomerStopID && d.Capacity > 0).ToList();


                if (stop.DeliveryOrderID.HasValue)
                {
                    var deliveryOrder = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<SelviZa.Common.DataLayer.Data.DeliveryOrder>(stop.DeliveryOrderID.Value);

                    // A latitude or longitude of exactly 0 counts as missing, so the code falls
                    // back to the customer stop's coordinates.
                    if (deliveryOrder?.Latitude != null && deliveryOrder.Longitude != null && deliveryOrder.Latitude.Value != 0.0 && deliveryOrder.Longitude.Value != 0.0)
                    {
                        // A skipped stop is shown as serviced. When the customer stop has a
                        // LowLevel, it gives both alarms, with critical at 40 percent: a LowLevel
                        // of 50 gives AlarmLow 50 and AlarmCritical 20. Otherwise the lowest alarm
                        // values across the monitor equipment are used.
                        var customerStopMetadata = new SelviZa.Common.DataLayer.Data.MappingCustomerStop
                        {
                            ScheduledStopId = stop.ID,
                            CustomerName = deliveryOrder.Name,
                            CustomerAddress = deliveryOrder.Address1,
                            Latitude = deliveryOrder.Latitude.Value,
                            Longitude = deliveryOrder.Longitude.Value,
                            Serviced = stop.Serviced || stop.Skipped,
                            CustomerCityStateZip = deliveryOrder.CityStateZIP,
                            OnHandQuantity = onHandQuantity,
                            StopColor = stop.DisplayColor.ToArgb(),
                            PercentFull = customerStop?.CurrentLevel ?? 0,
                            Monitored = monitorEquipments.Any(d => d.PercentFullRecordDate.HasValue),
                            AlarmLow = customerStop?.LowLevel > 0 ? customerStop.LowLevel : (monitorEquipments.Any() ? monitorEquipments.Min(d => d.AlarmLow) : 0),
                            AlarmCritical = customerStop?.LowLevel > 0 ? (int)((decimal)customerStop.LowLevel * 0.4M) : (monitorEquipments.Any() ? monitorEquipments.Min(d => d.AlarmCritical) : 0),
                            Capacity = monitorEquipments.Any() ? monitorEquipments.Sum(d => d.Capacity) : 0
                        };

                        // Values are read in the same order as customerStopPropertyNames, so each
                        // lands in its own column.
                        result.AddRow(customerStopProperties.Select(d => d.GetValue(customerStopMetadata)).ToArray().Select(JavaObject).ToArray());

                        foundStopLocation = true;
                    }
                }

                if (!foundStopLocation)
                {
                    // Customer-stop coordinates are stored as text. Blank text is skipped here,
                    // and text that does not parse becomes 0 and is rejected below.
                    if (customerStop != null && !string.IsNullOrWhiteSpace(customerStop.Latitude) && !string.IsNullOrWhiteSpace(customerStop.Longitude))
                    {
                        var lat = 0D;
                        double.TryParse(customerStop.Latitude, out lat);

                        var lng = 0D;
                        double.TryParse(customerStop.Longitude, out lng);

                        if (lat != 0 && lng != 0)
                        {
                            var customerStopMetadata = new SelviZa.Common.DataLayer.Data.MappingCustomerStop
                            {
                                ScheduledStopId = stop.ID,
                                CustomerName = customerStop.Name,
                                CustomerAddress = customerStop.Address1,
                                Latitude = lat,
                                Longitude = lng,
                                Serviced = stop.Serviced || stop.Skipped,
                                CustomerCityStateZip = customerStop.City + ", " + customerStop.State + " " + customerStop.ZIP,
                                OnHandQuantity = onHandQuantity,
                                StopColor = stop.DisplayColor.ToArgb(),
                                PercentFull = customerStop.CurrentLevel,
                                Monitored = monitorEquipments.Any(d => d.PercentFullRecordDate.HasValue),
                                AlarmLow = customerStop.LowLevel > 0 ? customerStop.LowLevel : (monitorEquipments.Any() ? monitorEquipments.Min(d => d.AlarmLow) : 0),
                                AlarmCritical = customerStop.LowLevel > 0 ? (int)((decimal)customerStop.LowLevel * 0.4M) : (monitorEquipments.Any() ? monitorEquipments.Min(d => d.AlarmCritical) : 0),
                                Capacity = monitorEquipments.Any() ? monitorEquipments.Sum(d => d.Capacity) : 0
                            };

                            result.AddRow(customerStopProperties.Select(d => d.GetValue(customerStopMetadata)).ToArray().Select(JavaObject).ToArray());
                        }
                    }
                }

            }

            return result;
        }

        // Maps a .NET value to its Java counterpart by type name: booleans become Integer 1 or 0,
        // and DateTime becomes sortable invariant-culture text such as 2020-01-31T14:05:00. Null,
        // and any type not listed, gives null, which leaves that cursor cell empty.
        public Java.Lang.Object JavaObject(object obj)
        {
            Java.Lang.Object result = null;
            if (obj != null)
            {
                switch (obj.GetType().Name.ToLower())
                {
                    case "int32": result = new Integer((int)obj); break;
                    case "int64": result = new Java.Lang.Long((long)obj); break;
                    case "double": result = new Double((double)obj); break;
                    case "string": result = new String(obj as string); break;
                    case "datetime": result = new Java.Lang.String(((DateTime)obj).ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)); break;
                    case "boolean": result = new Integer((bool)obj ? 1 : 0); break;
                }
            }
            return result;
        }

        public override int Update(Uri uri, ContentValues values, string selection, string[] selectionArgs)
        {
            throw new NotSupportedException();
        }

        ICursor GetTrucks()
        {
            // The helper is built with two null arguments; each item it returns becomes one row,
            // with values read in truckLocationProperties order.
            var helper = new MobileAdvancedCommunications(null, null);
            var trucksGPS = helper.GetTrucksGPS();
            var result = new MatrixCursor(truckLocationPropertyNames);

            foreach (var truck in trucksGPS)
            {
                result.AddRow(truckLocationProperties.Select(d => d.GetValue(truck)).ToArray().Select(JavaObject).ToArray());
            }

            return result;
        }

        // Runs one SQL query over customer stops. Equipment with positive capacity is grouped per
        // stop, with capacity summed, alarms taken as minimums and the latest percent-full record
        // date kept. The filter requires that grouped data, so stops without such equipment are
        // excluded.
        ICursor GetCustomerStops(bool keepFullOnly, int minAlarm)
        {
            var result = new MatrixCursor(customerStopPropertyNames);
            var commandText =
                "SELECT s.ID, s.CustomerID, s.Address1, s.Name, s.LowLevel, s.CurrentLevel, s.WillCall, s.Latitude, s.Longitude, IFNULL(e.alarmlow, 0) AS alarmlow, IFNULL(e.alarmcritical, 0) AS alarmcritical, IFNULL(e.capacity, 0) AS capacity, s.City, s.State, s.ZIP, percentfullrecorddate IS NOT NULL AS Monitored " +
                " FROM customerstop s " +
                " LEFT JOIN stoptype t ON t.id = s.stoptypeid " +
                " LEFT JOIN (SELECT customerstopid, SUM(capacity) AS capacity, MIN(alarmlow) AS alarmlow, MIN(alarmcritical) AS alarmcritical, MAX(percentfullrecorddate) AS percentfullrecorddate FROM equipment WHERE capacity > 0 GROUP BY customerstopid) e ON e.customerstopid = s.id " +
                " WHERE s.latitude <> '' AND s.longitude <> '' AND e.customerstopid IS NOT NULL " +
                (keepFullOnly ? " AND t.keepfull " : "") +
                (
                    minAlarm == 1 ? "" :
                    minAlarm == 2 ? " AND s.CurrentLevel <= iif(s.LowLevel > 0, s.LowLevel, e.alarmlow)" :
                    " AND s.CurrentLevel <= iif(s.LowLevel > 0, s.LowLevel * 0.4, e.alarmcritical)"
                ) +
                (DataAccess.HandheldClassSettings.BlockWillCallStopsInBuildRoute ? " AND NOT s.willcall " : "");

            // Rows come back as dynamic objects, so their members below are resolved at runtime by
            // column name; coordinates must also pass IsValidLatLong.
            var rows = (from dynamic d in SelviZa.Common.DataLayer.Utility.DataAccess.Database.Query(commandText)
                        where SelviZa.Common.DataLayer.Data.Mapping.IsValidLatLong((string)d.Latitude, (string)d.Longitude)
                        select d).ToList();


            foreach (var stopRow in rows)
            {
                if (string.IsNullOrWhiteSpace(stopRow.Latitude) || string.IsNullOrWhiteSpace(stopRow.Longitude))
                    continue;

                double lat = 0D;
                double.TryParse((string)stopRow.Latitude, out lat);

                double lng = 0D;
                double.TryParse((string)stopRow.Longitude, out lng);

                // The customer record supplies status text, credit colors and the suspended flag;
                // these calls all pass false.
                var customer = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<SelviZa.Common.DataLayer.Data.Customer>((long)stopRow.CustomerID);

                var customerStopMetadata = new SelviZa.Common.DataLayer.Data.MappingCustomerStop
                {
                    CustomerStopId = stopRow.ID,
                    CustomerName = stopRow.Name,
                    CustomerAddress = stopRow.Address1,
                    Latitude = lat,
                    Longitude = lng,
                    Serviced = false,
                    PercentFull = stopRow.CurrentLevel,
                    AlarmLow = stopRow.LowLevel > 0 ? stopRow.LowLevel : stopRow.alarmlow,
                    AlarmCritical = stopRow.LowLevel > 0 ? (int)(stopRow.LowLevel * 0.4M) : (int)stopRow.alarmcritical,
                    Status = customer.Status(false),
                    StatusColor = customer.CreditButtonBackgroundColor(false).ToArgb(),
                    StatusTextColor = customer.CreditButtonTextColor(false).ToArgb(),
                    WillCall = stopRow.WillCall == 1,
                    Suspended = customer.Suspended,
                    CustomerCityStateZip = $"{stopRow.City}, {stopRow.State} {stopRow.ZIP}",
                    Monitored = stopRow.Monitored == 1,
                    Capacity = stopRow.capacity
                };

                result.AddRow(customerStopProperties.Select(d => d.GetValue(customerStopMetadata)).ToArray().Select(JavaObject).ToArray());
            }

            return result;
        }

        // Builds rows from the checked entries of the off-route list shared by
        // OffRouteConfirmSelectionActivity, so it reflects whatever is selected there when the
        // query runs.
        ICursor GetSelectedOffRoute()
        {
            var result = new MatrixCursor(customerStopPropertyNames);
            var list = OffRouteConfirmSelectionActivity.OffRouteList.Where(d => d.Checked).ToList();

            foreach (var item in list)
            {

                var customerStop = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<SelviZa.Common.DataLayer.Data.CustomerStop>(item.CustomerStopID);
                var customer = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<SelviZa.Common.DataLayer.Data.Customer>(customerStop.CustomerID);
                var lat = 0D;
                // Coordinates that fail to parse stay at 0 here; unlike the other builders, this
                // one adds the row anyway.
                double.TryParse(customerStop.Latitude, out lat);

                var lng = 0D;
                double.TryParse(customerStop.Longitude, out lng);

                var customerStopMetadata = new SelviZa.Common.DataLayer.Data.MappingCustomerStop
                {
                    CustomerStopId = customerStop.ID,
                    CustomerName = customerStop.Name,
                    CustomerAddress = customerStop.Address1,
                    Latitude = lat,
                    Longitude = lng,
                    Serviced = false,
                    PercentFull = customerStop.CurrentLevel,
                    AlarmLow = customerStop.LowLevel,
                    AlarmCritical = (int)((decimal)customerStop.LowLevel * 0.4M),
                    Status = customer.Status(false),
                    StatusColor = customer.CreditButtonBackgroundColor(false).ToArgb(),
                    StatusTextColor = customer.CreditButtonTextColor(false).ToArgb(),
                    WillCall = customerStop.WillCall,
                    Suspended = customer.Suspended,
                    CustomerCityStateZip = customerStop.City + ", " + customerStop.State + " " + customerStop.ZIP
                };

                result.AddRow(customerStopProperties.Select(d => d.GetValue(customerStopMetadata)).ToArray().Select(JavaObject).ToArray());
            }

            return result;
        }

        ICursor GetLicenseInfo()
        {
            // A single row with two columns taken from branch settings, each passed through
            // JavaObject.
            var result = new MatrixCursor(new[] { "CICode", "CMCKey" });
            result.AddRow(new[] { SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.CICode, SelviZa.Common.DataLayer.Utility.DataAccess.BranchSettings.DORTADORMessageCenterKey }.Select(JavaObject).ToArray());
            return result;
        }

    }
}
