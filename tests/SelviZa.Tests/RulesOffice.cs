using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>
    /// The office for the rule tests: the shipped seed with the rows that trigger the invoice and data rules.
    /// Corner Cafe (stop 0 of the route) is taxed by a state and a city authority and holds bottle deposits;
    /// Oak Dental (stop 1) is priced by custom pricing, default product quantity tiers and a price list, and is
    /// past due; Hill School (stop 2) qualifies for a buy-two promotion and is on hold; Lake Motel (stop 3) is
    /// COD, carries an alert with stop flags and a default product. The handheld prints in the app's console
    /// printer mode (to its log), and the truck has a morning load and an office (web connect) load.
    /// </summary>
    public sealed class RulesOffice : Office
    {
        public RulesOffice() : base(seed =>
        {
            string ago(int days) => DateTime.Today.AddDays(-days).ToString("yyyy-MM-ddT00:00:00");
            Upsert(seed, "Branch", @"[{ ""ID"": 1, ""ExchangeRate"": 0, ""UseCustomPricing"": true, ""ShowTaxAuthorityBreakdownOnInvoice"": true,
                ""AgingDaysLevel1"": 30, ""AgingDaysLevel2"": 60, ""AgingDaysLevel3"": 90, ""AgingDaysLevel4"": 120, ""AgingDaysLevel5"": 150 }]");
            Upsert(seed, "HandheldClass", @"[{ ""ID"": 1, ""PrinterCommunication"": 999, ""LogToDatabase"": true, ""LogDebug"": true,
                ""StopFlag1_Image"": 1, ""StopFlag1_Label"": ""Dog on site"", ""StopFlag2_Image"": 2, ""StopFlag2_Label"": ""Ladder needed"",
                ""StopFlag3_Image"": 3, ""StopFlag3_Label"": ""Key in lockbox"", ""StopFlag4_Image"": 4, ""StopFlag4_Label"": ""Cash only"" }]");
            Upsert(seed, "SalesTaxCategory", @"[{ ""ID"": 1, ""Code"": ""A"", ""Description"": ""General"" }, { ""ID"": 2, ""Code"": ""W"", ""Description"": ""Water"" }]");
            Upsert(seed, "SalesTaxAuthority", @"[
                { ""ID"": 1, ""Code"": ""ST"", ""Description"": ""State"", ""TaxableLabel"": ""S"", ""TaxRateA"": 0.0625, ""SalesTaxCategoryID1"": 1, ""TaxRateB"": 0.01, ""SalesTaxCategoryID2"": 2,
                  ""SalesTaxCategoryID3"": 98, ""SalesTaxCategoryID4"": 99 },
                { ""ID"": 2, ""Code"": ""CT"", ""Description"": ""City"", ""TaxableLabel"": ""C"", ""TaxRateA"": 0.0125, ""SalesTaxCategoryID1"": 1,
                  ""SalesTaxCategoryID2"": 97, ""SalesTaxCategoryID3"": 98, ""SalesTaxCategoryID4"": 99 }]");
            Upsert(seed, "SalesTaxCode", @"[{ ""ID"": 1, ""Code"": ""SPR"", ""Description"": ""Springfield"", ""SalesTaxAuthorityID1"": 1, ""SalesTaxAuthorityID2"": 2 }]");
            Upsert(seed, "Product", @"[{ ""ID"": 1, ""TaxCode"": ""W"", ""DepositTypeID"": 1 }, { ""ID"": 2, ""TaxCode"": ""W"" }, { ""ID"": 3, ""TaxCode"": ""A"" },
                { ""ID"": 5, ""Code"": ""DEP"", ""DisplayCode"": ""DEP"", ""Description"": ""Bottle deposit"", ""UnitCode"": ""EA"", ""RetailPrice"": 6.00, ""Type"": 3, ""DepositTypeID"": 1 },
                { ""ID"": 6, ""Code"": ""RND"", ""DisplayCode"": ""RND"", ""Description"": ""Cash rounding"", ""UnitCode"": ""EA"", ""NonInventoryProduct"": true }]");
            Upsert(seed, "DepositType", @"[{ ""ID"": 1, ""Code"": ""5G"", ""Description"": ""5 gal bottle"" }]");
            Upsert(seed, "CustomerDeposit", @"[{ ""ID"": 1, ""CustomerStopID"": 1, ""DepositTypeID"": 1, ""ProductID"": 5, ""Quantity"": 4 }]");
            Upsert(seed, "DefaultProduct", @"[{ ""ID"": 1, ""CustomerStopID"": 2, ""ProductID"": 1, ""Order"": 1, ""Quantity"": 3, ""Price"": 7.25, ""QuantityPricing"": true },
                { ""ID"": 2, ""CustomerStopID"": 5, ""ProductID"": 3, ""Order"": 1, ""Quantity"": 4, ""Price"": 2.00 }]");
            Upsert(seed, "DefaultProductQuantityDiscount", @"[{ ""ID"": 1, ""CustomerStopID"": 2, ""ProductID"": 1, ""QuantityTo"": 4, ""Price"": 7.00 },
                { ""ID"": 2, ""CustomerStopID"": 2, ""ProductID"": 1, ""QuantityTo"": 9, ""Price"": 6.50 }, { ""ID"": 3, ""CustomerStopID"": 2, ""ProductID"": 1, ""QuantityTo"": 0, ""Price"": 0 }]");
            Upsert(seed, "AdvancedPricing", @"[{ ""ID"": 1, ""Code"": ""PL1"", ""Description"": ""Office list"", ""Type"": 3 }]");
            Upsert(seed, "AdvancedPricingCustomer", @"[{ ""ID"": 1, ""CustomerStopID"": 2, ""AdvancedPricingID"": 1 }]");
            Upsert(seed, "AdvancedPricingDetail", @"[{ ""ID"": 1, ""AdvancedPricingID"": 1, ""Type"": 1, ""Code"": ""W3G"", ""ProductID"": 2, ""PricingType"": 3 },
                { ""ID"": 2, ""AdvancedPricingID"": 1, ""Type"": 1, ""Code"": ""W3G"", ""ProductID"": 2, ""PricingType"": 2, ""Price"": 4.75 },
                { ""ID"": 3, ""AdvancedPricingID"": 1, ""Type"": 1, ""Code"": ""CUP"", ""ProductID"": 3, ""PricingType"": 2, ""Price"": 1.50 }]");
            Upsert(seed, "AdvancedPricingDetailQuantityDiscount", @"[{ ""ID"": 1, ""AdvancedPricingDetailID"": 1, ""QuantityTo"": 2, ""Price"": 5.00 },
                { ""ID"": 2, ""AdvancedPricingDetailID"": 1, ""QuantityTo"": 10, ""Price"": 4.60 }]");
            Upsert(seed, "CustomPricing", @"[{ ""ID"": 1, ""CustomerStopID"": 2, ""ProductId"": 3, ""Price"": 1.80 }]");
            Upsert(seed, "PromotionalPrice", @"[{ ""ID"": 1, ""Code"": ""B2G1"", ""Description"": ""Buy 2 W5G, a cup sleeve for 1.00"" }]");
            Upsert(seed, "PromotionalPriceGroup", @"[{ ""ID"": 1, ""Code"": ""PG1"", ""PromotionalPriceID"": 1 }]");
            Upsert(seed, "PromotionalPriceDetail", @"[{ ""ID"": 1, ""PromotionalPriceID"": 1, ""Type"": 0, ""ProductID"": 1, ""Quantity"": 2 },
                { ""ID"": 2, ""PromotionalPriceID"": 1, ""Type"": 1, ""ProductID"": 3, ""Quantity"": 1, ""Price"": 1.00 }]");
            Upsert(seed, "CreditClass", @"[{ ""ID"": 3, ""Code"": ""PD"", ""Description"": ""Past due after 60 days"", ""PastDueAt"": 3 },
                { ""ID"": 4, ""Code"": ""HS"", ""Description"": ""Hold after 90 days"", ""HoldServiceAt"": 4 }]");
            Upsert(seed, "Customer", @"[{ ""ID"": 1, ""Balance"": 650 }, { ""ID"": 2, ""Balance"": 300, ""CreditClassID"": 3 },
                { ""ID"": 3, ""Balance"": 120, ""CreditClassID"": 4, ""PromotionalPriceGroupCode"": ""PG1"" },
                { ""ID"": 5, ""AccountNumber"": ""001005"", ""Name"": ""Lake Motel"", ""Address1"": ""9 Lake Dr"", ""City"": ""Springfield"", ""State"": ""IL"", ""ZIP"": ""62705"",
                  ""CreditLimit"": 100, ""BranchId"": ""01"", ""CreditClassID"": 2 }]");
            Upsert(seed, "OpenItem", $@"[{{ ""ID"": 1, ""CustomerID"": 2, ""InvoiceNumber"": ""000901"", ""InvoiceDate"": ""{ago(10)}"", ""OpenAmount"": 100 }},
                {{ ""ID"": 2, ""CustomerID"": 2, ""InvoiceNumber"": ""000870"", ""InvoiceDate"": ""{ago(75)}"", ""OpenAmount"": 200 }},
                {{ ""ID"": 3, ""CustomerID"": 3, ""InvoiceNumber"": ""000850"", ""InvoiceDate"": ""{ago(100)}"", ""OpenAmount"": 120 }}]");
            Upsert(seed, "CustomerStop", @"[{ ""ID"": 1, ""SalesTaxId"": 1 }, { ""ID"": 2, ""SignatureRequired"": false },
                { ""ID"": 5, ""CustomerID"": 5, ""RouteId"": ""00100500"", ""InternalAccountNumber"": ""001005"", ""Name"": ""Lake Motel"", ""Address1"": ""9 Lake Dr"",
                  ""City"": ""Springfield"", ""State"": ""IL"", ""ZIP"": ""62705"", ""AlertMessage"": ""Gate code 1234"", ""StopFlags"": 5 }]");
            Upsert(seed, "ScheduledStop", @"[{ ""ID"": 4, ""RouteId"": ""00100500"", ""CustomerStopID"": 5, ""CalendarId"": ""C1004"", ""CalendarType"": -2,
                ""SequenceNumber"": ""0040"", ""OriginalSequenceNumber"": ""0040"", ""TicketNumber"": """" }]");
            Upsert(seed, "TruckInventory", @"[{ ""ID"": 1, ""ProductCode"": ""W5G"", ""ProductID"": 1, ""Bay"": 1, ""QuantityDriver"": 20, ""QuantityChecker"": 20, ""LoadType"": 0 },
                { ""ID"": 2, ""ProductCode"": ""CUP"", ""ProductID"": 3, ""Bay"": 1, ""QuantityDriver"": 10, ""QuantityChecker"": 10, ""LoadType"": 0 },
                { ""ID"": 3, ""ProductCode"": ""W3G"", ""ProductID"": 2, ""Bay"": 1, ""QuantityDriver"": 6, ""QuantityChecker"": 6, ""LoadType"": 18 }]");
        }) { }

        /// <summary>Runs the commands after ToRoute; the answer to each command, by the command.</summary>
        public static Func<string, string> Run(Handheld handheld, params string[] commands)
        {
            string[] all = ToRoute.Concat(commands).ToArray();
            string[] screens = handheld.Run(all);
            return command => screens[Array.LastIndexOf(all, command) + 1];
        }

        /// <summary>The rows of a query on one of the device's databases (Documents/NAME.db), each row's columns joined by '|'.</summary>
        public static List<string> Rows(Handheld handheld, string database, string sql) => StopTests.Rows(handheld, database + ".db", sql);

        /// <summary>Changes the device's route database as the office would send it (a branch setting).</summary>
        public static void Patch(Handheld handheld, string sql) => LiveTests.Sql(handheld, sql);

        /// <summary>
        /// The invoice the console printer printed: what it wrote to the app's log (debug rows) while the
        /// invoice printed, without the printer's control bytes.
        /// </summary>
        public static string Printed(Handheld handheld) => Regex.Replace(string.Concat(Rows(handheld, "MangoMobileLoggingApp",
            "SELECT Message FROM LogData WHERE Type = 29 AND ID > (SELECT MIN(ID) FROM LogData WHERE Message = 'Print Invoice - START')" +
            " AND ID < (SELECT MAX(ID) FROM LogData WHERE Message = 'Print Invoice - END') ORDER BY ID")), "\u001b(!.|.)|\r", "", RegexOptions.Singleline);
    }

    [CollectionDefinition("rules office")]
    public class RulesOfficeCollection : ICollectionFixture<RulesOffice> { }
}
