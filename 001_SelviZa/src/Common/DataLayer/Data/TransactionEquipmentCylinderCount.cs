/*
 * SQLite row recording a cylinder count for one piece of equipment, identified by both ID and
 * serial number, with a timestamp.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionEquipmentCylinderCount : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        public long EquipmentId { get; set; }

        public string SerialNumber { get; set; }

        public int CylinderCount { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
