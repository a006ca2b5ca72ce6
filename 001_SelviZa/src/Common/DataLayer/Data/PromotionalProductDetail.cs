using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Promotional details for products on invoice and their quantities.
    /// </summary>
    public class PromotionalProductDetail
    {
        /// <summary>
        /// The unique idenfitier of the product.
        /// </summary>
        [Indexed]
        public long? ProductID { get; set; }

        /// <summary>
        /// The unique identifier of the promotional price class.
        /// </summary>
        public long? PromotionalPriceClassID { get; set; }

        /// <summary>
        /// The quantity of product available for promotions.
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// The available quantity of the product for a promotion.
        /// </summary>
        public decimal Available { get; set; }
    }
}
