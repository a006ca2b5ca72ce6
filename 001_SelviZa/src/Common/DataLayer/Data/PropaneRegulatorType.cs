using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane regulator type.
    /// </summary>
    public class PropaneRegulatorType : IData
    {
        /// <summary>
        /// A unique identifier of the propane regulator type.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code of the propane regulator type.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The descriptionof the propane regulator type.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// A unique identifier of the manufactuer of the regulator.
        /// </summary>
        [Indexed]
        public long? ManufacturerID { get; set; }
    }
}
