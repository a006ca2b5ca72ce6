/*
 * Stores one answered vehicle inspection item, linked by ID and GUID to a header row, with its
 * value and print text.
 */
using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionVehicleInspection : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        [Indexed]
        public long TransactionVehicleInspectionHeaderID { get; set; }

        [Indexed]
        public long VehicleInspectionDetailID { get; set; }

        public string FieldValue { get; set; }
		public string PrintData { get; set; }

        public Guid TransactionVehicleInspectionHeaderGUID { get; set; }

        private VehicleInspectionDetail vehicleInspection;

        [Ignore]
        public VehicleInspectionDetail VehicleInspection
        {
            // Keeps the stored VehicleInspectionDetailID in step with the object: a detail with ID
            // 7 sets it to 7, and null sets it to 0. Setting the ID column directly leaves the
            // object unchanged.
            set
            {
                VehicleInspectionDetailID = value != null ? value.ID : 0;
                vehicleInspection = value;
            }
            get
            {
                return vehicleInspection;
            }
        }

        /// <summary>
        /// Not stored; this flag exists only in memory.
        /// </summary>
        [Ignore]
        public bool Modified { get; set; }
    }
}
