/*
 * Drives whole sales, skips and off-route sales through a Handheld taken from the shared Office
 * fixture, then checks both the screens shown and the rows left in the device's databases. Run
 * returns one more screen than commands: the first screen comes before any command, and each later
 * one follows the command before it. Each test prefixes Office.ToRoute to reach the route input
 * before its own steps. Rows opens a database read-only and flattens each result row into a
 * '|'-joined string, so the expected rows are written as plain text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;
using Xunit;

namespace SelviZa.Tests
{
    // Stops serviced from the route input on the seed's route, as the driver does it; what each job
    // writes is read back from the device's databases.
    [Collection("office")]
    public class StopTests
    {
        /// <summary>
        /// xUnit supplies the one Office of the "office" collection to every test class in it, and
        /// tests in one collection do not run in parallel.
        /// </summary>
        readonly Office office;

        public StopTests(Office office) { this.office = office; }

        [Fact]
        public void ASaleIsPricedPaidByCheckAndCashWithChangeSignedAndPrinted()
        {
            using var handheld = office.WithRoute();
            string[] commands = Office.ToRoute.Concat(new[] {
                "pick lstStops 1", "type txtProductCode W5G", "tap btnSave",                  // no quantity yet: Save is refused
                "type txtAmount 2", "type txtProductCode CUP", "type txtAmount 3", "tap btnSave",
                "pick spnPaymentType 1", "type txtCheckNumber 4711", "keys txtAmount 15",    // payment 1: a check
                "pick spnPaymentNumber 1", "pick spnPaymentType 0", "keys txtAmount 20", "tap btnChange", "tap btnContinue",
                "type txtAmount 6.00",                                                        // Done: on to the confirmation
                "tap btnUp", "tap btnNext", "sign scvSignature", "tap btnSave",                     // one copy; the stop wants a signature
                "pick lstPairedDevices 0", "dialog No" }).ToArray();                                  // the ESC/POS printer
            string[] screens = handheld.Run(commands);
            // Uses the command's first occurrence only, so the repeated "tap btnSave" is looked up
            // by hand below.
            Func<string, string> after = command => screens[Array.IndexOf(commands, command) + 1];

            Assert.Contains("txtCustomer TextView \"Oak Dental\"", after("pick lstStops 1"));
            // The first Save came before any quantity, so the screen after it is still the
            // quantity entry.
            Assert.Contains("activity ShoppingCartEnterQuantityActivity", screens[Array.IndexOf(commands, "tap btnSave") + 1]);
            // 2 × 7.50 + 3 × 2.00 = 21.00, the total checked next.
            Assert.Matches("\\[0\\] \"\\[W5G\\] Spring water 5 gal  2 @ 7.50\"\n  \\[1\\] \"\\[CUP\\] Paper cups \\(sleeve\\)  3 @ 2.00\"", after("type txtAmount 3"));
            Assert.Contains("Invoice Total: 21.00", after("type txtAmount 3"));
            // The 21.00 total is split into a 15 check and 6 cash; 20 tendered against the 6
            // leaves 14.00 change.
            Assert.Contains("lblChange TextView \"Change: 14.00\"", after("tap btnChange"));
            Assert.Contains("activity ConfirmSaleActivity", after("type txtAmount 6.00"));
            Assert.Contains("activity SignatureCaptureActivity", after("tap btnNext"));
            // The last Save, on the signature screen, leads to the printer choice.
            Assert.Contains("activity BluetoothDevicesActivity", screens[Array.LastIndexOf(commands, "tap btnSave") + 1]);
            Assert.Contains("dialog: Reprint invoice?", after("pick lstPairedDevices 0"));
            Assert.Contains("activity RouteInputActivity", after("dialog No"));

            // length(Signature) > 0 comes back as 1 when a signature was stored.
            Assert.Equal(new[] { "001000|2|21.0|1" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT InvoiceNumber, ScheduledStopID, Amount, length(Signature) > 0 FROM TransactionInvoiceHeader"));
            Assert.Equal(new[] { "W5G|2.0|7.5", "CUP|3.0|2.0" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT ProductCode, Quantity, Price FROM TransactionInvoiceDetail ORDER BY ID"));
            // The cash row has no check number, so a NULL column shows as nothing between two
            // bars.
            Assert.Equal(new[] { "2|15.0|4711|0.0", "1|6.0||20.0" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT Type, Amount, CheckNumber, AmountTendered FROM TransactionPayment ORDER BY ID"));
            // Servicing stop 2 links the stop to invoice header 1.
            Assert.Equal(new[] { "1" }, Rows(handheld, "MangoMobile.db", "SELECT TransactionInvoiceHeaderID FROM ScheduledStop WHERE ID = 2"));
            string printed = File.ReadAllText(Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), "*.txt").Single());
            foreach (string line in new[] { "Invoice # 001000", "Account # 001002", "Oak Dental", "INVOICE TOTAL ( 21.00)", "(Check:4711)", "(Cash)" })
                Assert.Contains(line, printed);
        }

        [Fact]
        public void TheHistoryIsViewedAndTheStopSkippedWithAReason()
        {
            using var handheld = office.WithRoute();
            // The fixed screen indexes below count the commands in Office.ToRoute, so changing its
            // length shifts them.
            string[] screens = handheld.Run(Office.ToRoute.Concat(new[] { "pick lstStops 2", "tap btnHistory", "back", "tap btnSkip", "pick lstSkipReasons 0", "tap btnNext" }).ToArray());

            Assert.Matches("lblHeaderName TextView \"Hill School\"\n.*\"History for account 001003\"\n(.*\n)*  \\[0\\] \"Date: 11/29/2026\" \\| \"Invoice: 000990\"\n  \\[1\\] \"Spring water 5 gal\" \\| \"2\" \\| \"7.50\"", screens[5]);
            Assert.Contains("[0] \"Customer closed\"", screens[7]);
            Assert.Contains("activity ConfirmSaleActivity", screens[8]);
            Assert.Contains("activity RouteInputActivity", screens[9]);

            // A skip is saved as a zero-amount invoice carrying the reason's product.
            Assert.Equal(new[] { "3|4|0.0" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT ScheduledStopID, SkipReasonProductID, Amount FROM TransactionInvoiceHeader"));
            Assert.Equal(new[] { "SKC|1.0|0.0" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT ProductCode, Quantity, Price FROM TransactionInvoiceDetail"));
            Assert.Empty(Rows(handheld, "MangoMobileTransaction.db", "SELECT ID FROM TransactionPayment"));
            // The skipped stop keeps both the header it links to and the reason chosen.
            Assert.Equal(new[] { "1|4" }, Rows(handheld, "MangoMobile.db", "SELECT TransactionInvoiceHeaderID, SkipReasonProductID FROM ScheduledStop WHERE ID = 3"));
        }

        [Fact]
        public void AnOffRouteCustomerFoundByNameIsSoldToAndItsShortPaymentRefused()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(Office.ToRoute.Concat(new[] {
                "tap btnOffRoute", "tap btnName", "type txtOSASearchText bay", "pick lstStops 0",
                "type txtProductCode W3G", "type txtAmount 2", "tap btnSave",
                "type txtAmount 5", "dialog OK", "keys txtAmount 12", "tap btnChange", "tap btnContinue", "type txtAmount 10.50", "tap btnNext" }).ToArray());

            // The name search for "bay" lists the off-route customer that is then picked.
            Assert.Matches("activity RouteInputActivity: Off Route Search\nlstStops ListView\n  \\[0\\] .*\"Bay Bakery\"", screens[6]);
            Assert.Contains("txtCustomer TextView \"Bay Bakery\"", screens[7]);
            // A COD customer's payment comes up with the invoice total, which it must cover.
            Assert.Contains("txtAmount EditText \"10.50\"", screens[10]);
            // 5 falls short of the 10.50 total, so the payment is refused.
            Assert.Contains("dialog: No more payments can be created.", screens[11]);
            Assert.Contains("btnChange ImageButton\n", screens[13]);                  // the refused 5 is not taken off the 12
            // 12 tendered against 10.50 gives 1.50 change.
            Assert.Contains("lblChange TextView \"Change: 1.50\"", screens[14]);
            Assert.Contains("activity ConfirmSaleActivity", screens[16]);
            Assert.Contains("activity RouteInputActivity: Route Input", screens[17]);

            // An off-route sale has a customer stop but no scheduled stop, so that column is
            // empty.
            Assert.Equal(new[] { "4||10.5" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT CustomerStopID, ScheduledStopID, Amount FROM TransactionInvoiceHeader"));
            // 2 × 5.25 = 10.50, the amount of the header and of the single payment.
            Assert.Equal(new[] { "W3G|2.0|5.25" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT ProductCode, Quantity, Price FROM TransactionInvoiceDetail"));
            Assert.Equal(new[] { "1|10.5" }, Rows(handheld, "MangoMobileTransaction.db", "SELECT Type, Amount FROM TransactionPayment"));
        }

        // The rows of a query on one of the device's databases, each row's columns joined by '|'.
        internal static List<string> Rows(Handheld handheld, string database, string sql)
        {
            // Read-only, so checking the rows cannot change what the device wrote; using closes
            // the connection at the end.
            using var db = new SQLiteConnection(Path.Combine(handheld.Folder, "Documents", database), SQLiteOpenFlags.ReadOnly);
            // Prepares the statement directly on the raw handle, so rows of any shape come back as
            // column strings with no mapped type.
            var statement = SQLite3.Prepare2(db.Handle, sql);
            var rows = new List<string>();
            // Steps until no row is left; an empty result gives an empty list.
            while (SQLite3.Step(statement) == SQLite3.Result.Row)
                rows.Add(string.Join("|", Enumerable.Range(0, SQLite3.ColumnCount(statement)).Select(i => SQLite3.ColumnString(statement, i))));
            // Releases the prepared statement before the connection is closed.
            SQLite3.Finalize(statement);
            return rows;
        }
    }
}
