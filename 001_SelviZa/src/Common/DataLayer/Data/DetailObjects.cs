
/*
 * Enums for promotions, detail grouping and discounts; PromotionalType adds Both to the Buy and
 * Get values of PromotionalUseType.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public enum PromotionalUseType
    {
        Buy = 0,
        Get = 1,
    }

    public enum PromotionalType
    {
        Buy = 0,
        Get = 1,
        Both = 2,
    }

    public enum PromotionDiscountType
    {
        Percentage = 0,
        FixedAmount = 1,
    }

    public enum DetailGroupType
    {
        None = 0,
        ProductClass = 1,
        ProductGroup = 2,
    }

    public enum DiscountType
    {
        /// <summary>
        /// Invalid is 0, so an unset DiscountType reads as Invalid.
        /// </summary>
        Invalid = 0,
        Percent = 1,
        Fixed = 2,
        None = 3,
    }
}
