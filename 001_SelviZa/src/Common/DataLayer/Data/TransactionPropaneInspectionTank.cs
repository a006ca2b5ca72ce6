/*
 * SQLite row describing one tank on a propane inspection. Description attributes carry
 * resource-style label keys, and Report attributes give each field's order from 1 to 7.
 * ManufacturerCode also names a Manufacturer reference table. EquipmentID, ManufacturerID,
 * Iteration and CustomerOwned carry no Report attribute.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;
using System.ComponentModel;

namespace SelviZa.Common.DataLayer.Data
{
    [Description("@string/Tanks")]
    public class TransactionPropaneInspectionTank : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionPropaneInspectionGuid { get; set; }

        public int Iteration { get; set; }

        public long EquipmentID { get; set; }
        [Description("@string/SerialNumber"), Report(1)]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Report order differs from declaration order: SerialNumber is 1, Distance 2, TagNumber 3
        /// and Size 4.
        /// </summary>
        [Description("@string/Size"), Report(4)]
        public decimal Size { get; set; }
        [Description("@string/Distance"), Report(2)]
        public decimal Distance { get; set; }
        [Description("@string/TagNumber"), Report(3)]
        public string TagNumber { get; set; }
        public long ManufacturerID { get; set; }
        [Description("@string/ManufacturerCode"), Report(5, "Manufacturer")]
        public string ManufacturerCode { get; set; }
        [Description("@string/ManufacturedYear"), Report(6)]
        public string ManufacturedYear { get; set; }
        [Description("@string/Comments"), Report(7)]
        public string Comments { get; set; }
        public bool CustomerOwned { get; set; }

    }
}
