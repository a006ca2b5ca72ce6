namespace SelviZa.Data.Enum
{
    /// <summary>
    /// Values are explicit and stored; add new kinds with new numbers, never reuse one.
    /// </summary>
    public enum LineItemType
    {
        None = 0,
        DefaultProduct = 1,
        Miscellaneous = 2,
        Rent = 3,
        Deposit = 4,
        Redemption = 5,
        SkipReason = 6,
        ForwardSale = 7,
        PackagePlanSale = 8,
        ForwardSaleDefaultProduct = 9,
        Promotional = 10,
        PrePay = 11,
        ForwardSalePromotion = 12,
        PrePayOverage = 13,
        CreditCardFee = 14
    }
}
