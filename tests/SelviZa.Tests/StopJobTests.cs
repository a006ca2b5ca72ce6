/*
 * Builds xUnit office fixtures from the shipped seed by setting or adding rows in its JSON tables,
 * and tests that drive a handheld through scripted commands against those offices. SeededOffice
 * turns each (table, change) pair into an edit of that table's JSON array and applies the edits in
 * the order given, so a clear followed by an add leaves only the added rows. Each test gets a
 * handheld from its class's shared office. It runs the login and route-input commands and then its
 * own, and looks up the screen the host answered after a chosen occurrence of a command. It then
 * reads back what the app wrote by running SQL against the device's two databases, the transaction
 * one by default.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>
    /// An office whose seed is the shipped one with rows changed and added: each change names a table
    /// and what it does to the table's rows (a JSON array).
    /// </summary>
    public class SeededOffice : Office
    {
        /// <summary>
        /// Hands the base one seed editor that runs every change in turn, so two changes to the
        /// same table build on each other; the stop jobs' office relies on this to clear the
        /// surveys before adding its own.
        /// </summary>
        protected SeededOffice(params (string Table, Action<JsonArray> Change)[] changes) : base(seed =>
        {
            // Set finds its row with First, so a Set that names an ID neither the seed nor an
            // earlier change holds throws here, while the seed is being built.
            foreach (var (table, change) in changes)
                Change(seed, table, change);
        }) { }

        /// <summary>New rows of the table.</summary>
        protected static (string, Action<JsonArray>) Add(string table, params object[] rows) =>
            (table, json => { foreach (object row in rows) json.Add(JsonSerializer.SerializeToNode(row)); });

        /// <summary>Values set on the table's row with that ID.</summary>
        protected static (string, Action<JsonArray>) Set(string table, int id, object values) =>
            (table, json => { foreach (var value in JsonSerializer.SerializeToNode(values).AsObject().ToList()) json.First(d => (int)d["ID"] == id)[value.Key] = value.Value?.DeepClone(); });
    }

    /// <summary>
    /// The stop jobs' office: the shipped seed with the new-customer wizard (its stop, a customer type with a default
    /// product, a start reason, a sales tax code), a promotion for Corner Cafe (two 5 gal buy a free cup sleeve, chosen
    /// from a class), the sale extras' buttons on the confirmation (slots 1 to 6: PAR, level, e-mail, default products,
    /// surveys, lease) with a survey and a lease message, a work billing code, Hill School's alert and the GPS distance
    /// warning (Corner Cafe and Oak Dental have no position), a skip reason that asks for the next delivery date, and two
    /// off-route stops (Bay Bakery in an area, Lake Diner with a position).
    /// </summary>
    public class StopJobsOffice : SeededOffice
    {
        /// <summary>
        /// The Sets run before the Adds for the same tables, and stop 6 and customer 6 carry the
        /// placeholder account NEW that NewCustomer names; the wizard's sale is later booked to
        /// stop 6 as 101-0001. The sale-extra slots 1 to 6 appear on confirmation buttons whose ids
        /// belong to other jobs, as the work-time test's commands show (btnShoppingCart runs PAR,
        /// btnPONumber runs the level).
        /// </summary>
        public StopJobsOffice() : base(
            Set("HandheldClass", 1, new
            {
                NewCustomer = "NEW", UseNewCustomerWizard = true, AutoGPSWarning = 100, UseDefaultLevel = true, DefaultLevel = 5,
                ShowSalesButton_PAR = 1, ShowSalesButton_Bin = 2, ShowSalesButton_EmailCapture = 3, ShowSalesButton_DefaultProductManagement = 4,
                ShowSalesButton_MangoSurvey = 5, ShowSalesButton_Lease = 6, ShowSalesButton_CapturePhoto = 0, LeaseMessage = "<<CUST_NAME>> leases <<EQ_TYPE>> <<SERIAL_NO>> at <<MO_RATE>> a month."
            }),
            Set("CustomerStop", 1, new { Latitude = "", Longitude = "" }),
            Set("CustomerStop", 2, new { Latitude = "", Longitude = "" }),
            Set("CustomerStop", 3, new { AlertMessage = "Dog in the yard: ring first" }),
            Set("CustomerStop", 4, new { ScheduleAreaID = 1, ScheduleSubAreaID = 1, Latitude = "39.7600", Longitude = "-89.7000" }),
            Add("CustomerStop",
                new { ID = 5, CustomerID = 5, RouteId = "00100500", InternalAccountNumber = "001005", Name = "Lake Diner", Address1 = "9 Lake Dr", City = "Springfield", State = "IL", ZIP = "62707", Latitude = "39.7205", Longitude = "-89.6400", UsePriceList = true, PriceListID = 1 },
                new { ID = 6, CustomerID = 6, RouteId = "00100600", InternalAccountNumber = "NEW", Name = "New customer", UsePriceList = true, PriceListID = 1 }),
            Set("Customer", 1, new { PromotionalPriceGroupCode = "P1" }),
            Add("Customer",
                new { ID = 5, AccountNumber = "001005", Name = "Lake Diner", Address1 = "9 Lake Dr", City = "Springfield", State = "IL", ZIP = "62707", CreditLimit = 100, BranchId = "01", CreditClassID = 1 },
                new { ID = 6, AccountNumber = "NEW", Name = "New customer", BranchId = "01", CreditClassID = 1 }),
            Set("Product", 4, new { AllowNextDeliveryDateEntry = true }),
            Add("ScheduleArea", new { ID = 1, Description = "North side" }),
            Add("ScheduleSubArea", new { ID = 1, ScheduleAreaID = 1, Description = "Bakery row" }),
            Add("CustomerType", new { ID = 1, Code = "RES", Description = "Residential", NewCustomerWizardType = true, NewCustomerWizardName = 2, NewCustomerWizardAddress = 1, NewCustomerWizardCity = 1, NewCustomerWizardStartReasonGroup = 1, NewCustomerWizardStartReason = 1 }),
            Add("CustomerTypeDefaultProduct", new { ID = 1, CustomerTypeID = 1, ProductID = 1, Quantity = 2, Price = 7.50 }),
            Add("StartReasonGroups", new { ID = 1, Code = "REF", Label = "Referral", Description = "Referred by a customer" }),
            Add("StartReasons", new { ID = 1, GroupID = "REF", Code = "NEIGH", Description = "A neighbour" }),
            Add("SalesTaxCode", new { ID = 1, Code = "EX", Description = "Exempt" }),
            Add("PromotionalPrice", new { ID = 1, Code = "W5GCUP", Description = "Two 5 gal, a cup sleeve free" }),
            Add("PromotionalPriceGroup", new { ID = 1, Code = "P1", PromotionalPriceID = 1 }),
            Add("PromotionalPriceClass", new { ID = 1, Code = "CUPS", Description = "Cups" }),
            Add("PromotionalPriceClassDetail", new { ID = 1, PromotionalPriceClassID = 1, ProductID = 3 }),
            Add("PromotionalPriceDetail", new { ID = 1, PromotionalPriceID = 1, Type = 0, ProductID = 1, Quantity = 2 }, new { ID = 2, PromotionalPriceID = 1, Type = 1, PromotionalPriceClassID = 1, Quantity = 1, Price = 0 }),
            Add("WorkBilling", new { ID = 1, Code = "SVC", Description = "Cooler service", Billable = true }),
            ("MangoSurveyHeader", rows => rows.Clear()), ("MangoSurveyQuestion", rows => rows.Clear()),    // its survey alone
            Add("MangoSurveyHeader", new { ID = 1, Code = "SVC", HeaderKey = "S1", Name = "Service survey" }),
            Add("MangoSurveyQuestion", new { ID = 1, MangoSurveyHeaderID = 1, DetailKey = "Q1", Text = "Cooler cleaned", QuestionType = 1, DefaultValue = "True" }))
        { }
    }

    // The stop jobs beyond a plain sale, run from the route input on the stop jobs' seed; what each writes is read
    // back from the device's databases.
    public class StopJobTests : IClassFixture<StopJobsOffice>
    {
        /// <summary>
        /// xUnit shares this office across every test in the class, so the seed is built once; each
        /// test's patches touch only the handheld it takes.
        /// </summary>
        readonly StopJobsOffice office;

        public StopJobTests(StopJobsOffice office) { this.office = office; }

        // Runs the commands after the login and route input; what the host answered to the nth giving of a command.
        internal static Func<string, int, string> Run(Handheld handheld, params string[] commands)
        {
            // The route's commands come first, so every index into all, and every count of a
            // command's occurrences, includes them.
            string[] all = Office.ToRoute.Concat(commands).ToArray(), screens = handheld.Run(all);
            // screens[i + 1] is the screen that follows all[i]. For example, if tap btnSave stands
            // at positions 10 and 14, after("tap btnSave", 2) returns screens[15]. An nth beyond
            // the command's occurrences makes ElementAt throw ArgumentOutOfRangeException.
            return (command, nth) => screens[Enumerable.Range(0, all.Length).Where(i => all[i] == command).ElementAt(nth - 1) + 1];
        }

        /// <summary>
        /// Takes the SQL before the database, the reverse of StopTests.Rows, and defaults to the
        /// transaction database; pass MangoMobile.db to read the route's own tables.
        /// </summary>
        static System.Collections.Generic.List<string> Rows(Handheld handheld, string sql, string database = "MangoMobileTransaction.db") => StopTests.Rows(handheld, database, sql);

        /// <summary>
        /// Walks the wizard from customer type to sales tax, then completes the sale of the type's
        /// default product: 2 W5G at 7.50 make the 15.00 that is entered and saved.
        /// </summary>
        [Fact]
        public void ANewCustomerIsSignedUpThroughTheWizardAndSoldItsTypesDefaultProduct()
        {
            using var handheld = office.WithRoute();
            // The three btnContinue taps step through type, reason group and reason; the three
            // txtString entries answer the name, address and city prompts in that order.
            var after = Run(handheld, "tap btnOffRoute", "tap btnNewCustomer", "pick lstCustomerType 0", "tap btnContinue", "pick lstReasonGroup 0", "tap btnContinue",
                "pick lstReason 0", "tap btnContinue", "type txtString Maple Dental", "type txtString 5 Maple Ave", "type txtString Springfield",
                "pick lstSalesTax 0", "tap btnSave", "type txtAmount 15.00", "tap btnNext");

            Assert.Contains("[0] \"RES\" | \"Residential\"", after("tap btnNewCustomer", 1));
            Assert.Contains("[0] \"REF\" | \"Referral\" | \"Referred by a customer\"", after("tap btnContinue", 1));
            Assert.Contains("[0] \"NEIGH\" | \"A neighbour\"", after("tap btnContinue", 2));
            // The third Continue, after the start reason is picked, opens the first text prompt,
            // which asks for the name.
            Assert.Contains("lblString TextView \"Enter the Name\"", after("tap btnContinue", 3));
            Assert.Contains("lblString TextView \"Enter the City\"", after("type txtString 5 Maple Ave", 1));
            // The tax code list follows the city entry and shows code and description joined.
            Assert.Contains("[0] \"EX - Exempt\"", after("type txtString Springfield", 1));
            // Picking the tax code opens quick entry already holding the customer type's default
            // product, 2 @ 7.50, so the invoice total is 15.00 before anything is typed.
            Assert.Matches("activity QuickEntryActivity(.*\n)*  \\[0\\] \"\\[W5G\\] Spring water 5 gal  2 @ 7.50\"(.*\n)*.*Invoice Total: 15.00", after("pick lstSalesTax 0", 1));
            Assert.Contains("activity RouteInputActivity", after("tap btnNext", 1));

            // Single fails unless exactly one invoice was written; its GUID is what ties the
            // new-customer row to the sale.
            string guid = Rows(handheld, "SELECT GUID FROM TransactionInvoiceHeader").Single();
            // The new customer gets account 101-0001 in place of the NEW placeholder, and its
            // invoice carries that account as its RouteId on stop 6.
            Assert.Equal(new[] { "101-0001|Maple Dental|5 Maple Ave|Springfield|RES|REF|NEIGH|EX|" + guid },
                Rows(handheld, "SELECT AccountNumber, Name, Address1, City, CustomerTypeCode, StartReasonGroupCode, StartReasonCode, SalesTaxCode, TransactionInvoiceHeaderGuid FROM TransactionNewCustomer"));
            Assert.Equal(new[] { "6|101-0001|EX|15.0" }, Rows(handheld, "SELECT CustomerStopID, RouteId, SalesTaxCode, Amount FROM TransactionInvoiceHeader"));
            Assert.Equal(new[] { "W5G|2.0|7.5" }, Rows(handheld, "SELECT ProductCode, Quantity, Price FROM TransactionInvoiceDetail"));
            // Amount <> 0 keeps only the nonzero payment rows, so the check sees the 15.00
            // entered.
            Assert.Equal(new[] { "1|15.0" }, Rows(handheld, "SELECT Type, Amount FROM TransactionPayment WHERE Amount <> 0"));
        }

        // While the wizard's new customer is still set, the other customers keep their own account numbers: Corner Cafe's
        // invoice reprinted, Hill School's alert, and Hill School's note and sale, which are no new customer's nor count as one.
        [Fact]
        public void TheOtherCustomersKeepTheirOwnAccountsAfterTheWizardsSale()
        {
            using var handheld = office.WithRoute();
            // The printout is checked after the run through RulesOffice.Printed, which is why
            // these printing and logging settings are patched onto the device first.
            RulesOffice.Patch(handheld, "UPDATE HandheldClass SET PrinterCommunication = 999, LogToDatabase = 1, LogDebug = 1");     // prints to the app's log
            // The order is Corner Cafe's sale, the wizard's sale, Corner Cafe again (Yes, then No
            // on its dialogs), and then Hill School, lstStops index 2, with its alert, note and
            // sale.
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W3G", "type txtAmount 2", "tap btnSave", "type txtAmount 10.50", "tap btnNext",
                "tap btnOffRoute", "tap btnNewCustomer", "pick lstCustomerType 0", "tap btnContinue", "pick lstReasonGroup 0", "tap btnContinue",
                "pick lstReason 0", "tap btnContinue", "type txtString Maple Dental", "type txtString 5 Maple Ave", "type txtString Springfield",
                "pick lstSalesTax 0", "tap btnSave", "type txtAmount 15.00", "tap btnNext", "pick lstStops 0", "dialog Yes", "dialog No",
                "pick lstStops 2", "tap btnContinue", "tap btnSalesNotes", "tap btnKeyboardInput", "type txtInput Ring twice", "dialog No", "back",
                "type txtProductCode W3G", "type txtAmount 2", "tap btnSave", "type txtAmount 10.50", "tap btnNext");

            // The reprint must carry Corner Cafe's own account, even though the wizard's 101-0001
            // is still set.
            Assert.Contains("\nAccount # 001001\n", RulesOffice.Printed(handheld));
            // Only the start of Hill School's number, up to the dash, is matched on the alert
            // screen.
            Assert.Contains("lblAlertMessageAccountNo TextView \"Account No.: 001003-", after("pick lstStops 2", 1));
            Assert.Contains("activity RouteInputActivity", after("tap btnNext", 3));
            // Three invoices in the order they were made: each RouteId is that stop's own, and
            // only stop 6 has 101-0001.
            Assert.Equal(new[] { "1|00100100", "6|101-0001", "3|00100300" }, Rows(handheld, "SELECT CustomerStopID, RouteId FROM TransactionInvoiceHeader ORDER BY ID"));
            Assert.Equal(new[] { "6|101-0001" }, Rows(handheld, "SELECT h.CustomerStopID, n.AccountNumber FROM TransactionNewCustomer n JOIN TransactionInvoiceHeader h ON h.GUID = n.TransactionInvoiceHeaderGuid"));
            Assert.Equal(new[] { "3|00100300|Ring twice" }, Rows(handheld, "SELECT CustomerStopID, RouteId, Text FROM TransactionNote"));
            // Only the wizard's sale raises the count, which is read from the route database.
            Assert.Equal(new[] { "1" }, Rows(handheld, "SELECT NewCustomerCount FROM TodaysRoute", "MangoMobile.db"));
        }

        /// <summary>
        /// Buying 4 W5G qualifies twice for the two-5-gal promotion. A take of 3 is refused and 2
        /// is confirmed, then 2 cups are chosen from the CUPS class at 0.00, which leaves the total
        /// at 4 × 7.50 = 30.00.
        /// </summary>
        [Fact]
        public void APromotionIsTakenTwiceAndItsFreeCupsChosenFromTheClass()
        {
            using var handheld = office.WithRoute();
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 4", "tap btnSave", "pick lstPromotionalHeader 0",
                "tap btnContinue", "type txtQuantity 3", "tap btnContinue", "dialog OK", "type txtQuantity 2", "tap btnContinue", "dialog Yes",
                "pick lstProducts 0", "type txtQuantity 2", "tap btnContinue", "type txtAmount 30.00", "tap btnNext");

            // The last column is the number of times it qualifies: 4 bought ÷ 2 needed = 2.
            Assert.Contains("[0] \"W5GCUP\" | \"Two 5 gal, a cup sleeve free\" | \"2\"", after("tap btnSave", 1));
            // The class line shows 1 free per qualification at 0.00, followed by its one member
            // product, CUP.
            Assert.Contains("[0] \"CUPS\" | \"Cups\" | \"Qty: 1\" | \"0.00\"\n  [1] \"[CUP] \" | \"Paper cups (sleeve)\"", after("pick lstPromotionalHeader 0", 1));
            Assert.Contains("dialog: You cannot take more than the qualified quantity of 2.", after("tap btnContinue", 2));
            Assert.Contains("dialog: Take 2 of the 2 qualified?", after("tap btnContinue", 3));
            // After the take is confirmed, the selection starts at 0 of the 2 taken.
            Assert.Contains("lblSelected TextView \"0 selected of 2\"", after("dialog Yes", 1));
            Assert.Contains("lblSelected TextView \"2 selected of 2\"", after("type txtQuantity 2", 2));
            Assert.Contains("txtInvoiceAmount TextView \"Invoice total:  30.00\"", after("tap btnContinue", 4));
            Assert.Contains("activity RouteInputActivity", after("tap btnNext", 1));

            Assert.Equal(new[] { "1|30.0" }, Rows(handheld, "SELECT CustomerStopID, Amount FROM TransactionInvoiceHeader"));
            // The free cups are a separate line at price 0 tagged with the promotion code; the
            // bought W5G line has no code.
            Assert.Equal(new[] { "W5G|4.0|7.5|", "CUP|2.0|0.0|W5GCUP" }, Rows(handheld, "SELECT ProductCode, Quantity, Price, PromotionCode FROM TransactionInvoiceDetail ORDER BY ID"));
        }

        /// <summary>
        /// With a second free detail inserted, the promotion gives a product and a class. Taking it
        /// once must use one of the two qualifications, not one for each free detail.
        /// </summary>
        [Fact]
        public void APromotionGivingAProductAndAClassIsCountedOnceWhenTaken()
        {
            using var handheld = office.WithRoute();
            RulesOffice.Patch(handheld, "INSERT INTO PromotionalPriceDetail (ID, PromotionalPriceID, Type, ProductID, Quantity, Price, DiscountedPercentage) VALUES (3, 1, 1, 2, 1, 0, 0)");     // a 3 gal free too
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 4", "tap btnSave", "pick lstPromotionalHeader 0",
                "tap btnContinue", "type txtQuantity 1", "tap btnContinue", "dialog Yes", "pick lstProducts 0", "type txtQuantity 1", "tap btnContinue");

            // Taken once of the two it qualifies for: it is offered once more.
            Assert.Matches("activity PromotionalAvailableActivity(.*\n)*  \\[0\\] \"W5GCUP\" \\| \"Two 5 gal, a cup sleeve free\" \\| \"1\"", after("tap btnContinue", 3));
        }

        /// <summary>
        /// Records work time before the sale, runs each sale extra from the confirmation, then
        /// signs and finishes, and checks that each extra's table holds one row tied to the
        /// invoice.
        /// </summary>
        [Fact]
        public void WorkTimeAndTheSaleExtrasAreSavedWithTheSale()
        {
            using var handheld = office.WithRoute();
            // The trailing comments say which extra each group of commands runs; the buttons' ids
            // don't.
            var after = Run(handheld, "pick lstStops 0", "tap btnWorkTime", "tap btnAdd", "type txtHours 1.5", "type txtComment Cleaned the cooler", "tap btnSave", "back",
                "type txtProductCode W3G", "type txtAmount 2", "tap btnSave", "type txtAmount 10.50",
                "tap btnShoppingCart", "type txtProductCode W5G", "type txtNewPAR 6", "type txtRemainingPAR 2", "tap btnContinue",     // competitor PAR
                "tap btnPONumber", "pick lstLevel 3",                                                                                // the level left
                "tap btnCapturePhoto", "type txtBillingEmail ap@cornercafe.example", "check chkBillingSendNow", "tap btnSave",        // notification
                "tap btnStopMileage", "type txtProductCode CUP", "type txtQuantity 3", "tap btnContinue",                            // default products
                "tap btnCloseTicket", "pick lstSurvey 0", "tap btnBottomButton", "dialog No", "tap btnContinue",                    // surveys
                "tap btnGPSCapture", "type txtInput C2002", "pick lstEquipmentType 0", "type txtInput 12.50", "tap btnContinue",      // a lease
                "sign scvSignature", "type txtEnterSigneeName Pat Owner", "tap btnSave", "tap btnNext");

            // The 1.5 typed is shown with two decimals and is stored as 1.5 under the SVC billing
            // code.
            Assert.Contains("[0] \"SVC\" | \"Hours required\" | \"\" | \"\" | \"\" | \"1.50 hours\"", after("tap btnSave", 1));
            Assert.Contains("[0] \"W5G Spring water 5 gal  New PAR: 6 Remaining: 2\"", after("type txtRemainingPAR 2", 1));
            // UseDefaultLevel with DefaultLevel 5 preselects item 5 before item 3 is picked, and 3
            // is the level the header stores.
            Assert.Contains("lstLevel ListView selected=5", after("tap btnPONumber", 1));
            Assert.Contains("[0] \"CUP Paper cups (sleeve): 3\"", after("type txtQuantity 3", 1));
            Assert.Contains("#10001 CheckBox \"Cooler cleaned\" checked", after("pick lstSurvey 0", 1));
            Assert.Contains("[0] \"Service survey  (done)\"", after("dialog No", 1));
            // The lease message's tokens are filled in: customer name Corner Cafe, equipment type
            // Water cooler, serial C2002 and rate 12.50.
            Assert.Contains("txtAgreement TextView \"Corner Cafe leases Water cooler C2002 at 12.50 a month.\"", after("type txtInput 12.50", 1));
            Assert.Contains("activity RouteInputActivity", after("tap btnNext", 1));

            Assert.Equal(new[] { "10.5|3" }, Rows(handheld, "SELECT Amount, Level FROM TransactionInvoiceHeader"));
            // The subquery works only because the run leaves a single invoice header; each of
            // these tables must hold exactly one row linked to it.
            foreach (string table in new[] { "TransactionWorkTime", "TransactionPAR", "TransactionNotification", "TransactionMangoSurveyHeader", "TransactionLeaseAgreement" })
                Assert.Equal(new[] { "1" }, Rows(handheld, "SELECT COUNT(*) FROM " + table + " WHERE TransactionInvoiceHeaderGuid = (SELECT GUID FROM TransactionInvoiceHeader)"));
            Assert.Equal(new[] { "SVC|1.5|Cleaned the cooler" }, Rows(handheld, "SELECT WorkBillingCode, Hours, Notes FROM TransactionWorkTime"));
            Assert.Equal(new[] { "W5G|6.0|2.0" }, Rows(handheld, "SELECT ProductCode, QuantityNew, QuantityReported FROM TransactionPAR"));
            Assert.Equal(new[] { "ap@cornercafe.example|1|0" }, Rows(handheld, "SELECT BillingEmail, BillingEmailSendNow, BillingEmailAlways FROM TransactionNotification"));
            Assert.Equal(new[] { "CUP|3.0|1" }, Rows(handheld, "SELECT ProductCode, Quantity, NewDefaultProduct FROM TransactionDefaultProduct"));
            // The question's DefaultValue True, left checked, is stored as 1.
            Assert.Equal(new[] { "SVC|Q1|1" }, Rows(handheld, "SELECT h.Code, q.DetailKey, q.FieldValue FROM TransactionMangoSurveyHeader h JOIN TransactionMangoSurveyQuestion q ON q.TransactionMangoSurveyHeaderGuid = h.GUID"));
            // length(Signature) > 0 checks that a signature was captured without comparing its
            // bytes.
            Assert.Equal(new[] { "1|Pat Owner|1" }, Rows(handheld, "SELECT ManualLease, PrintName, length(Signature) > 0 FROM TransactionLeaseAgreement"));
        }

        /// <summary>
        /// Deleting the only work-time entry must clear the selection, so the second Delete brings
        /// an error and a disabled button rather than a crash.
        /// </summary>
        [Fact]
        public void ADeletedWorkTimeEntryLeavesNothingSelectedToDeleteAgain()
        {
            using var handheld = office.WithRoute();
            var after = Run(handheld, "pick lstStops 0", "tap btnWorkTime", "tap btnAdd", "type txtHours 1.5", "tap btnSave", "pick lstWorkTime 0",
                "tap btnDelete", "dialog Yes", "tap btnDelete");

            // The prompt names the code and hours of the selected entry.
            Assert.Contains("dialog: Delete work time SVC (1.5 hours)?", after("tap btnDelete", 1));
            Assert.Matches("^error: .*\nactivity ViewWorkTimeActivity(.*\n)*btnDelete ImageButton disabled", after("tap btnDelete", 2));
            Assert.DoesNotContain("crash:", after("tap btnDelete", 2));
        }

        /// <summary>
        /// Backing out of a survey and confirming leaves it not done, and reopening it starts again
        /// from the question's default, checked.
        /// </summary>
        [Fact]
        public void ASurveyLeftWithoutSavingIsNotDoneAndOpensAgainWithItsDefaults()
        {
            using var handheld = office.WithRoute();
            var after = Run(handheld, "pick lstStops 0", "type txtProductCode W3G", "type txtAmount 2", "tap btnSave", "type txtAmount 10.50",
                "tap btnCloseTicket", "pick lstSurvey 0", "back", "dialog Yes", "pick lstSurvey 0");

            // The newline right after the name checks that no (done) follows it.
            Assert.Contains("[0] \"Service survey\"\n", after("dialog Yes", 1));
            Assert.Contains("#10001 CheckBox \"Cooler cleaned\" checked", after("pick lstSurvey 0", 2));
        }

        /// <summary>
        /// Hill School (stop 3, lstStops index 2) is picked from a GPS point away from its
        /// position, so both the alert and the distance warning come before the history,
        /// instructions and skip jobs.
        /// </summary>
        [Fact]
        public void OnArrivalTheAlertAndDistanceShowThenAPastInvoiceIsEmailedTheAddressAndInstructionsChangedAndTheStopSkippedToANextDate()
        {
            using var handheld = office.WithRoute();
            // Both dates use MM/dd/yyyy in the invariant culture. Today is refused and today + 7
            // is accepted, so the stored OrderDate depends on the day the test runs.
            string today = DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), next = DateTime.Today.AddDays(7).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            var after = Run(handheld, "gps 39.7950 -89.6550", "pick lstStops 2", "tap btnContinue", "back",
                "tap btnHistory", "pick lstHistories 0", "dialog Email", "type txtInput office@hill.example", "dialog OK", "back",
                "tap btnInstructions", "tab 3", "tab 0", "tap btnMenu", "type txtNewAddress1 9 Hill Rd", "tap btnMenu",
                "tab 2", "tap btnMenu", "type txtEditNote Gate code 1234", "tap btnMenu", "back",
                "tap btnSkip", "pick lstSkipReasons 0", "tap btnNext", "type txtDate " + today, "dialog OK", "type txtDate " + next);

            // Besides its screen, the alert raises a notification titled Alert Message.
            Assert.Matches("activity AlertMessageActivity(.*\n)*lblAlertMessage TextView \"Dog in the yard: ring first\"(.*\n)*notification [0-9]+: Alert Message", after("pick lstStops 2", 1));
            // 701.15 meters from the truck's point to the stop is far above the AutoGPSWarning of
            // 100 set in the seed, so the warning shows.
            Assert.Matches("activity GPSDistanceWarningActivity(.*\n)*stop_lat EditText \"39.7900\"(.*\n)*distance_value TextView \"Distance: 701.15 meters\"", after("tap btnContinue", 1));
            Assert.Contains("dialog: Email invoice 000990 to the customer?", after("pick lstHistories 0", 1));
            Assert.Contains("dialog: The invoice was emailed.", after("type txtInput office@hill.example", 1));
            // Instructions tab 3 shows the alert text; the gate code is typed later on tab 2.
            Assert.Contains("txtAdditionalInfo TextView \"Dog in the yard: ring first\"", after("tab 3", 1));
            Assert.Contains("txtAdditionalInfo TextView \"Gate code 1234\"", after("tap btnMenu", 4));
            Assert.Contains("activity InputNextDeliveryDateActivity", after("tap btnNext", 1));
            // A date equal to today is refused with a dialog; the later date then ends the skip at
            // the route input.
            Assert.Contains("dialog: Enter a next delivery date after today", after("type txtDate " + today, 1));
            Assert.Contains("activity RouteInputActivity", after("type txtDate " + next, 1));

            // The office's log must hold an EMAIL request ending with the address typed.
            Assert.Contains("< EMAIL|101|H990|20261129|office@hill.example", office.Log);
            // DISTINCT folds repeated address rows into one; only Address1 was changed.
            Assert.Equal(new[] { "00100300|Hill School|9 Hill Rd|Springfield" }, Rows(handheld, "SELECT DISTINCT RouteId, Name, Address1, City FROM TransactionDeliveryAddress"));
            // The note is written as a type 1 driver instruction and also into the stop's
            // SiteInstructions in the route database.
            Assert.Equal(new[] { "3|1|Gate code 1234" }, Rows(handheld, "SELECT CustomerStopID, Type, Message FROM TransactionDriverInstructions"));
            Assert.Equal(new[] { "Gate code 1234" }, Rows(handheld, "SELECT SiteInstructions FROM CustomerStop WHERE ID = 3", "MangoMobile.db"));
            // The skip is saved as an invoice of 0.0 on scheduled stop 3 with product 4, which the
            // seed lets ask for a next delivery date, dated at midnight of the date entered.
            Assert.Equal(new[] { "3|4|" + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "T00:00:00.000|0.0" },
                Rows(handheld, "SELECT ScheduledStopID, SkipReasonProductID, OrderDate, Amount FROM TransactionInvoiceHeader"));
        }

        /// <summary>
        /// Adds Bay Bakery by area and Lake Diner by distance; each takes the next place after the
        /// route's three stops.
        /// </summary>
        [Fact]
        public void OffRouteStopsAreAddedByAreaAndNearMeAfterTheRoutesStops()
        {
            using var handheld = office.WithRoute();
            // Each way needs two saves: the first goes to the confirmation with all checked, the
            // second adds the stops to the route input. The GPS point is about 70 m from Lake
            // Diner (0.0005° of latitude ≈ 56 m, 0.0005° of longitude ≈ 43 m there), which is
            // within One Mile.
            var after = Run(handheld, "tap btnOffRoute", "tap btnArea", "check chkSelectAll", "tap btnSave", "tap btnSave",
                "gps 39.7210 -89.6405", "tap btnOffRoute", "tap btnNearMe", "tap btnAcceptCapture", "check chkSelectAll", "tap btnSave", "tap btnSave");

            // The area lists come from stop 4's ScheduleAreaID and ScheduleSubAreaID, the only
            // area and sub-area seeded.
            Assert.Matches("Make Route by Area\"\nlstCustomer ListView\n  \\[0\\] \"Bay Bakery\" \\| \"3 Bay St\"(.*\n)*spnArea Spinner selected=0\n  \\[0\\] \"North side\"\nspnSubArea Spinner selected=0\n  \\[0\\] \"Bakery row\"", after("tap btnArea", 1));
            Assert.Matches("activity OffRouteConfirmSelectionActivity.*\nlstCustomer ListView\n  \\[0\\] \"Bay Bakery\" \\| \"3 Bay St\" \\| \"\" checked", after("tap btnSave", 1));
            Assert.Contains("[3] \"4\" | \"C\" | \"\" | \"Bay Bakery\"", after("tap btnSave", 2));
            Assert.Matches("Make Route by Distance\"\nlstCustomer ListView\n  \\[0\\] \"Lake Diner\" \\| \"9 Lake Dr\"(.*\n)*spnDistance Spinner selected=0\n  \\[0\\] \"One Mile\"", after("tap btnAcceptCapture", 1));
            Assert.Contains("[4] \"5\" | \"Lake Diner\"", after("tap btnSave", 4));

            // Both databases must hold the added stops at sequence 0040 and 0050, after the
            // route's 0010 to 0030, with calendar type -8.
            foreach (string database in new[] { "MangoMobile.db", "MangoMobileTransaction.db" })
                Assert.Equal(new[] { "4|0040|-8", "5|0050|-8" }, Rows(handheld, "SELECT CustomerStopID, SequenceNumber, CalendarType FROM ScheduledStop WHERE OffRouteScheduled ORDER BY ID", database));
        }

        /// <summary>
        /// With both major-account colour flags on, the name search still lists Lake Diner, with an
        /// empty first column.
        /// </summary>
        [Fact]
        public void WithMajorAccountColoursOnTheOffRouteSearchListsItsStops()
        {
            using var handheld = office.WithRoute();
            LiveTests.Sql(handheld, "UPDATE HandheldClass SET UseMajorAccountCodeColorForUnservicedStop = 1, ShowMajorAccountCodeColorForAllStops = 1");
            var after = Run(handheld, "tap btnOffRoute", "tap btnName", "type txtOSASearchText Lake");

            Assert.Contains("[0] \"\" | \"Lake Diner\" | \"9 Lake Dr\" | \"Springfield, IL 62707\"", after("type txtOSASearchText Lake", 1));
        }
    }

    /// <summary>The Axon office: the shipped seed with the Axon module on, Corner Cafe's well, a disposal and the oil haul product.</summary>
    public class AxonOffice : SeededOffice
    {
        /// <summary>
        /// Turns on the Axon module for branch 1 and gives Corner Cafe (stop 1) a well, plus one
        /// disposal site and product 100 priced 45.00.
        /// </summary>
        public AxonOffice() : base(
            Set("Branch", 1, new { AxonModule = true }),
            Add("AxonLocation", new { ID = 1, CustomerStopID = 1, LocationId = "W1", LoadAt = "North well 1", PurchaseOrderNumber = "PO-77", Message = "" }),
            Add("AxonUnloadLocation", new { ID = 1, LocationId = "D1", UnloadAt = "Disposal 1", Note = "", Company = "Acme Disposal" }),
            Add("Product", new { ID = 5, Code = "100", DisplayCode = "100", Description = "Crude oil haul", UnitCode = "EA", RetailPrice = 45.00 }))
        { }
    }

    // The Axon load ticket, from the Axon route input.
    public class AxonTests : IClassFixture<AxonOffice>
    {
        readonly AxonOffice office;

        public AxonTests(AxonOffice office) { this.office = office; }

        /// <summary>
        /// Picks Corner Cafe's well, fills and prints the load ticket, unloads at the disposal and
        /// finishes the haul, then checks the saved rows and both printouts.
        /// </summary>
        [Fact]
        public void TheLoadTicketIsFilledPrintedAndTheHaulSavedAndPrinted()
        {
            using var handheld = office.WithRoute();
            var after = StopJobTests.Run(handheld, "pick lstStops 0", "pick lstLocations 0", "tap btnContinue",
                "check AxonInput1BtnOil", "check AxonInput1BtnPG2", "pick AxonInput1SpnHazard 5", "pick AxonInput1SpnControl 4", "pick AxonInput1SpnUN 1",
                "tap AxonInput1TxtStartGauge1", "type txtInput 130", "tap AxonInput1TxtFinalGauge1", "type txtInput 10", "tap AxonInput1TxtTemperature", "type txtInput 15",
                "tap AxonInput1TxtHourly", "keys txtCharged1 1.25", "tap btnContinue", "tap AxonInput1Print", "pick lstPairedDevices 0", "tap AxonInput1Continue",
                "pick lstUnloadLocations 0", "tap btnContinue", "tap btnNext");

            // tap btnRouteInput comes from Office.ToRoute, which is why it can be looked up here
            // though this test doesn't pass it.
            Assert.Contains("activity AxonRouteInputActivity", after("tap btnRouteInput", 1));
            Assert.Contains("[0] \"North well 1\"", after("pick lstStops 0", 1));
            Assert.Contains("activity AxonInputPage1Activity: Corner Cafe - Waybill No. 1000", after("tap btnContinue", 1));
            // The total gauge is start minus final: 130 − 10 = 120.
            Assert.Contains("AxonInput1TxtTotalGauge TextView \"120\"", after("type txtInput 10", 1));
            Assert.Contains("AxonInput1TxtHourly TextView \"1.25\"", after("tap btnContinue", 2));
            Assert.Contains("AxonInput1Continue ImageButton disabled", after("tap btnContinue", 2));      // not before the ticket is printed
            // Printing to the paired device enables Continue; the newline right after ImageButton
            // shows that no disabled follows.
            Assert.Contains("AxonInput1Continue ImageButton\n", after("pick lstPairedDevices 0", 1));
            Assert.Contains("[0] \"Acme Disposal\"", after("tap AxonInput1Continue", 1));
            Assert.Contains("txtValue TextView \"1\"", after("tap btnContinue", 3));
            Assert.Contains("activity AxonRouteInputActivity", after("tap btnNext", 1));

            // The spinner picks are stored as their values: hazard pick 5 as 04 - Road conditions
            // poor, UN pick 1 as 1267, and PG2 as packing group 2.
            Assert.Equal(new[] { "W1|D1|100|130|10|15|1.25|04 - Road conditions poor|1267|2" },
                StopTests.Rows(handheld, "MangoMobileTransaction.db", "SELECT LocationId, UnloadLocationId, ProductCode, GaugeStart1, GaugeFinal1, Temperature, TimeCharged1, Hazard, UNNumber, PackingGroup FROM TransactionAxon"));
            // One haul of product 100 at 45.00 makes the invoice, numbered 001000, and the haul's
            // printout carries it as F001000.
            Assert.Equal(new[] { "001000|45.0" }, StopTests.Rows(handheld, "MangoMobileTransaction.db", "SELECT InvoiceNumber, Amount FROM TransactionInvoiceHeader"));
            Assert.Equal(new[] { "100|1.0|45.0" }, StopTests.Rows(handheld, "MangoMobileTransaction.db", "SELECT ProductCode, Quantity, Price FROM TransactionInvoiceDetail"));
            // Files are sorted by path, so the check relies on the printed files' names sorting in
            // print order; if no printed folder exists, GetFiles throws.
            string[] printed = Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), "*.txt").OrderBy(d => d).Select(File.ReadAllText).ToArray();
            Assert.Equal(2, printed.Length);                                                            // the ticket at the well, and the haul's
            Assert.Contains("Origin: North well 1", printed[0]);
            Assert.DoesNotContain("Destination", printed[0]);
            foreach (string line in new[] { "Destination: Disposal 1", "Hazard: 04 - Road conditions poor", "Start     130 m3", "Final      10 m3", "TIME CHARGED  1.25", "TICKET # F001000" })
                Assert.Contains(line, printed[1]);
        }
    }
}
