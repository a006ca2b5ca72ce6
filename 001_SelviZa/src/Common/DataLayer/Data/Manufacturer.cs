using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A manufacturer.
    /// </summary>
    public class Manufacturer : IData
    {
        /// <summary>
        /// A unique identifier of the manufacturer.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code of the manufacturer.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The descriptionof the manufacturer.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the flag to indicate if this manufacturer is for regulators.
        /// </summary>
        public bool ForRegulator { get; set; }

        /// <summary>
        /// Gets or sets the value to determine if this manufacturer is for appliances.
        /// </summary>
        public bool ForAppliance { get; set; }
    }
}
