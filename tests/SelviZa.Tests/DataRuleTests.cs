using System.IO;
using System.Linq;
using Xunit;
using static SelviZa.Tests.RulesOffice;

namespace SelviZa.Tests
{
    // The data rules the jobs rest on (the credit checks of Customer, the stop flags of CustomerStop,
    // the truck inventory sums), through the rule office's route.
    [Collection("rules office")]
    public class DataRuleTests
    {
        readonly RulesOffice office;

        public DataRuleTests(RulesOffice office) { this.office = office; }

        [Fact]
        public void EachCustomersCreditStatusShowsOnTheRouteAndThePastDueAgingIsKeptWithTheInvoice()
        {
            using var handheld = office.WithRoute();
            var after = Run(handheld, "pick lstStops 1", "tap btnSkip", "pick lstSkipReasons 0", "tap btnNext");

            // Over its credit limit; past due (200 of 300 open for 75 days, past due after 60); on hold (open for 100
            // days, hold after 90); cash on delivery.
            Assert.Matches("lstStops ListView\n  \\[0\\] \"1\" \\| \"O\" \\| \"Corner Cafe\".*\n  \\[1\\] \"2\" \\| \"P\" \\| \"Oak Dental\".*\n" +
                "  \\[2\\] \"3\" \\| \"H\" \\| \"Hill School\".*\n  \\[3\\] \"4\" \\| \"C\" \\| .*\"Lake Motel\"", after("tap btnRouteInput"));
            Assert.Contains("lblCreditButton TextView \"P\"", after("pick lstStops 1"));
            Assert.Equal(new[] { "2|200.0" }, Rows(handheld, "MangoMobileTransaction", "SELECT ScheduledStopID, PastDueBalance FROM TransactionInvoiceHeader"));
        }

        [Fact]
        public void AStopsAlertShowsTheLabelsOfItsSetStopFlags()
        {
            using var handheld = office.WithRoute();
            string alert = Run(handheld, "pick lstStops 3")("pick lstStops 3");

            // Flags 5: the first and the third.
            Assert.Contains("lblAlertMessage TextView \"Gate code 1234\"", alert);
            Assert.Matches("aliasLabelsLayout LinearLayout\n(.*\n)*.*\"Dog on site\"(.*\n)*.*\"Key in lockbox\"", alert);
            Assert.DoesNotContain("Ladder needed", alert);
            Assert.DoesNotContain("Cash only", alert);
        }

        [Fact]
        public void ASaleSendsTheTrucksLoadsAndTheStockTheRemainingStopsCommit()
        {
            using var handheld = office.WithRoute();
            Run(handheld, "pick lstStops 3", "back", "tap btnSave", "type txtAmount 8.00", "tap btnNext");

            // Loaded stock less what was delivered: 20 + 10 + 6 (the office's load) - 4 cups.
            Assert.Equal(new[] { "4|32.0" }, Rows(handheld, "MangoMobileTransaction", "SELECT ScheduledStopID, InventoryQuantityOnTruck FROM TransactionInvoiceHeader"));
            // The live package: the handheld's loads, and per product the loaded stock with what the stops still to
            // visit take by default (Oak Dental's 3 W5G; the cups were delivered).
            string live = Path.GetFileNameWithoutExtension(Directory.GetFiles(Path.Combine(handheld.Folder, "Documents"), "*_RMLive.db").Single());
            Assert.Equal(new[] { "W5G|0|20.0", "CUP|0|10.0" }, Rows(handheld, live, "SELECT ProductCode, LoadType, QuantityDriver FROM TransactionTruckInventory ORDER BY ID"));
            Assert.Equal(new[] { "CUP|10.0|0.0", "W5G|20.0|3.0" }, Rows(handheld, live, "SELECT ProductCode, Quantity, QuantityCommitted FROM TransactionTruckInventoryStatus ORDER BY ProductCode"));
        }
    }
}
