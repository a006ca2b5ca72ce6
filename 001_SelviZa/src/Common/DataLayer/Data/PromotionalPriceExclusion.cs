using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A list of the promotional price class exclusions.
    /// </summary>
    public class PromotionalPriceExclusion : IData
    {
        /// <summary>
        /// A unique identifier for this promotional price class exclusion.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The unique identifier of the promotional price.
        /// </summary>
        [Indexed]
        public long PromotionalPriceID { get; set; }

        /// <summary>
        /// The product identifier of the product to use with this detail.
        /// </summary>
        public long ProductID { get; set; }

        /// <summary>
        /// The promotional use type for this detail.
        /// </summary>
        public PromotionalUseType Type { get; set; }
    }
}
