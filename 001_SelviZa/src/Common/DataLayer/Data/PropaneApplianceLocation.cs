using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane appliance location.
    /// </summary>
    public class PropaneApplianceLocation : IData
    {
        /// <summary>
        /// A unique identifier of the propane appliance location.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code of the propane appliance location.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The descriptionof the propane appliance location.
        /// </summary>
        public string Description { get; set; }
    }
}
