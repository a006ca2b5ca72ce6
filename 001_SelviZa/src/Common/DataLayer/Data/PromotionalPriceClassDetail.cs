using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A list of the products assigned to promotional price classes.
    /// </summary>
    public class PromotionalPriceClassDetail : IData
    {
        /// <summary>
        /// A unique identifier for this promotional price class detail.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The unique identifier the promotional price class header.
        /// </summary>
        [Indexed]
        public long PromotionalPriceClassID { get; set; }

        /// <summary>
        /// The unique identifier of the product assigned to the price class. 
        /// </summary>
        public long ProductID { get; set; }  
    }
}
