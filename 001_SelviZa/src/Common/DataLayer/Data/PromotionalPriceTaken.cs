using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Class used to hold promotions that were generated for a transaction with their corresponding values.
    /// </summary>
    public class PromotionalPriceTaken
    {  
        /// <summary>
        /// Gets or sets the unique ID of the promotional price promotion
        /// </summary>
        [Indexed]
        public long PromotionalPriceID { get; set; }
        
        /// <summary>
        /// Gets or sets the quantity of the promotion
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// Gets or sets if this is a buy sales amount type of promotion
        /// </summary>
        public bool SalesAmountPromotion { get; set; }

        /// <summary>
        /// Gets or sets if this is a discount type promotion
        /// </summary>
        public bool DiscountPromotion { get; set; }

        /// <summary>
        /// Gets or sets if the full buy quantity was used
        /// </summary>
        public bool UseAllQuantity { get; set; }

    }
}
