/*
 * Checks the invoice rules through sales made on the rule office's route: pricing, promotions,
 * sales tax, deposits and rounding. Each test gets a handheld from the shared office and may
 * change its data with Patch first. It then runs commands with Run and reads an answer with
 * after(command). Results are checked on screen, in the transaction database with Rows and on the
 * print with Printed. The expected figures can be traced from the seeded prices and tax rates, as
 * the comments show.
 */
using System;
using Xunit;
using static SelviZa.Tests.RulesOffice;

namespace SelviZa.Tests
{
    // The rules the invoice jobs rest on (pricing, promotions, sales tax, deposits, rounding, totals
    // and the printed invoice), through sales at the rule office's stops.
    [Collection("rules office")]
    public class InvoiceRuleTests
    {
        /// <summary>
        /// Shared across the "rules office" collection, so changes go to each test's own handheld.
        /// </summary>
        readonly RulesOffice office;

        public InvoiceRuleTests(RulesOffice office) { this.office = office; }

        [Fact]
        public void LinesArePricedByCustomPricingTheDefaultProductsQuantityTiersAndThePriceListsLowestPrice()
        {
            using var handheld = office.WithRoute();
            // Each W3G entry makes its own line. Quantity 1 takes min(4.75, 5.00) = 4.75, and
            // quantity 5 takes min(4.75, 4.60) = 4.60.
            var after = Run(handheld, "pick lstStops 1", "pick lstDefaultProduct 0", "type txtQuantity 12",
                "type txtProductCode W3G", "type txtAmount 1", "type txtProductCode W3G", "type txtAmount 5", "type txtProductCode CUP", "type txtAmount 2");

            // The default product's quantity tiers: 3 is in the tier up to 4; 12 is past the last, open-ended tier,
            // which takes the tier before it.
            Assert.Contains("[0] \"[W5G] Spring water 5 gal  3 @ 7.00\"", after("pick lstStops 1"));
            // The price list: the lowest of its override (4.75) and its quantity tier (5.00 up to 2, 4.60 up to 10);
            // custom pricing (1.80) before the price list's override (1.50).
            Assert.Contains("[0] \"[W5G] Spring water 5 gal  12 @ 6.50\"\n  [1] \"[W3G] Spring water 3 gal  1 @ 4.75\"\n" +
                "  [2] \"[W3G] Spring water 3 gal  5 @ 4.60\"\n  [3] \"[CUP] Paper cups (sleeve)  2 @ 1.80\"", after("type txtAmount 2"));
        }

        [Fact]
        public void ACostPlusPriceListLineMarksUpTheCostOnceAndScalesItToTheProductsSize()
        {
            using var handheld = office.WithRoute();
            // W3G is priced off W5G's cost, 5.00 a bottle, plus 10%, at 3 of its 5 gallons.
            Patch(handheld, "UPDATE Product SET Gallons = 5 WHERE ID = 1");
            // W3G becomes 3 gallons and is priced off product 1's cost.
            Patch(handheld, "UPDATE Product SET Gallons = 3, CostPlusProductID = 1 WHERE ID = 2");
            Patch(handheld, "INSERT INTO CostPlus (ProductID, Cost, ReplacementCost) VALUES (1, 5.00, 0)");
            // A detail line for W3G in pricing 1, with a price of 0 and a CostPlusAmount of 10,
            // which is the 10% above.
            Patch(handheld, "INSERT INTO AdvancedPricingDetail (AdvancedPricingID, Type, Code, ProductID, ShowAsDefaultProduct, PricingType, Price, Quantity, CostPlusAmount, CostPlusType)" +
                " VALUES (1, 1, 'W3G', 2, 0, 4, 0, 0, 10, 0)");
            var after = Run(handheld, "pick lstStops 1", "type txtProductCode W3G", "type txtAmount 1");

            // (5.00 + 0.50) * 3 / 5 = 3.30, the list's lowest price.
            Assert.Contains("[1] \"[W3G] Spring water 3 gal  1 @ 3.30\"", after("type txtAmount 1"));
        }

        [Fact]
        public void SalesTaxIsChargedByAuthorityAndCategoryAndTotalledInTheCartTheSavedInvoiceAndItsPrint()
        {
            using var handheld = office.WithRoute();
            // Two W5G and three cups at stop 0, paid with the exact 21.60.
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 2", "type txtProductCode CUP", "type txtAmount 3",
                "tap btnShoppingCart", "tap btnContinue", "type txtAmount 21.60", "tap btnUp", "tap btnNext", "wait", "dialog No");

            // Water (category W) is taxed 1% by the state alone; cups (category A) 6.25% by the state and 1.25% by the city.
            Assert.Matches("lstDetails ListView\n  \\[0\\] \"\\[W5G\\] \" \\| \"Spring water 5 gal \\[S\\]\" \\| \" +2\" \\| \"7.50\" \\| \"15.00\"\n" +
                "  \\[1\\] \"\\[CUP\\] \" \\| \"Paper cups \\(sleeve\\) \\[S C\\]\" \\| \" +3\" \\| \"2.00\" \\| \"6.00\"\n  \\[2\\] \"\"\n" +
                "  \\[3\\] \"21.00\" \\| \"Sales Total:\"\n  \\[4\\] \"0.60\" \\| \"Tax Total\"\n  \\[5\\] \"0.00\" \\| \"Payment Total\"\n  \\[6\\] \"\"\n  \\[7\\] \"21.60\" \\| \"Invoice Total:\"",
                after("tap btnShoppingCart"));
            // 15.00 + 6.00 of sales and 0.15 + 0.375 + 0.075 = 0.60 of tax give 21.60.
            Assert.Contains("txtInvoiceAmount TextView \"Invoice total:  21.60\"", after("tap btnContinue"));
            // Tax is kept per authority on each line and not rounded, as the 0.375 shows.
            Assert.Equal(new[] { "W5G|0.15|0.0", "CUP|0.375|0.075" },
                Rows(handheld, "MangoMobileTransaction", "SELECT ProductCode, TaxAmount1, TaxAmount2 FROM TransactionInvoiceDetail WHERE Quantity <> 0 ORDER BY ID"));
            Assert.Equal(new[] { "21.0|0.6" }, Rows(handheld, "MangoMobileTransaction", "SELECT Amount, Tax FROM TransactionInvoiceHeader"));

            string printed = Printed(handheld);
            Assert.Matches("Spring water 5 gal \\[S\\] *\n +2  @  7.50 += +15.00\nPaper cups \\(sleeve\\) \\[S C\\] *\n +3  @  2.00 += +6.00\n", printed);
            // The State total is 0.15 + 0.375 = 0.525, and the City total is the cups' 0.075.
            Assert.Matches("\nSales +21.00\nTax +0.60\n\\(0.5250 \\[S\\] State\\)\n\\(0.0750 \\[C\\] City\\)\nSubtotal +21.60\nINVOICE TOTAL +21.60\n", printed);
            // A water invoice carries no fuel analysis.
            Assert.DoesNotContain("fuel was rated", printed);
        }

        [Fact]
        public void TaxInclusivePricesCarryTheirTaxAndTheSavedAmountAndTaxAddUpToTheTotalPaid()
        {
            using var handheld = office.WithRoute();
            // Prices now include their tax.
            Patch(handheld, "UPDATE Branch SET SalesTaxInclusive = 1");
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 2", "type txtProductCode CUP", "type txtAmount 3",
                "tap btnShoppingCart", "tap btnContinue", "type txtAmount 21.00", "tap btnUp", "tap btnNext", "wait", "dialog No");

            // The tax is the part of each price above price / (1 + rate), the net price rounded to the cent: 7.50 holds
            // 0.07 at 1%; 2.00 holds 0.12 at 6.25% and 0.02 at 1.25%.
            Assert.Matches("\"Spring water 5 gal \\[S\\]\" \\| \" +2\" \\| \"7.43\" \\| \"14.86\"\n.*\"Paper cups \\(sleeve\\) \\[S C\\]\" \\| \" +3\" \\| \"1.86\" \\| \"5.58\"\n" +
                "(.*\n){2}  \\[\\d\\] \"0.56\" \\| \"Tax Total\"\n(.*\n){2}  \\[\\d\\] \"21.00\" \\| \"Invoice Total:\"", after("tap btnShoppingCart"));
            // Per line: W5G 2 × 0.07 = 0.14, and cups 3 × 0.12 = 0.36 and 3 × 0.02 = 0.06.
            Assert.Equal(new[] { "W5G|0.14|0.0", "CUP|0.36|0.06" },
                Rows(handheld, "MangoMobileTransaction", "SELECT ProductCode, TaxAmount1, TaxAmount2 FROM TransactionInvoiceDetail WHERE Quantity <> 0 ORDER BY ID"));
            // Net 14.86 + 5.58 = 20.44, plus 0.56 of tax, equals the 21.00 paid.
            Assert.Equal(new[] { "20.44|0.56|21.0" }, Rows(handheld, "MangoMobileTransaction",
                "SELECT h.Amount, h.Tax, p.Amount FROM TransactionInvoiceHeader h JOIN TransactionPayment p ON p.TransactionInvoiceHeaderGuid = h.GUID"));

            string printed = Printed(handheld);
            Assert.Matches(" +2  @  7.43 += +14.86\n(.*\n) +3  @  1.86 += +5.58\n", printed);
            Assert.Matches("\nSales +20.44\nTax +0.56\n(.*\n)*Subtotal +21.00\nINVOICE TOTAL +21.00\n", printed);
        }

        [Fact]
        public void UnderATaxLimitOnlyTheSalesUpToTheLimitAreTaxed()
        {
            using var handheld = office.WithRoute();
            // Tax now stops after the first 20.00 of sales.
            Patch(handheld, "UPDATE SalesTaxCode SET TaxLimit = 1, TaxLimitMaximumSalesAmount = 20");
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 2", "type txtProductCode CUP", "type txtAmount 3",
                "tap btnShoppingCart", "tap btnContinue", "type txtAmount 21.53", "tap btnNext");

            // The water's 15.00 is taxed; of the cups' 6.00 only the 5.00 up to the limit.
            Assert.Contains("[4] \"0.53\" | \"Tax Total\"", after("tap btnShoppingCart"));
            // The cups are taxed on 5.00: 0.3125 and 0.0625, with 1.00 exempt. With the water's
            // 0.15, the tax is 0.525, shown as 0.53.
            Assert.Equal(new[] { "W5G|0.15|0.0|0.0", "CUP|0.3125|0.0625|1.0" }, Rows(handheld, "MangoMobileTransaction",
                "SELECT ProductCode, TaxAmount1, TaxAmount2, TaxExemptAmount FROM TransactionInvoiceDetail WHERE Quantity <> 0 ORDER BY ID"));
        }

        [Fact]
        public void UnderATaxLimitAReturnAfterSalesOfExactlyTheLimitIsCreditedItsTax()
        {
            using var handheld = office.WithRoute();
            Patch(handheld, "UPDATE SalesTaxCode SET TaxLimit = 1, TaxLimitMaximumSalesAmount = 9");
            // Stop 2 gets sales tax 1 so that its sales are taxed.
            Patch(handheld, "UPDATE CustomerStop SET SalesTaxId = 1 WHERE ID = 2");
            // Five cups at stop 1's custom 1.80 make 9.00. The returned bottle is one W5G at its
            // default 7.00.
            var after = Run(handheld, "pick lstStops 1", "type txtProductCode CUP", "type txtAmount 5", "pick lstDefaultProduct 0", "type txtQuantity -1",
                "tap btnShoppingCart");

            // The cups' 9.00 reach the limit; the returned bottle takes the taxed sales down to 2.00 and gets its
            // 1% back: 0.675 - 0.07.
            Assert.Contains("[4] \"0.61\" | \"Tax Total\"", after("tap btnShoppingCart"));
        }

        [Fact]
        public void ReturnedEmptiesCreditTheStopsDepositLineAndPrintAsARefund()
        {
            using var handheld = office.WithRoute();
            // Three cups sold, three empties returned, and nothing paid.
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode CUP", "type txtAmount 3",
                "tap btnReturns", "pick lstDepositTypes 0", "type txtQuantity 3", "tap btnSave", "type txtAmount 0", "tap btnUp", "tap btnNext", "wait", "dialog No");

            // The stop's deposit type comes with a deposit line at the deposit product's price, and its bottles on hand.
            Assert.Contains("[0] \"[DEP] Bottle deposit  0 @ 6.00\"", after("pick lstStops 0"));
            // The stop's deposit type, with 4 bottles on hand and nothing returned yet.
            Assert.Contains("lstDepositTypes ListView\n  [0] \"5 gal bottle\" | \"4\" | \"0\"", after("tap btnReturns"));
            // Three empties back: 6.00 + 0.45 tax - 18.00.
            Assert.Contains("[0] \"[DEP] Bottle deposit  -3 @ 6.00\"", after("type txtQuantity 3"));
            // Three cups at 2.00 each (6.00), plus 0.45 tax, less 18.00 for the three empties,
            // gives -11.55.
            Assert.Contains("txtInvoiceTotal TextView \"Invoice Total: -11.55\"", after("type txtQuantity 3"));
            Assert.Equal(new[] { "DEP|-3.0|6.0|4", "CUP|3.0|2.0|2" },
                Rows(handheld, "MangoMobileTransaction", "SELECT ProductCode, Quantity, Price, Type FROM TransactionInvoiceDetail ORDER BY ID"));
            // The saved amount is 6.00 - 18.00 = -12.00; the tax is kept apart.
            Assert.Equal(new[] { "-12.0|0.45" }, Rows(handheld, "MangoMobileTransaction", "SELECT Amount, Tax FROM TransactionInvoiceHeader"));

            string printed = Printed(handheld);
            Assert.Matches("\nBottle Refund +-18.00\n-+ Deposit Detail -+\n5 gal bottle\nDeliv: +0 Ret: +3 +Net: +-3 *\n", printed);
            // 650.00 - 11.55 = 638.45.
            Assert.Matches("\nINVOICE TOTAL +-11.55\nPrevious Balance +650.00\nAccount Bal. +638.45\n", printed);
        }

        [Fact]
        public void GroupedByProductAndPriceTheReturnedEmptiesPrintTheRefundThatWasSaved()
        {
            using var handheld = office.WithRoute();
            // Lines are grouped by product code and price on the print.
            Patch(handheld, "UPDATE HandheldClass SET GroupInvoiceDetailByProductCodeAndPrice = 1");
            Run(handheld, "pick lstStops 0", "type txtProductCode CUP", "type txtAmount 3",
                "tap btnReturns", "pick lstDepositTypes 0", "type txtQuantity 3", "tap btnSave", "type txtAmount 0", "tap btnUp", "tap btnNext", "wait", "dialog No");

            // The printed lines are grouped copies: making them moves no line of the invoice.
            Assert.Equal(new[] { "-12.0|0.45" }, Rows(handheld, "MangoMobileTransaction", "SELECT Amount, Tax FROM TransactionInvoiceHeader"));
            string printed = Printed(handheld);
            Assert.Matches("\nBottle Refund +-18.00\n-+ Deposit Detail -+\n5 gal bottle\nDeliv: +0 Ret: +3 +Net: +-3 *\n", printed);
            Assert.Matches("\nINVOICE TOTAL +-11.55\nPrevious Balance +650.00\nAccount Bal. +638.45\n", printed);
        }

        [Fact]
        public void AReturnCountOfALoneMinusSignCountsAsNone()
        {
            using var handheld = office.WithRoute();
            // A lone "-" typed as the return count.
            var after = Run(handheld, "pick lstStops 0", "tap btnReturns", "pick lstDepositTypes 0", "type txtQuantity -");

            // The answer must hold no crash and must keep the deposit line at 0.
            Assert.DoesNotContain("crash:", after("type txtQuantity -"));
            Assert.Contains("[0] \"[DEP] Bottle deposit  0 @ 6.00\"", after("type txtQuantity -"));
        }

        [Fact]
        public void ABuyTwoPromotionQualifiesPerTwoBoughtAndAddsItsGetLinesAtThePromotionPrice()
        {
            using var handheld = office.WithRoute();
            // Five W5G qualify the promotion twice, 5 / 2 rounded down. Its two get lines are then
            // taken.
            var after = Run(handheld, "pick lstStops 2", "type txtProductCode W5G", "type txtAmount 5", "tap btnSave",
                "pick lstPromotionalHeader 0", "tap btnContinue", "type txtQuantity 2", "tap btnContinue", "dialog Yes", "back");

            // The last column is the number of times it qualifies.
            Assert.Contains("[0] \"B2G1\" | \"Buy 2 W5G, a cup sleeve for 1.00\" | \"2\"", after("tap btnSave"));
            Assert.Contains("lstPromotionalDetails ListView\n  [0] \"[CUP] \" | \"Paper cups (sleeve)\" | \"Qty: 1\" | \"1.00\"", after("pick lstPromotionalHeader 0"));
            // Continuing before a quantity is entered shows the limit.
            Assert.Contains("lblError TextView \"Enter a quantity up to 2.\"", after("tap btnContinue"));
            // Taken twice: two sleeves at 1.00 each.
            Assert.Contains("txtInvoiceAmount TextView \"Invoice total:  39.50\"", after("dialog Yes"));
            // 5 × 7.50 + 2 × 1.00 = 39.50, the total shown after "dialog Yes".
            Assert.Contains("[0] \"[W5G] Spring water 5 gal  5 @ 7.50\"\n  [1] \"[CUP] Paper cups (sleeve)  2 @ 1.00\"", after("back"));
        }

        [Fact]
        public void ACashPaymentRoundsTheTotalWithTheRoundingProductAndACheckDoesNot()
        {
            using var handheld = office.WithRoute();
            // Totals are rounded to 0.05, and the difference goes on rounding product 6.
            Patch(handheld, "UPDATE Branch SET RoundTotal = 1, RoundToValue = 0.05, RoundingProductId = 6");
            // The total is seen with cash, then a check, then cash again before paying 9.75.
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 1", "type txtProductCode CUP", "type txtAmount 1",
                "tap btnSave", "pick spnPaymentType 1", "type txtCheckNumber 4711", "pick spnPaymentType 0", "type txtAmount 9.75", "tap btnNext");

            // 7.50 + 2.00 + tax 0.08 + 0.15 = 9.73, to 9.75 in cash.
            Assert.Contains("txtInvoiceAmount TextView \"Invoice total:  9.75\"", after("tap btnSave"));
            // The check shows the unrounded 9.73.
            Assert.Contains("txtInvoiceAmount TextView \"Invoice total:  9.73\"", after("type txtCheckNumber 4711"));
            Assert.Contains("txtInvoiceAmount TextView \"Invoice total:  9.75\"", after("pick spnPaymentType 0"));
            // The rounding line is 9.75 - 9.73 = 0.02.
            Assert.Equal(new[] { "W5G|1.0|7.5", "CUP|1.0|2.0", "RND|1.0|0.02" },
                Rows(handheld, "MangoMobileTransaction", "SELECT ProductCode, Quantity, Price FROM TransactionInvoiceDetail WHERE Quantity <> 0 ORDER BY ID"));
            // 7.50 + 2.00 + 0.02 = 9.52, with the 0.23 of tax kept apart.
            Assert.Equal(new[] { "9.52|0.23" }, Rows(handheld, "MangoMobileTransaction", "SELECT Amount, Tax FROM TransactionInvoiceHeader"));
            // One payment row, for the rounded 9.75.
            Assert.Equal(new[] { "1|9.75" }, Rows(handheld, "MangoMobileTransaction", "SELECT Type, Amount FROM TransactionPayment"));
        }
    }
}
