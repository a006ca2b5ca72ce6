using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A list of the questions for propane inspections from the last transaction.
    /// </summary>
    public class PropaneInspectionCustomerCheck : IData, IPropaneInspection
    {
        /// <summary>
        /// A unique identifier for the propane inspection customer checks.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The unique identifier of the header.
        /// </summary>
        [Indexed]
        public long PropaneInspectionLastTransactionId { get; set; }

        /// <summary>
        /// The position/question number for this propane customer check.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Whether this customer check has been checked.
        /// </summary>
        public bool Checked { get; set; } = false;
    }
}
