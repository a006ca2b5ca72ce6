using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A promotion.
    /// </summary>
    public class Promotion : IData
    {
        /// <summary>
        /// A unique identifier for this promotion.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code for this promotion.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the flag to indicate if this promotion should be used on the customers first transaction only.
        /// </summary>
        public bool FirstTransactionOnly { get; set; }

        /// <summary>
        /// Gets or sets a flag to indicate that this promotion is filtered by customer type.
        /// </summary>
        public bool FilterByCustomerType { get; set; }
    }
}
