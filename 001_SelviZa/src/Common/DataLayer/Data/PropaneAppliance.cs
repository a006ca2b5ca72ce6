using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane appliance.
    /// </summary>
    public class PropaneAppliance : IData
    {
        /// <summary>
        /// A unique identifier of the propane appliance.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code of the propane appliance.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The descriptionof the propane appliance.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The manufacturer of the appliance.
        /// </summary>
        [Indexed]
        public long? ManufacturerID { get; set; }

        /// <summary>
        /// The usage of the appliance.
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
    }
}
