/*
 * Groups sqlite-net tables for routes, route types and route messages, each with an auto-increment
 * ID and an indexed text field. RouteSequenceStop has no table attributes and pairs a scheduled
 * stop with its customer stop beside a separator flag.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class RouteMaster : IData
    {
        public string DriverName { get; set; } = "";
        public string HomeBranch { get; set; } = "";

        /// <summary>
        /// sqlite-net needs this parameterless constructor to build rows from a query. Only
        /// DriverName and HomeBranch then start as empty strings; the other text properties start
        /// as null.
        /// </summary>
        public RouteMaster() { }

        public RouteMaster(string code, string description)
        {
            this.Code = code;
            this.Description = description;
        }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }

        public string Description { get; set; }
        public string ForwardSalesDefaultRouteCode { get; set; }

        public DateTime NextDeliveryDate { get; set; }

        public long? DefaultTruckId { get; set; }

        public long? RouteTypeID { get; set; }
    }

    public class RouteType : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Code { get; set; }

        public string Description { get; set; }
    }

    public class RouteMessage : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string Message { get; set; }

        public string Description { get; set; }
    }

    public class RouteSequenceStop
    {
        public long ID { get; set; }
        public bool Separator { get; set; }
        public ScheduledStop ScheduledStop { get; set; }
        public CustomerStop CustomerStop { get; set; }
    }
}
