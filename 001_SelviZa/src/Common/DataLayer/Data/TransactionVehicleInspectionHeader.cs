/*
 * Stores the header of a vehicle inspection as a SQLite row: the inspection it refers to, a form
 * id, a numeric type and a signature as bytes.
 */
using SQLite;
using System;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionVehicleInspectionHeader : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        [Indexed]
        public long VehicleInspectionHeaderID { get; set; }

        public string FormId { get; set; }
        public int Type { get; set; }

        public byte[] Signature { get; set; }
    }
}
