using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A list of the promotional price groups.
    /// </summary>
    public class PromotionalPriceGroup : IData
    {
        /// <summary>
        /// A unique identifier for this promotional price group.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code for this promotional price group.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        /// <summary>
        /// The header identifier of the promotional price.
        /// </summary>
        [Indexed]
        public long PromotionalPriceID { get; set; }
    }
}
