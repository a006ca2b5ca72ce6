/*
 * Declares the code tables that the SQLite-net mapping reads and writes. Each class is one table
 * with an auto-incremented long key, and its text columns default to empty strings, so a row built
 * in code never carries null text. Rows refer to each other only through plain ID or code columns,
 * such as ScheduleSubArea.ScheduleAreaID and StartReasons.GroupID; the attributes declare no
 * foreign keys. LogData is the one table with a timestamp and enum columns, one row per logged
 * event.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Reason codes for returned or damaged goods; DamagedGoods codes keep the goods off the truck
    /// counts, ReturnedGoods codes are those offered for a return.
    /// </summary>
    public class InventoryCode : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// The index speeds lookups by code, but it is not unique, so two rows may share a code.
        /// </summary>
        [Indexed]
        public string Code { get; set; } = "";
        public string Reason { get; set; } = "";
        public bool DamagedGoods { get; set; }
        public bool ReturnedGoods { get; set; }
    }

    public class DeliveryOrderReductionCode : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class CustomerCreditTerms : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class SiteInspection : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class StartReasonGroups : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string Code { get; set; } = "";
        public string Label { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class StartReasons : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// GroupID is text, unlike the long key type of StartReasonGroups.ID.
        /// </summary>
        [Indexed]
        public string GroupID { get; set; } = "";
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
    }

    public class StopType : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
        public bool KeepFull { get; set; }
    }

    public class ScheduleArea : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string Description { get; set; } = "";
    }

    public class ScheduleSubArea : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long ScheduleAreaID { get; set; }
        public string Description { get; set; } = "";
    }

    /// <summary>
    /// The last known position of a customer stop, kept in the data database.
    /// </summary>
    public class CustomerStopLocationUpdate : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// The index is not unique, so nothing here stops one stop from having several location
        /// rows.
        /// </summary>
        [Indexed]
        public long CustomerStopID { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>
    /// One row of the application log (the logging database and the transaction database).
    /// </summary>
    public class LogData : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// SQLite-net stores enum columns as their integer values, so reordering the LoggingLevel
        /// or LoggingType members would misread rows already stored.
        /// </summary>
        public SelviZa.Data.Enum.LoggingLevel Level { get; set; }
        public SelviZa.Data.Enum.LoggingType Type { get; set; }
        public string Source { get; set; } = "";
        public string Message { get; set; } = "";
        public string ErrorMessage { get; set; } = "";
        public string StackTrace { get; set; } = "";
        public string TargetSite { get; set; } = "";
    }
}
