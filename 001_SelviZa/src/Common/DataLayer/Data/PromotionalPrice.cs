using System.Collections.Generic;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A promotional price.
    /// </summary>
    public class PromotionalPrice : IData
    {
        /// <summary>
        /// A unique identifier for this promotional price.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code for this promotional price.
        /// </summary>
        [Indexed]
        public string Code { get; set; } = "";

        /// <summary>
        /// A description for this promotional price.
        /// </summary>
        public string Description { get; set; } = "";

        /// <summary>
        /// A comment for this promotional price.
        /// </summary>
        public string Comment { get; set; } = "";

        /// <summary>
        /// Gets or sets the maximum allowed quantity that is allowed.
        /// </summary>
        public int MaxAllowed { get; set; }

        /// <summary>
        /// Gets or sets the quantity a customer needs to buy to qualify for this promotional price to activate.
        /// </summary>
        public int QualifiedQuantity { get; set; }

        /// <summary>
        /// Gets or sets the "Buy" promotional price details.
        /// </summary>
        [Ignore]
        public List<PromotionalPriceDetail> Buys { get; set; } = new List<PromotionalPriceDetail>();

        /// <summary>
        /// Gets or sets the "Get" promotional price details.
        /// </summary>
        [Ignore]
        public List<PromotionalPriceDetail> Gets { get; set; } = new List<PromotionalPriceDetail>();

        /// <summary>
        /// Gets or sets that level 0 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel0 { get; set; }

        /// <summary>
        /// Gets or sets that level 1 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel1 { get; set; }

        /// <summary>
        /// Gets or sets that level 2 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel2 { get; set; }

        /// <summary>
        /// Gets or sets that level 3 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel3 { get; set; }

        /// <summary>
        /// Gets or sets that level 4 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel4 { get; set; }

        /// <summary>
        /// Gets or sets that level 5 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel5 { get; set; }

        /// <summary>
        /// Gets or sets that level 6 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel6 { get; set; }

        /// <summary>
        /// Gets or sets that level 7 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel7 { get; set; }

        /// <summary>
        /// Gets or sets that level 8 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel8 { get; set; }

        /// <summary>
        /// Gets or sets that level 9 is allowed to use this promotion.
        /// </summary>
        public bool AllowPriceLevel9 { get; set; }

        /// <summary>
        /// Gets or sets the quantity a customer buys and invoiced price should match to trigger the sales amount promotion
        /// </summary>
        public decimal BuySalesAmount { get; set; }

        /// <summary>
        /// Gets a flag to indicate if this is a buy sales amount type of promotion
        /// </summary>
        [Ignore]
        public bool BuySalesAmountPromotion
        {
            get
            {
                // Any non-zero amount, even a negative one, marks this as a sales-amount
                // promotion. Zero turns it off.
                return BuySalesAmount != 0;
            }
        }
        /// <summary>
        /// Gets or sets a flag that will exclude all products on the invoice that have a sales tax.
        /// </summary>
        public bool ExcludeSalesTax { get; set; } = false;

        /// <summary>
        /// Gets or sets that this promotion won't be used if the customer also qualified for another promotion.
        /// </summary>
        public bool ExcludeIfQualifiedForOtherPromotions { get; set; } = false;

        /// <summary>
        /// Gets or sets a flag to indicate that the full quantity must be purchased.
        /// </summary>
        public bool RequireRedemptionOfFullQuantity { get; set; }

        /// <summary>
        /// Gets or sets a flag to indicate if each promotion only can be used once per transaction
        /// </summary>
        public bool UseAllBuyQuantitiesOnRedemption { get; set; }

        /// <summary>
        /// Gets or sets the percentage that will discounted for this promotion
        /// </summary>
        public decimal GetDiscountPercentage { get; set; }

        /// <summary>
        /// Gets or sets if this is a discount type promotion
        /// </summary>
        public bool DiscountPromotion { get; set; }

        /// <summary>
        /// Gets or sets the type of discount for this price promotion
        /// </summary>
        public PromotionDiscountType DiscountType { get; set; }

        /// <summary>
        /// Gets or sets a flag to indicate that the detail has been designated for removal.
        /// </summary>
        [Ignore]
        public bool MarkForRemoval { get; set; } = false;
    }
}
