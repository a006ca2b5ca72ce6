using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane customer asset.
    /// </summary>
    public class PropaneCustomerAsset : IData
    {
        /// <summary>
        /// A unique identifier of the propane customer asset.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique identifier of the appliance.
        /// </summary>
        [Indexed]
        public long PropaneApplianceID { get; set; }

        /// <summary>
        /// A unique identifier of the customer stop.
        /// </summary>
        [Indexed]
        public long CustomerStopID { get; set; }

        /// <summary>
        /// The location of the propane customer asset.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// The usage of the propane customer asset.
        /// </summary>
        public decimal Usage { get; set; }

        /// <summary>
        /// Determines if the usage is a percentage.
        /// </summary>
        public bool UsagePercent { get; set; }

        /// <summary>
        /// Determines if the usage is for heating.
        /// </summary>
        public bool ForHeating { get; set; }

        /// <summary>
        /// The model number of the propane customer asset.
        /// </summary>
        public string ModelNumber { get; set; }

        /// <summary>
        /// The serial number of the propane customer asset.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// These extra asset details have no documentation. They are stored with the asset in the
        /// same way as the fields above.
        /// </summary>
        public bool Vented { get; set; }
        public bool HasPilotSafetySystem { get; set; }
        public string PilotSafetySystem { get; set; }
        public bool ManualShutoff { get; set; }
        public bool Electric { get; set; }
        /// <summary>
        /// ManufacturerID is nullable, so an asset can carry a manufacturer description without a
        /// linked manufacturer record.
        /// </summary>
        public long? ManufacturerID { get; set; }
        public string ManufacturerDescription { get; set; }
    }
}
