/*
 * Runs the app against an office seeded with one customer's account data and checks how a stop is
 * opened and what that account shows. AccountOffice sets stops to be chosen only by scanning and
 * gives customer stop 1 rows for each account tab. Each test gets its own handheld from the shared
 * office and drives it through StopJobTests.Run. The tests then check the screens, the transaction
 * database and the office's log.
 */
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>
    /// The account office: the shipped seed with stops chosen by scanning (ForceBarcodeScanningForStopSelection), and
    /// Corner Cafe's account: a returned check (its credit status), an open invoice, a package plan, a prepaid product and
    /// a past propane inspection.
    /// </summary>
    public class AccountOffice : SeededOffice
    {
        /// <summary>
        /// The Set entries give field values for row 1 of HandheldClass and Customer. The Add
        /// entries give new rows tied to customer 1 or customer stop 1, and each one feeds one of
        /// the tabs asserted below.
        /// </summary>
        public AccountOffice() : base(
            Set("HandheldClass", 1, new { ForceBarcodeScanningForStopSelection = true }),
            Set("Customer", 1, new { Balance = 120, ReturnedCheckAmount = 45, ReturnedCheckDate = "2026-12-01T00:00:00", ReturnedCheckNumber = "1207" }),
            Add("OpenItem", new { ID = 1, CustomerID = 1, InvoiceKey = "H950", InvoiceNumber = "000950", InvoiceDate = "2026-11-20T00:00:00", OpenAmount = 120 }),
            Add("CustomerPackagePlanProduct", new { ID = 1, CustomerStopID = 1, Type = 0, ProductID = 1, PackagePlanID = 1, QuantityAvailable = 10 }),
            Add("DefaultProduct", new { ID = 1, CustomerStopID = 1, ProductID = 3, Order = 1, Quantity = 2, Price = 2.00, PrePayBalance = 6 }),
            Add("PropaneInspectionHistory", new { ID = 1, CustomerStopID = 1, Date = "2026-10-05T09:30:00", Route = "101", EmployeeName = "Dana Driver", Passed = true, Guid = "5f1c2a9e-0b7d-4c1e-9a57-3d2e8b6f4a10" }))
        { }
    }

    // A stop opened by scanning its account number; the stop's account information from the quick entry.
    public class AccountTests : IClassFixture<AccountOffice>
    {
        /// <summary>
        /// xUnit builds this fixture once and shares it between both tests, so each test starts its
        /// own route with WithRoute instead of changing the office.
        /// </summary>
        readonly AccountOffice office;

        public AccountTests(AccountOffice office) { this.office = office; }

        /// <summary>
        /// Picking from the list is refused, and so is an account number with no customer. The
        /// second "dialog OK" goes back to the route list, and a known account number then opens
        /// its stop.
        /// </summary>
        [Fact]
        public void AStopOpensOnlyFromAScanOfItsCustomersAccountNumber()
        {
            using var handheld = office.WithRoute();
            var after = StopJobTests.Run(handheld, "pick lstStops 1", "dialog OK", "type txtScanned 009999", "dialog OK", "type txtScanned 001002");

            Assert.Contains("dialog: Use the barcode scanner to select the customer", after("pick lstStops 1", 1));
            Assert.Contains("dialog: Customer Not Found", after("type txtScanned 009999", 1));
            Assert.Contains("activity RouteInputActivity", after("dialog OK", 2));
            Assert.Contains("txtCustomer TextView \"Oak Dental\"", after("type txtScanned 001002", 1));
        }

        /// <summary>
        /// The stop is opened by scanning account 001001. Each tab is then checked against the
        /// seeded row it shows, and tab 5's water analysis and tab 6's emailed inspection are
        /// checked where they end up.
        /// </summary>
        [Fact]
        public void TheAccountShowsTheCustomersDataAWaterAnalysisIsSavedAndAnInspectionEmailed()
        {
            using var handheld = office.WithRoute();
            var after = StopJobTests.Run(handheld, "type txtScanned 001001", "tap lblCreditButton", "tab 1", "tab 2", "tab 3", "tab 4",
                "tab 5", "tap btnEditSave", "tap txtValue", "type txtInput 120.5", "type quickEntryTestValuesLocation Kitchen tap", "tap btnEditSave",
                "tab 6", "longtap lblDateTime", "dialog Yes", "type txtInput office@cornercafe.example");

            // Row [25] shows the seeded ReturnedCheckAmount of 45, formatted to two decimals.
            Assert.Matches("activity CreditButtonActivity(.*\n)*  \\[2\\] \"Corner Cafe\"(.*\n)*  \\[25\\] \"Returned check amount\" \\| \"45.00\"", after("tap lblCreditButton", 1));
            Assert.Matches("\\[0\\] \"Delivery Information\"(.*\n)*  \\[2\\] \"Corner Cafe\"", after("tab 1", 1));
            Assert.Contains("[0] \"11/20/2026\" | \"000950\" | \"120.00\"", after("tab 2", 1));
            Assert.Contains("[0] \"[W5G] Spring water 5 gal\" | \"10\" | \"0\"", after("tab 3", 1));
            Assert.Contains("[0] \"[CUP] Paper cups (sleeve)\" | \"6\"", after("tab 4", 1));
            // The typed 120.5 is shown with two decimals but saved as entered, as the row below
            // checks.
            Assert.Contains("txtValue TextView \"120.50\"", after("type txtInput 120.5", 1));
            Assert.Matches("\\[0\\] \"10/05/2026 09:30\" \\| \"101\" \\| \"Dana Driver\" \\| \"Passed\"(.*\n)*tvCustomerAccountNumber TextView \"Account Number 001001\"", after("tab 6", 1));
            Assert.Contains("dialog: Send Inspection - Send the inspection of 10/05/2026", after("longtap lblDateTime", 1));
            Assert.Contains("dialog: Email sent", after("type txtInput office@cornercafe.example", 1));

            // One saved analysis row, carrying the typed depth and location.
            Assert.Equal(new[] { "00100100|120.5|Kitchen tap" }, StopTests.Rows(handheld, "MangoMobileTransaction.db", "SELECT RouteId, WaterWellDepth, WaterTestLocation FROM TransactionSiteWaterAnalysis"));
            // The request sent to the office carries the inspection's seeded Route and Guid and
            // the typed address.
            Assert.Contains("< EMAILINSPECTION|101|5f1c2a9e-0b7d-4c1e-9a57-3d2e8b6f4a10|office@cornercafe.example", office.Log);
        }
    }
}
