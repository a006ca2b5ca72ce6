/*
 * SQLite row linking a fault ID to an equipment movement, with the movement Guid indexed so one
 * movement's faults are found quickly.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionEquipmentFault : Transaction
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionEquipmentMovementGuid { get; set; }

        public long EquipmentFaultId { get; set; }
    }
}
