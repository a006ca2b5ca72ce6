/*
 * Maps one completed equipment service record at a customer stop: the date, employee, hour, part
 * and total costs, reported and actual fault IDs, and comments. CustomerStopID is indexed, and
 * TotalCost is stored as given rather than computed here.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;

namespace SelviZa.Common.DataLayer.Data
{
    public class EquipmentServiceHistory : IData
    {
        #region Public Members

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public long CustomerStopID { get; set; }
        public long EquipmentID { get; set; }
        public long EquipmentServiceID { get; set; }
        public DateTime? Date { get; set; }
        public long? EmployeeID { get; set; }
        public decimal HoursCost { get; set; }
        public decimal PartsCost { get; set; }
        public decimal TotalCost { get; set; }
        public long? ReportedEquipmentFaultID { get; set; }
        public long? ActualEquipmentFaultID { get; set; }
        public string Comments { get; set; }
        #endregion Public Members
    }
}
