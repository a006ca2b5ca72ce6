using System;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A promotional price detail.
    /// </summary>
    public class PromotionalPriceDetail : IData
    {
        /// <summary>
        /// A unique identifier for this promotional price detail.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// The unique identifier of the promotional price.
        /// </summary>
        [Indexed]
        public long PromotionalPriceID { get; set; }

        /// <summary>
        /// The promotional use type for this detail.
        /// </summary>
        public PromotionalUseType Type { get; set; }

        /// <summary>
        /// The class identifier of the promotional price class to use with this detail.
        /// </summary>
        public long? PromotionalPriceClassID { get; set; }

        /// <summary>
        /// The product identifier of the product to use with this detail.
        /// </summary>
        public long? ProductID { get; set; }

        /// <summary>
        /// The quantity to use with this detail.
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// The price to use with this detail.
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Percentage to be discounted, if specified during invoice for a "Get" detail
        /// </summary>
        public decimal DiscountedPercentage { get; set; }

        /// <summary>
        /// The gratis reason   
        /// </summary>
        public long? GratisReasonID { get; set; }

        /// <summary>
        /// Gets or sets a flag to indicate that the detail has been designated for removal.
        /// </summary>
        [Ignore]
        public bool MarkForRemoval { get; set; } = false;

        /// <summary>
        /// Gets or sets a value of the estimated available in stock for a product. Only for "Get" promotional price details.
        /// </summary>
        [Ignore]
        public decimal InStockQuantity { get; set; }
    }
}
