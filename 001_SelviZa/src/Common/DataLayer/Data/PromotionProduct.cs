using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A promotion product/prize grid.
    /// </summary>
    public class PromotionProduct : IData
    {
        /// <summary>
        /// A unique identifier for this promotion product.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code for the promotion.
        /// </summary>
        [Indexed]
        public string PromotionCode { get; set; }

        /// <summary>
        /// Unique code that specifies the product used in the promotion.
        /// </summary>
        public string ProductCode { get;set; }

        /// <summary>
        /// The price of this product.
        /// </summary>
        public decimal Price { get; set; }
        
        /// <summary>
        /// The quantity for this product in the promotion. 
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// The prize for this promotion.
        /// </summary>
        public string Gratis { get; set; }
    }
}
