/*
 * Keys for invoice totals. Values run 0 to 43, with 6 unused. Each alternate name reuses an
 * earlier value, such as AuthorityTotal1 for TaxAuthority1 (11) and Rental for Rent (3).
 */
namespace SelviZa.Data.Enum
{
    public enum TotalType
    {
        All = 0,
        DefaultProduct = 1,
        Miscellaneous = 2,
        Rent = 3,
        Deposit = 4,
        Redemption = 5,
        Payment = 7,
        Tax = 8,
        Sales = 9,
        ExtraCharge = 10,
        TaxAuthority1 = 11,
        TaxAuthority2 = 12,
        TaxAuthority3 = 13,
        TaxAuthority4 = 14,
        Subtotal = 15,
        Credit = 16,
        TotalTaxableSales = 17,
        Quantity = 18,
        PromotionTotal = 19,
        PromotionTax = 20,
        AllAtOriginalPrice = 21,
        PromotionDiscounts = 22,
        /// <summary>
        /// TaxAuthority5 and TaxAuthority6 take 23 and 24 rather than following TaxAuthority4 (14),
        /// because 15 to 22 are already taken by other members.
        /// </summary>
        TaxAuthority5 = 23,
        TaxAuthority6 = 24,
        AuthorityTotal1 = TaxAuthority1,
        AuthorityTotal2 = TaxAuthority2,
        AuthorityTotal3 = TaxAuthority3,
        AuthorityTotal4 = TaxAuthority4,
        AuthorityTotal5 = TaxAuthority5,
        AuthorityTotal6 = TaxAuthority6,
        PromotionalTotal = PromotionTotal,
        PromotionalTax = PromotionTax,
        Payments = Payment,
        Deposits = Deposit,
        QuantityTotal = Quantity,
        Rental = Rent,
        /// <summary>
        /// The explicit 25 is needed: after Rental (3), the next value would be 4, the same as
        /// Deposit; AuthorityTotal through TotalIncludingGSTLessDiscount run 25 to 43.
        /// </summary>
        AuthorityTotal = 25,
        AuthorityTotalTotal = 26,
        DepositTax = 27,
        Discounts = 28,
        ExcludingSalesTax = 29,
        FlooringTaxableSales = 30,
        InvoiceNetTotal = 31,
        InvoiceSalesTaxTotal = 32,
        InvoiceSalesTaxTotalForInclusive = 33,
        LineItemDiscount = 34,
        Net = 35,
        Pillage = 36,
        PrechargeDue = 37,
        Sale = 38,
        SalesTax = 39,
        TaxOnly = 40,
        Total = 41,
        TotalIncludingGST = 42,
        TotalIncludingGSTLessDiscount = 43,
    }
}
