/*
 * Records a new last cycle count for one piece of equipment, with the count date and serial
 * number.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionEquipmentLastCycleCountUpdate : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// Indexed so the updates for a given piece of equipment can be found without a table scan.
        /// </summary>
        [Indexed]
        public long EquipmentID { get; set; }
        
        public string SerialNumber { get; set; }

        public decimal NewLastCount { get; set; }

        public DateTime CountDate { get; set; }
    }
}
