/*
 * Computes sales tax for invoice lines and for bare amounts, and reports configured tax rates.
 * Both Calculate overloads read the sales tax code of the current stop held by
 * QuickEntryInvoice.Instance and walk its six authority slots. For each authority they pick one of
 * four rates by matching the product's tax category against the authority's four category slots,
 * and GetTaxAmount turns quantity, price, rate and any exempt amount into a rounded tax. The line
 * overload also writes per-authority amounts, authority IDs, the category and a tax-limit exempt
 * amount back onto the detail, and under a tax limit it first recalculates the stop's other lines.
 * The rate getters read authority records straight from the database by sales tax code ID.
 */
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Utility;
using System;
using LinqSql = System.Linq;
using SelviZa.Common.DataLayer.Data;
namespace SelviZa.BusinessLayer {
    /// <summary>
    /// Holds no state of its own; each call reads the current stop's tax code through
    /// QuickEntryInvoice.Instance and fetches authority and category records from
    /// DataAccess.Database again rather than caching them.
    /// </summary>
    public static class SalesTax {

        /// <summary>
        /// Returns the summed tax of all authorities for one line and stores each authority's share
        /// in TaxAmount1 to TaxAmount6. A line with zero quantity or price, a gratis reason or a
        /// package plan flag, or a stop without a tax code, gets all tax fields and the exempt
        /// amount set to zero and returns 0. Only this method's own nested calls set
        /// ignoreTaxLimitRecalculation, which keeps the recursion to one level.
        /// </summary>
        public static decimal Calculate(CustomerStop stop, TransactionInvoiceDetail detail, bool ignoreTaxLimitRecalculation = false) {
            decimal amount = 0;
            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode != null && detail.Quantity != 0 && detail.Price != 0 && detail.GratisReasonID == null && detail.PackagePlanProduct == false)
            {
                // Under a tax limit part of a line can be exempt. The amounts are cleared first,
                // so any authority slot skipped below stays at zero instead of keeping an earlier
                // value.
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.TaxLimit == true) {
                    detail.TaxExemptAmount = detail.TaxAmount1 = detail.TaxAmount2 = detail.TaxAmount3 = detail.TaxAmount4 = detail.TaxAmount5 = detail.TaxAmount6 = 0;
                    if (ignoreTaxLimitRecalculation == false) {
                        // Recalculates every other line of the stop with the flag set, so those
                        // calls neither loop again nor recurse further. Their return values are
                        // dropped because the results live on each detail's fields. The line being
                        // calculated is skipped as judged by Equals.
                        for (int i = 0; i < QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.Count; i++)
                        {
                            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details[i].Equals(detail) == false)
                            {
                                Calculate(stop, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details[i], ignoreTaxLimitRecalculation: true);
                            }
                        }
                    }
                    // The exempt amount is computed only after the other lines are refreshed. Each
                    // authority below then subtracts it from the taxable base.
                    detail.TaxExemptAmount = GetTaxExemptAmount(detail, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode);
                }
                // The category is stored on the detail and reused for all six authorities; an
                // unknown tax code gives category 0.
                detail.SalesTaxCategoryId = GetCategoryId(detail.Product.TaxCode);
                // A slot counts only when it holds a positive ID. The ID is copied onto the detail
                // beside its amount, and the amounts are summed into the return value. Example
                // with prices excluding tax: two authorities at 0.06 and 0.01 on a 100.00 line
                // with no exemption give 6.00 and 1.00, returning 7.00.
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID1.HasValue == true) {
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID1.Value > 0) {
                        detail.MangoSalesTaxAuthorityId1 = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID1.Value;
                        detail.TaxAmount1 = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID1.Value, detail.SalesTaxCategoryId, detail, detail.TaxExemptAmount);
                        amount += detail.TaxAmount1;
                    }
                }
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID2.HasValue == true) {
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID2.Value > 0) {
                        detail.MangoSalesTaxAuthorityId2 = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID2.Value;
                        detail.TaxAmount2 = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID2.Value, detail.SalesTaxCategoryId, detail, detail.TaxExemptAmount);
                        amount += detail.TaxAmount2;
                    }
                }
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID3.HasValue == true) {
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID3.Value > 0) {
                        detail.MangoSalesTaxAuthorityId3 = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID3.Value;
                        detail.TaxAmount3 = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID3.Value, detail.SalesTaxCategoryId, detail, detail.TaxExemptAmount);
                        amount += detail.TaxAmount3;
                    }
                }
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID4.HasValue == true) {
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID4.Value > 0) {
                        detail.MangoSalesTaxAuthorityId4 = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID4.Value;
                        detail.TaxAmount4 = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID4.Value, detail.SalesTaxCategoryId, detail, detail.TaxExemptAmount);
                        amount += detail.TaxAmount4;
                    }
                }
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID5.HasValue == true) {
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID5.Value > 0) {
                        detail.MangoSalesTaxAuthorityId5 = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID5.Value;
                        detail.TaxAmount5 = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID5.Value, detail.SalesTaxCategoryId, detail, detail.TaxExemptAmount);
                        amount += detail.TaxAmount5;
                    }
                }
                if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID6.HasValue == true) {
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID6.Value > 0) {
                        detail.MangoSalesTaxAuthorityId6 = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID6.Value;
                        detail.TaxAmount6 = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID6.Value, detail.SalesTaxCategoryId, detail, detail.TaxExemptAmount);
                        amount += detail.TaxAmount6;
                    }
                }
            }
            else {
                detail.TaxExemptAmount = detail.TaxAmount1 = detail.TaxAmount2 = detail.TaxAmount3 = detail.TaxAmount4 = detail.TaxAmount5 = detail.TaxAmount6 = 0;
            }
            return amount;
        }

        /// <summary>
        /// Taxes a bare amount for a product, treating it as one unit priced at amount with no
        /// exemption, and writes nothing back. Unlike the line overload, it applies no gratis,
        /// package plan or tax limit rules. Returns 0 when the stop has no tax code or amount is 0.
        /// </summary>
        public static decimal Calculate(CustomerStop stop, Product product, decimal amount, bool ignoreTaxLimitRecalculation = false) {
            decimal taxAmount = 0;
            if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode != null)
            {
                if (amount != 0) {
                    long categoryId = GetCategoryId(product.TaxCode);
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID1.HasValue == true) {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID1.Value > 0) {
                            // The literal 1 makes this call resolve to the quantity-and-price
                            // overload, so amount acts as the unit price.
                            decimal authorityAmount = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID1.Value, categoryId, 1, amount);
                            taxAmount += authorityAmount;
                        }
                    }
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID2.HasValue == true) {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID2.Value > 0) {
                            decimal authorityAmount = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID2.Value, categoryId, 1, amount);
                            taxAmount += authorityAmount;
                        }
                    }
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID3.HasValue == true) {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID3.Value > 0) {
                            decimal authorityAmount = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID3.Value, categoryId, 1, amount);
                            taxAmount += authorityAmount;
                        }
                    }
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID4.HasValue == true) {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID4.Value > 0) {
                            decimal authorityAmount = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID4.Value, categoryId, 1, amount);
                            taxAmount += authorityAmount;
                        }
                    }
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID5.HasValue == true) {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID5.Value > 0) {
                            decimal authorityAmount = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID5.Value, categoryId, 1, amount);
                            taxAmount += authorityAmount;
                        }
                    }
                    if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID6.HasValue == true) {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID6.Value > 0) {
                            decimal authorityAmount = GetAuthorityAmount(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.SalesTaxAuthorityID6.Value, categoryId, 1, amount);
                            taxAmount += authorityAmount;
                        }
                    }
                }
            }
            return taxAmount;
        }

        /// <summary>
        /// Maps a product tax code to the ID of the first SalesTaxCategory whose Code matches.
        /// Returns 0 when none matches or when the query throws, so a failed lookup yields 0
        /// instead of an exception.
        /// </summary>
        static long GetCategoryId(string taxCode) {
            long categoryID = 0;
            try {
                SalesTaxCategory salesTaxCategory = DataAccess.Database.Table<SalesTaxCategory>()
                    .Where(d => d.Code == taxCode).FirstOrDefault();
                if (salesTaxCategory != null) {
                    categoryID = salesTaxCategory.ID;
                }
            } catch {
                categoryID = 0;
            }
            return categoryID;
        }

        /// <summary>
        /// Returns the part of a line's total that falls beyond TaxLimitMaximumSalesAmount,
        /// measured together with totalFinisher from CustomerInvoice.Total; 0 means the whole line
        /// is taxed. A limit of 0 turns the exemption off.
        /// </summary>
        static decimal GetTaxExemptAmount(TransactionInvoiceDetail detail, SalesTaxCode salesTaxCode) {
            decimal exemptAmount = 0;
            if (salesTaxCode.TaxLimit == true && salesTaxCode.TaxLimitMaximumSalesAmount != 0) {
                decimal totalFinisher = QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.FlooringTaxableSales, detail);
                // If the other lines already reach exactly the limit, in either sign, the whole
                // line is exempt, unless the line has the opposite sign and brings the total back.
                if ((totalFinisher != salesTaxCode.TaxLimitMaximumSalesAmount && totalFinisher != -salesTaxCode.TaxLimitMaximumSalesAmount) || detail.LineTotal * totalFinisher < 0) {
                    // The bounds are the negative and positive magnitude of the limit. A combined
                    // total strictly between them leaves the exemption at 0. Example with limit
                    // 1000: other lines at 500 plus a 300 line give 800, so nothing is exempt.
                    if ((detail.LineTotal + totalFinisher <= (salesTaxCode.TaxLimitMaximumSalesAmount < 0 ? salesTaxCode.TaxLimitMaximumSalesAmount : -salesTaxCode.TaxLimitMaximumSalesAmount)) ||
                        (detail.LineTotal + totalFinisher >= (salesTaxCode.TaxLimitMaximumSalesAmount < 0 ? -salesTaxCode.TaxLimitMaximumSalesAmount : salesTaxCode.TaxLimitMaximumSalesAmount))) {
                        if (detail.LineTotal + totalFinisher <= (salesTaxCode.TaxLimitMaximumSalesAmount < 0 ? salesTaxCode.TaxLimitMaximumSalesAmount : -salesTaxCode.TaxLimitMaximumSalesAmount)) {
                            // Below the lower bound the exemption is the negative overshoot.
                            // Example with limit 1000: other lines at -900 and a -300 line give
                            // -1200, and -300 - (-1000 + 900) = -200 is exempt.
                            exemptAmount = detail.LineTotal - (-salesTaxCode.TaxLimitMaximumSalesAmount - totalFinisher);
                        } else {
                            // Above the upper bound only the part past the limit is exempt.
                            // Example with limit 1000: other lines at 900 and a 300 line give
                            // 1200, and 300 - (1000 - 900) = 200 is exempt, leaving 100 taxable.
                            exemptAmount = detail.LineTotal - (salesTaxCode.TaxLimitMaximumSalesAmount - totalFinisher);
                        }
                    }
                } else {
                    // Example with limit 1000: other lines at exactly 1000 and a 50 line make all
                    // 50 exempt. A -50 line instead goes to the band check, reaches 950 and is
                    // fully taxed.
                    exemptAmount = detail.LineTotal;
                }
            }
            return exemptAmount;
        }

        /// <summary>
        /// Finds the authority record and picks its rate by the first of its four category slots
        /// that equals the line's category: slot 1 uses TaxRateA, 2 TaxRateB, 3 TaxRateC and 4
        /// TaxRateD. A missing authority, a line without a product or no matching slot gives 0. The
        /// line's quantity and price, less the given exempt amount, form the taxable base.
        /// </summary>
        static decimal GetAuthorityAmount(long salesTaxAuthorityID, long salesTaxCategoryId, TransactionInvoiceDetail detail, decimal exemptAmount) {
            decimal amount = 0;
            if (salesTaxAuthorityID > 0) {
                SalesTaxAuthority salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxAuthorityID);
                if (salesTaxAuthority != null) {
                    if (detail.Product != null) {
                        if (salesTaxAuthority.SalesTaxCategoryID1.Equals(salesTaxCategoryId)) {
                            amount = GetTaxAmount(detail.Quantity, detail.Price, salesTaxAuthority.TaxRateA, exemptAmount);
                        } else if (salesTaxAuthority.SalesTaxCategoryID2.Equals(salesTaxCategoryId)) {
                            amount = GetTaxAmount(detail.Quantity, detail.Price, salesTaxAuthority.TaxRateB, exemptAmount);
                        } else if (salesTaxAuthority.SalesTaxCategoryID3.Equals(salesTaxCategoryId)) {
                            amount = GetTaxAmount(detail.Quantity, detail.Price, salesTaxAuthority.TaxRateC, exemptAmount);
                        } else if (salesTaxAuthority.SalesTaxCategoryID4.Equals(salesTaxCategoryId)) {
                            amount = GetTaxAmount(detail.Quantity, detail.Price, salesTaxAuthority.TaxRateD, exemptAmount);
                        }
                    }
                }
            }
            return amount;
        }

        /// <summary>
        /// Uses the same rate selection as the line overload, but takes an explicit quantity and
        /// price and passes an exempt amount of 0; the bare-amount Calculate uses it.
        /// </summary>
        static decimal GetAuthorityAmount(long salesTaxAuthorityID, long salesTaxCategoryId, decimal quantity, decimal price) {
            decimal amount = 0;
            if (salesTaxAuthorityID > 0) {
                SalesTaxAuthority salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxAuthorityID);
                if (salesTaxAuthority != null) {
                    if (salesTaxAuthority.SalesTaxCategoryID1.Equals(salesTaxCategoryId)) {
                        amount = GetTaxAmount(quantity, price, salesTaxAuthority.TaxRateA, 0);
                    } else if (salesTaxAuthority.SalesTaxCategoryID2.Equals(salesTaxCategoryId)) {
                        amount = GetTaxAmount(quantity, price, salesTaxAuthority.TaxRateB, 0);
                    } else if (salesTaxAuthority.SalesTaxCategoryID3.Equals(salesTaxCategoryId)) {
                        amount = GetTaxAmount(quantity, price, salesTaxAuthority.TaxRateC, 0);
                    } else if (salesTaxAuthority.SalesTaxCategoryID4.Equals(salesTaxCategoryId)) {
                        amount = GetTaxAmount(quantity, price, salesTaxAuthority.TaxRateD, 0);
                    }
                }
            }
            return amount;
        }

        /// <summary>
        /// Returns tax rounded to four places, midpoint away from zero, with rate given as a
        /// fraction. When branch prices include tax, the tax is the price minus its net part (price
        /// divided by 1 plus rate, rounded to PriceDecimals), times quantity, and the exempt amount
        /// plays no part. Example: price 10.80, rate 0.08, two decimals and quantity 3 give 10.80 -
        /// 10.00 = 0.80 per unit, so 2.40.
        /// </summary>
        static decimal GetTaxAmount(decimal quantity, decimal price, decimal rate, decimal exemptSalesAmount) {
            decimal amount = 0;
            if (DataAccess.BranchSettings.SalesTaxInclusive == true) {
                amount = Math.Round(quantity * (price - Math.Round(price / (1 + rate), DataAccess.BranchSettings.PriceDecimals)), 4, MidpointRounding.AwayFromZero);
            } else {
                // When prices exclude tax, the exempt amount is taken off the extended price
                // before the rate is applied. Example: quantity 1, price 300, exempt 200 and rate
                // 0.05 give (300 - 200) × 0.05 = 5.0000.
                amount = Math.Round((quantity * price - exemptSalesAmount) * rate, 4, MidpointRounding.AwayFromZero);
            }
            return amount;
        }

        /// <summary>
        /// Returns the percentage shown on print, taken only from rate A of the code's first
        /// authority; a rate of 0.0725 prints as 7.25. Gives 0 when the code or that authority is
        /// not found.
        /// </summary>
        static internal decimal GetPrintRate(long salesTaxID) {
            decimal amount = 0;
            SalesTaxCode salesTaxCode = DataAccess.Database.Find<SalesTaxCode>(salesTaxID);
            if (salesTaxCode != null) {
                SalesTaxAuthority salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID1);
                if (salesTaxAuthority != null) {
                    amount = salesTaxAuthority.TaxRateA * 100;
                }
            }
            return amount;
        }

        /// <summary>
        /// The four public wrappers fix the rate column: A is bucket 0, B is 1, C is 2 and D is 3.
        /// </summary>
        public static decimal GetSalesTaxAuthorityTotalRateA(long salesTaxID) {
            return GetSalesTaxAuthorityTotalRate(salesTaxID, 0);
        }
        public static decimal GetSalesTaxAuthorityTotalRateB(long salesTaxID) {
            return GetSalesTaxAuthorityTotalRate(salesTaxID, 1);
        }
        public static decimal GetSalesTaxAuthorityTotalRateC(long salesTaxID) {
            return GetSalesTaxAuthorityTotalRate(salesTaxID, 2);
        }
        public static decimal GetSalesTaxAuthorityTotalRateD(long salesTaxID) {
            return GetSalesTaxAuthorityTotalRate(salesTaxID, 3);
        }

        /// <summary>
        /// Sums one rate column across all six authority slots of a sales tax code. Slots whose
        /// authority is not found add nothing, and a bucket outside 0 to 3 adds 0 for every slot.
        /// Example: a first authority with rate A 0.06, a second with 0.01 and the rest not found
        /// give 0.07 for bucket 0. Unlike Calculate, it does no category matching.
        /// </summary>
        static internal decimal GetSalesTaxAuthorityTotalRate(long salesTaxID, int bucket) {
            SalesTaxCode salesTaxCode = DataAccess.Database.Find<SalesTaxCode>(salesTaxID);
            decimal taxRate = 0;
            SalesTaxAuthority salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID1);
            if (salesTaxAuthority != null) {
                taxRate += bucket == 3 ? salesTaxAuthority.TaxRateD : (bucket == 2 ? salesTaxAuthority.TaxRateC : (bucket == 1 ? salesTaxAuthority.TaxRateB : (bucket == 0 ? salesTaxAuthority.TaxRateA : 0)));
            }
            salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID2);
            if (salesTaxAuthority != null) {
                taxRate += bucket == 3 ? salesTaxAuthority.TaxRateD : (bucket == 2 ? salesTaxAuthority.TaxRateC : (bucket == 1 ? salesTaxAuthority.TaxRateB : (bucket == 0 ? salesTaxAuthority.TaxRateA : 0)));
            }
            salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID3);
            if (salesTaxAuthority != null) {
                taxRate += bucket == 3 ? salesTaxAuthority.TaxRateD : (bucket == 2 ? salesTaxAuthority.TaxRateC : (bucket == 1 ? salesTaxAuthority.TaxRateB : (bucket == 0 ? salesTaxAuthority.TaxRateA : 0)));
            }
            salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID4);
            if (salesTaxAuthority != null) {
                taxRate += bucket == 3 ? salesTaxAuthority.TaxRateD : (bucket == 2 ? salesTaxAuthority.TaxRateC : (bucket == 1 ? salesTaxAuthority.TaxRateB : (bucket == 0 ? salesTaxAuthority.TaxRateA : 0)));
            }
            salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID5);
            if (salesTaxAuthority != null) {
                taxRate += bucket == 3 ? salesTaxAuthority.TaxRateD : (bucket == 2 ? salesTaxAuthority.TaxRateC : (bucket == 1 ? salesTaxAuthority.TaxRateB : (bucket == 0 ? salesTaxAuthority.TaxRateA : 0)));
            }
            salesTaxAuthority = DataAccess.Database.Find<SalesTaxAuthority>(salesTaxCode.SalesTaxAuthorityID6);
            if (salesTaxAuthority != null) {
                taxRate += bucket == 3 ? salesTaxAuthority.TaxRateD : (bucket == 2 ? salesTaxAuthority.TaxRateC : (bucket == 1 ? salesTaxAuthority.TaxRateB : (bucket == 0 ? salesTaxAuthority.TaxRateA : 0)));
            }
            return taxRate;
        }


    }


}
