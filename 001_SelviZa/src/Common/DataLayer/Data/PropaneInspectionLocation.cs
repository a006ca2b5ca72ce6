using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane inspection location from the last transaction.
    /// </summary>
    public class PropaneInspectionLocation : IData, IPropaneInspection
    {
        /// <summary>
        /// A unique identifier for the propane inspection location.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The propane inspection ID the tank was used with.
        /// </summary>
        [Indexed]
        public long PropaneInspectionLastTransactionId { get; set; }

        /// <summary>
        /// The location of the propane assets on the customer stop.
        /// </summary>
        public string Location { get; set; }
    }
}
