/*
 * Plain data carriers with public fields and no behaviour: a route-level record with the truck's
 * position, status, employee, route date and a list of per-stop details, each with coordinates, a
 * floor and an optional invoice time.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SelviZa.Common.DataLayer.Data
{
    public class OptimizeRemainingStops
    {
        public string RouteCode;
        public decimal TruckLatitude;
        public decimal TruckLongitude;
        public List<OptimizeRemainingStopsDetail> Details;
        public MangoMobileOptimizationStatus Status;
        public string Employee;
        public DateTime RouteDate;
    }

    public class OptimizeRemainingStopsDetail
    {
        public string RouteId;
        public string CalendarId;
        public decimal Latitude;
        public decimal Longitude;
        public int Floor;
        public DateTime? InvoiceTime;
    }
}
