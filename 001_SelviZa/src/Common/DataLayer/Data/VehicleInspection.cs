/*
 * Declares the SQLite tables for vehicle inspection forms: one header per form and its items,
 * linked through VehicleInspectionHeaderId, which is indexed so the items of a header can be
 * looked up.
 */
using System;
using System.Collections.Generic;
using SQLite;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data
{
    public class VehicleInspectionHeader : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public string FormId { get; set; }
        [MaxLength(30)]
        public string Description { get; set; }
    }

    public class VehicleInspectionDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long VehicleInspectionHeaderId { get; set; }
        /// <summary>
        /// MaxLength caps the inspection ID at six characters and the descriptions at thirty, in
        /// the table schema.
        /// </summary>
        [MaxLength(6)]
        public string InspectionId { get; set; }
        [MaxLength(30)]
        public string Description { get; set; }
        public int Type { get; set; }
        public bool Mandatory { get; set; }
        public NoDriveWarning NoDriveWarning { get; set; }
        public decimal NumberMaximum { get; set; }
        public decimal NumberMinimum { get; set; }
        public int TextMaxLength { get; set; }
        public string List { get; set; }
        public bool AlwaysPrint { get; set; }
    }
}
