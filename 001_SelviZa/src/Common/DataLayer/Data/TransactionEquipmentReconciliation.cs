/*
 * SQLite row recording the reconciliation of one piece of equipment against an invoice header Guid
 * and a route. It has flags for missing, off-site or new equipment and fields for rental terms.
 * Posted is indexed so unposted rows can be selected. Process, Modified, Locked and LockedReason
 * are marked Ignore, so they live only in memory and come back as defaults when a row is reloaded.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionEquipmentReconciliation : Transaction
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public Guid TransactionInvoiceHeaderGuid { get; set; }

        public long EquipmentId { get; set; }
        public string SerialNumber { get; set; }
        public string SerialNumber2 { get; set; }
        public bool NonExistent { get; set; }
        public bool NotOnSite { get; set; }
        public bool NewEquipment { get; set; }
        public decimal RentalRate { get; set; }
        public DateTime? RentalStartDate { get; set; }
        public bool StatementBilled { get; set; }
        public string NewSerialNumber { get; set; } = "";
        public string NewType { get; set; } = "";
        public string NewStyle { get; set; } = "";
        /// <summary>
        /// Nullable, but it starts as false, so new rows store false rather than null.
        /// </summary>
        public bool? CustomerOwned { get; set; } = false;
        public string RentalPeriodCode { get; set; } = "";
        /// <summary>
        /// TransactionDate takes the full current time when the object is built, while RouteDate
        /// takes today's date at midnight.
        /// </summary>
        public DateTime TransactionDate { get; set; } = DateTime.Now;
        public string RentalProductCode { get; set; } = "";
        public string EmployeeInitials { get; set; } = "";
        public string ContainerProductClass { get; set; } = "";
        public string Route { get; set; } = "";
        public string RouteId { get; set; } = "";
        public DateTime RouteDate { get; set; } = DateTime.Today;

        [Indexed]
        public bool Posted { get; set; }

        public Guid RouteGuid { get; set; }

        [Ignore]
        public bool Process { get; set; }

        [Ignore]
        public bool Modified { get; set; }

        [Ignore]
        public bool Locked { get; set; }

        [Ignore]
        public string LockedReason { get; set; } = "";
    }
}
