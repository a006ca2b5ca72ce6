/*
 * Describes one regulator found during a propane inspection, linked by an indexed inspection GUID
 * and an Iteration number. It implements IData without deriving from Transaction. Description keys
 * label the properties, and Report positions order them from 1 to 9, with SerialNumber first.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.DataLayer.Data
{
    [System.ComponentModel.DescriptionAttribute("@string/Regulators")]
    public class TransactionPropaneInspectionRegulator : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionPropaneInspectionGuid { get; set; }

        public int Iteration { get; set; }

        /// <summary>
        /// EquipmentID, PropaneRegulatorTypeID and ManufacturerID are plain longs, so an unset link
        /// reads as 0 rather than null.
        /// </summary>
        public long EquipmentID { get; set; }

        public long PropaneRegulatorTypeID { get; set; }

        /// <summary>
        /// The type and manufacturer codes are the two reported fields whose Report attribute also
        /// names a lookup type.
        /// </summary>
        [System.ComponentModel.Description("@string/Type"), Report(2,"PropaneRegulatorType")]
        public string PropaneRegulatorTypeCode { get; set; }

        public long ManufacturerID { get; set; }

        [Report(3,"Manufacturer"),System.ComponentModel.Description("@string/Manufacturer")]
        public string ManufacturerCode { get; set; }
        
        [Report(1)]
        [System.ComponentModel.Description("@string/SerialNumber")]
        public string SerialNumber { get; set; }
        
        [System.ComponentModel.Description("@string/ModelNumber"), Report(4)]
        public string ModelNumber { get; set; }
        
        /// <summary>
        /// CodeDate and ManufacturedYear are free strings, so no date format is enforced here.
        /// </summary>
        [System.ComponentModel.Description("@string/CodeDate"), Report(5)]
        public string CodeDate { get; set; }

        /// <summary>
        /// The lockup pressure is a bare number, and its unit is held separately in PressureUnit.
        /// </summary>
        [System.ComponentModel.Description("@string/LockupPressure"), Report(6)]
        public decimal LockupPressure { get; set; }

        [System.ComponentModel.Description("@string/PressureUnit"), Report(7)]
        public string PressureUnit { get; set; }

        [System.ComponentModel.Description("@string/ManufacturedYear"), Report(8)]
        public string ManufacturedYear { get; set; }

        [System.ComponentModel.Description("@string/Comments"), Report(9)]
        public string Comments { get; set; }
    }
}
