/*
 * Describes one appliance found during a propane inspection, linked to the inspection by an
 * indexed GUID and an Iteration number. It implements IData directly rather than deriving from
 * Transaction. The class and most properties carry string keys in Description attributes. The
 * Report attribute's first argument numbers the decorated properties from 1 to 11, starting with
 * SerialNumber, and some entries add a second argument naming a lookup type.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;
using System;
using CommonDataUtilities = SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.DataLayer.Data
{
    [System.ComponentModel.DescriptionAttribute("@string/Appliances")]
    public class TransactionPropaneInspectionAppliance : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public Guid TransactionPropaneInspectionGuid { get; set; }

        public int Iteration { get; set; }

        /// <summary>
        /// Database IDs such as PropaneApplianceID and ManufacturerID sit beside the reported code
        /// strings and carry no Report attribute of their own. The same is true of Location,
        /// UsagePercent and Electric.
        /// </summary>
        public long PropaneApplianceID { get; set; }

        [System.ComponentModel.Description("@string/Type"), Report(2,"PropaneAppliance")]
        public string PropaneApplianceCode { get; set; }

        [System.ComponentModel.Description("@string/ModelNumber"), Report(3)]
        public string ModelNumber { get; set; }

        /// <summary>
        /// Nullable here, whereas the regulator's ManufacturerID is a plain long that defaults to
        /// 0.
        /// </summary>
        public long? ManufacturerID { get; set; }

        [System.ComponentModel.Description("@string/Manufacturer"), Report(4,"Manufacturer")]
        public string ManufacturerCode { get; set; }
        
        [Report(1)]
        [System.ComponentModel.Description("@string/SerialNumber")]
        public string SerialNumber { get; set; }

        [System.ComponentModel.Description("@string/Vented"), Report(5)]
        public bool Vented { get; set; }

        /// <summary>
        /// HasPilotSafetySystem and PilotSafetySystem share one description key; only their Report
        /// positions, 6 and 7, set them apart.
        /// </summary>
        [System.ComponentModel.Description("@string/PilotSafetySystem"), Report(6)]
        public bool HasPilotSafetySystem { get; set; }

        [System.ComponentModel.Description("@string/PilotSafetySystem"), Report(7)]
        public string PilotSafetySystem { get; set; }

        [System.ComponentModel.Description("@string/ManualShutOff"), Report(8)]
        public bool ManualShutoff { get; set; }

        public string Location { get; set; }

        [System.ComponentModel.Description("@string/Usage"), Report(9)]
        public decimal Usage { get; set; }

        public bool UsagePercent { get; set; }

        [System.ComponentModel.Description("@string/UsedForHeating"), Report(10)]
        public bool ForHeating { get; set; }

        public bool Electric { get; set; }

        [System.ComponentModel.Description("@string/Comments"), Report(11)]
        public string Comments { get; set; }
    }
}
