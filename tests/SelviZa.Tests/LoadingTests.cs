/*
 * Drives a scripted handheld through its loading and unloading screens and checks three results:
 * the screen texts Run returns (the starting screen first, then one per command), rows read back
 * from the device's SQLite databases, and the text of every printed job. Offices supply devices on
 * the seed route through WithRoute. The morning load is run once and shared: Morning guards it
 * with a lock and hands each caller a new Handheld on the same folder, so later tests build on
 * that state. Query and Printed read results only after a run, and each class gets its office from
 * a fixture.
 */
using System;
using System.IO;
using System.Linq;
using SQLite;
using Xunit;

namespace SelviZa.Tests
{
    // Loading, unloading, equipment, inspections and day end, on the seed route.
    [Collection("office")]
    public class LoadingTests
    {
        // The driver signs in and picks the paired Zebra printer (Utilities, Bluetooth, Printer): back on the main menu.
        internal static readonly string[] SignInWithPrinter = { "type txtPassword 11", "tap btnUtilities", "tap btnBluetooth", "tap btnPrinter", "pick lstPairedDevices 1", "back", "back" };

        // The morning: check-out mileage, two products in bay 1 and the cooler by the driver; the checker's
        // count, one short; the verification, the recount, the checker's equipment tick, the signatures and
        // the print; then the truck status printed.
        static readonly string[] MorningCommands = SignInWithPrinter.Concat(new[]
        {
            "tap btnLoadInOut", "tap btnMorning", "tap imageButtonDriverLoad", "type txtPassword 11",
            "tap btnTruck", "tap btnBeginningMiles", "type txtMileage 0", "dialog OK", "type txtMileage 12345", "back",
            "tap btnBay1", "pick lstProduct 1", "type txtQuantity 10", "pick lstProduct 2", "type txtQuantity 5", "back",
            "tap btnEquipment", "tap btnList", "pick lstEquipment 0", "tap btnAdd", "back", "back",
            "tap imageButtonCheckerLoad", "type txtPassword 22",
            "tap btnBay1", "pick lstProduct 1", "type txtQuantity ", "type txtQuantity 9", "pick lstProduct 2", "type txtQuantity 5", "back", "back",
            "tap imageButtonVerifyLoad", "dialog Yes", "tap btnCheckerQuantity", "type txtPassword 22", "type txtQuantity 10", "tap btnContinue",
            "dialog Okay", "type txtPassword 22", "pick equipmentList 0", "back",
            "tap imageButtonVerifyLoad", "dialog Yes", "sign cscvSignatureCaptureView", "tap ibSave", "sign cscvSignatureCaptureView", "tap ibSave",
            "dialog Yes", "wait", "dialog No", "back", "back",
            "tap btnTruckStatus", "tap btnPrintReport", "dialog Print", "wait"
        }).ToArray();

        /// <summary>
        /// Serializes Morning, so the morning commands run at most once per process even if two
        /// callers arrive together.
        /// </summary>
        static readonly object morningLock = new object();
        /// <summary>
        /// The device holding the verified morning load. Callers never dispose it, because each
        /// gets its own Handheld on its folder; it is disposed when the process exits.
        /// </summary>
        static Handheld morning;
        /// <summary>
        /// The concatenated screens of the one morning run, kept so that every later caller sees
        /// the same transcript.
        /// </summary>
        static string morningTranscript;

        /// <summary>
        /// Supplied by the "office" collection fixture, so every test in the collection shares it.
        /// </summary>
        readonly Office office;

        public LoadingTests(Office office) { this.office = office; }

        /// <summary>A device whose morning load is verified (MorningCommands run once on the seed route), and what the host answered.</summary>
        Handheld Morning(out string transcript)
        {
            // Without the lock, two callers could both find morning null and load the seed route
            // twice.
            lock (morningLock)
            {
                // Only the first caller runs MorningCommands; everyone after it reuses the stored
                // device and transcript.
                if (morning == null)
                {
                    var device = office.WithRoute();
                    // The screens are joined into one string, so the assertions search the whole
                    // run rather than one screen.
                    morningTranscript = string.Concat(device.Run(MorningCommands));
                    morning = device;
                    // Tests dispose only the Handheld that Morning returns. The shared device has
                    // to outlive them all, so its disposal waits for process exit.
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => device.Dispose();
                }
                transcript = morningTranscript;
                // A fresh Handheld on the shared folder. Whatever one caller changes there, the
                // next caller of Morning sees.
                return new Handheld(morning.Folder);
            }
        }

        /// <summary>The first column of the first row the query gives, from Documents/NAME.db of the device.</summary>
        internal static string Query(Handheld handheld, string database, string sql)
        {
            // Opens Documents/<database>.db read-only, so reading results cannot change the
            // device's data. For example, "MangoMobile" opens Documents/MangoMobile.db. The using
            // declaration closes the connection when the method returns.
            using var connection = new SQLiteConnection(Path.Combine(handheld.Folder, "Documents", database + ".db"), SQLiteOpenFlags.ReadOnly);
            // ExecuteScalar returns the first column of the first row. Each query here folds its
            // rows into one string with group_concat.
            return connection.ExecuteScalar<string>(sql);
        }

        /// <summary>The text of every job the device's printers have printed, in order.</summary>
        internal static string Printed(Handheld handheld)
        {
            // Print jobs are text files under the device's "printed" folder.
            string folder = Path.Combine(handheld.Folder, "printed");
            // Files are sorted by name before they are joined. If nothing was ever printed the
            // result is "", so Contains and Matches fail rather than throw.
            return Directory.Exists(folder) ? string.Concat(Directory.GetFiles(folder, "*.txt").OrderBy(d => d).Select(File.ReadAllText)) : "";
        }

        /// <summary>
        /// Reuses the shared morning device, so the commands have already run before the first
        /// assertion.
        /// </summary>
        [Fact]
        public void MorningLoadIsCountedCheckedAndVerifiedAndTheTruckStatusPrinted()
        {
            using var handheld = Morning(out string transcript);
            // Comes from "type txtMileage 0": a zero check-out mileage is refused before 12345 is
            // accepted.
            Assert.Contains("dialog: Mileage can't be zero.", transcript);
            // Comes from the empty "type txtQuantity " in the checker's count.
            Assert.Contains("toast: Please enter a quantity.", transcript);
            // The lazy (.*\n)*? gaps let the product line, the driver's 10 and the checker's 9 sit
            // on separate lines of the verification error screen, in that order.
            Assert.Matches("activity TruckLoadVerificationErrorActivity.*\n(.*\n)*?txtProduct TextView \"\\[W3G\\] Spring water 3 gal\"\n(.*\n)*?lblDriverQuantity TextView \"10\"\n(.*\n)*?lblCheckerQuantity TextView \"9\"", transcript);
            Assert.Contains("dialog: The checker must verify the equipment load.", transcript);
            // After the checker's recount to 10, both counts agree, giving 10.0/10.0 for W3G and
            // 5.0/5.0 for W5G. The ordered subquery fixes the order group_concat sees.
            Assert.Equal("W3G 10.0/10.0 W5G 5.0/5.0", Query(handheld, "MangoMobile", "SELECT group_concat(ProductCode || ' ' || QuantityDriver || '/' || QuantityChecker, ' ') FROM (SELECT * FROM TruckInventory WHERE LoadType = 0 AND Bay = 1 ORDER BY ProductCode)"));
            // Each IS NOT NULL yields 1 or 0 in SQLite, so "1 1 1" means verified and both morning
            // signatures stored.
            Assert.Equal("12345 1 1 1", Query(handheld, "MangoMobile", "SELECT StartingMileage || ' ' || CheckOutVerified || ' ' || (SignatureMorningDriver IS NOT NULL) || ' ' || (SignatureMorningChecker IS NOT NULL) FROM TodaysRoute"));
            // The cooler is the equipment the driver added and the checker ticked, so both flags
            // are 1.
            Assert.Equal("C1001 1 1", Query(handheld, "MangoMobile", "SELECT SerialNumber || ' ' || Driver || ' ' || Checker FROM EquipmentLoad"));
            string printed = Printed(handheld);
            // The total line is the sum of the bay: 10 + 5 = 15.
            Assert.Matches("Check Out Statement *\n\nBay 01:\nW3G +Spring water 3 gal - \\[EA\\] +10\nW5G +Spring water 5 gal - \\[EA\\] +5\n-+\n +Total Quantity: +15\n", printed);
            Assert.Matches("Truck Status Report *\n\n-+\n\\[W3G\\] Spring water 3 gal +10\n\\[W5G\\] Spring water 5 gal +5\n", printed);
        }

        [Fact]
        public void TheAfternoonUnloadIsVerifiedAndTheDayClosedOutAndItsStopsSkipped()
        {
            // Depends on the verified morning load; the unload below is only allowed on top of it.
            using var handheld = Morning(out _);
            string day = string.Concat(handheld.Run(
                "type txtPassword 11",
                // A cash sale of two W5G at the first stop, its invoice printed.
                "tap btnRouteInput", "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave", "type txtAmount 15.00", "tap btnUp", "tap btnNext", "dialog No", "back",
                // The unload: an ending mileage below the starting one refused; the driver's and the checker's counts, verified, signed, printed.
                "tap btnLoadInOut", "tap btnAfternoon", "tap afternoonDriverLoadBtn", "type txtPassword 11",
                "tap btnTruck", "tap btnEnter", "type txtMileage 12300", "dialog OK", "type txtMileage 12480", "back",
                "tap btnBay1", "pick lstProduct 1", "type txtQuantity 10", "pick lstProduct 2", "type txtQuantity 3", "back", "back",
                "tap afternoonCheckerLoadBtn", "type txtPassword 22", "tap btnBay1", "pick lstProduct 1", "type txtQuantity 10", "pick lstProduct 2", "type txtQuantity 3", "back", "back",
                "tap afternoonVerifyLoadBtn", "dialog Yes", "sign cscvSignatureCaptureView", "tap ibSave", "sign cscvSignatureCaptureView", "tap ibSave", "dialog Yes", "wait",
                // The closeout reports, the invoice reconciliation and its settlement summary, the sales detail, the remaining stops.
                "tap afternoonDriverCloseoutReportsBtn", "dialog Day End Payments", "wait",
                "tap invoiceReconciliationBtn", "tap btnPrint", "dialog Print", "wait", "tap btnSettlementSummary", "dialog Print", "wait", "back",
                "tap afternoonSalesDetailBtn", "dialog Yes", "tap btnPrint", "wait", "back",
                "tap afternoonViewRemainingStopsBtn", "tap btnPrint", "dialog Yes", "wait", "back",
                // The other two stops skipped (the skips are saved on a thread of the screen's own, before the app ends).
                "tap btnSkipRemainingStops", "pick lstSkipReasons 0"));
            // A second Run starts the app again from login. Its last screen shows the remaining
            // stops after the skips were saved.
            string after = handheld.Run("type txtPassword 11", "tap btnLoadInOut", "tap btnAfternoon", "tap afternoonViewRemainingStopsBtn")[^1];

            // Comes from typing 12300, which is below the morning's 12345; 12480 is then accepted.
            Assert.Contains("dialog: Mileage must be greater than the starting mileage 12345.", day);
            Assert.Matches("activity ViewRemainingStopsActivity.*\n(.*\n)*?  \\[0\\] .*\"Oak Dental\".*\n  \\[1\\] .*\"Hill School\"", day);
            Assert.Contains("activity ChooseSkipReasonActivity: Choose Skip Reason\nlstSkipReasons ListView\n  [0] \"Customer closed\"", day);
            // With both stops skipped, the list has no rows and printing is disabled.
            Assert.StartsWith("activity ViewRemainingStopsActivity: Remaining Stops\nbtnPrint ImageButton disabled\nlstRemainingStops ListView\n", after);
            // No "[0]" row confirms the remaining-stops list is empty.
            Assert.DoesNotContain("  [0] ", after);
            // W5G comes back as 3, the 5 loaded less the 2 sold at the first stop.
            Assert.Equal("W3G 10.0/10.0 W5G 3.0/3.0", Query(handheld, "MangoMobile", "SELECT group_concat(ProductCode || ' ' || QuantityDriver || '/' || QuantityChecker, ' ') FROM (SELECT * FROM TruckInventory WHERE LoadType = 3 ORDER BY ProductCode)"));
            Assert.Equal("12480 1 1 1", Query(handheld, "MangoMobile", "SELECT EndingMileage || ' ' || CheckInVerified || ' ' || (SignatureAfternoonDriver IS NOT NULL) || ' ' || (SignatureAfternoonChecker IS NOT NULL) FROM TodaysRoute"));
            // Stop, skip reason, amount: the sale, then the skips for the closed customer (product 4).
            Assert.Equal("1 - 15.0, 2 4 0.0, 3 4 0.0", Query(handheld, "MangoMobileTransaction", "SELECT group_concat(ScheduledStopID || ' ' || ifnull(SkipReasonProductID, '-') || ' ' || Amount, ', ') FROM (SELECT * FROM TransactionInvoiceHeader ORDER BY ScheduledStopID)"));
            // Every job the shared device has printed, including the morning ones, is in this
            // text.
            string printed = Printed(handheld);
            Assert.Contains("INVOICE TOTAL ( 15.00)", printed);
            Assert.Matches("Check In Statement *\n\nBay 01:\nW3G +Spring water 3 gal - \\[EA\\] +10\nW5G +Spring water 5 gal - \\[EA\\] +3\n", printed);
            Assert.Matches("Day End Payments *\n\n +Cash *\n(.*\n){3}0010 +001001- +Corner Cafe *\n +COD +15.00\n", printed);
            // In the W5G row, 5, 3 and 2 match the morning count, the unload count and the two
            // sold.
            Assert.Matches("Stock Summary *\n(.*\n){4}\\[W3G\\] .*\n +EA +0 +10 +10 +0 +0\n\\[W5G\\] .*\n +EA +0 +5 +3 +2 +0\n", printed);
            Assert.Matches("Invoice Reconciliation *\n(.*\n)*?Grand Total +15.00\n", printed);
            Assert.Matches("Settlement Summary *\n(.*\n)*?001001 Corner Cafe *\n001000 +2 +0 +15.00 +15.00", printed);
            Assert.Matches("Sales Detail Report *\n(.*\n){2}001000 001001 W5G +2 +15.00\n", printed);
            // Printed before the skips, the report still lists the second and third stops.
            Assert.Matches("Remaining Stops *\n(.*\n){2}0020 +001002\n +Oak Dental\n(.*\n)0030 +001003\n +Hill School\n", printed);
        }

        [Fact]
        public void ThePreTripInspectionWithAFailedItemIsSignedSavedAndPrinted()
        {
            // A fresh device, so the inspection starts from the seed route with nothing loaded.
            using var handheld = office.WithRoute();
            string inspection = string.Concat(handheld.Run(SignInWithPrinter.Concat(new[] {
                "tap btnLoadInOut", "tap btnMorning", "tap imageButtonVehicleInspection",
                "check #1001", "tap btnContinue", "dialog Okay",                // tire damaged; the mandatory lights item not ticked
                "check #1000", "tap btnContinue", "dialog Okay",                // lights work: the no-drive warning, then the signature
                "sign cscvSignatureCaptureView", "tap ibSave", "dialog Okay", "tap btnPrint", "dialog Yes", "wait" }).ToArray()));

            // Comes from the first Continue, when only the tire item is checked.
            Assert.Contains("dialog: A required field is missing.", inspection);
            Assert.Contains("dialog: The vehicle failed inspection. Do not drive it.", inspection);
            Assert.Contains("dialog: Vehicle inspection submitted.", inspection);
            // Form PRE of type 0 with a signature, and both detail items (1 and 2) saved with
            // value 1.
            Assert.Equal("PRE 0 1: 1 1, 2 1", Query(handheld, "MangoMobileTransaction", "SELECT h.FormId || ' ' || h.Type || ' ' || (h.Signature IS NOT NULL) || ': ' || group_concat(d.VehicleInspectionDetailID || ' ' || d.FieldValue, ', ') FROM TransactionVehicleInspectionHeader h JOIN TransactionVehicleInspection d ON d.TransactionVehicleInspectionHeaderID = h.ID"));
            Assert.Equal("1 1", Query(handheld, "MangoMobile", "SELECT (SignatureMorningVehicleInspection IS NOT NULL) || ' ' || PrintMorningVehicleInspection FROM TodaysRoute"));
            // Both ticked items are printed under the truck heading.
            Assert.Matches("Pre-trip *\n(.*\n)*? +Truck #T1 *\n\n  \\[X\\] Lights work\n  \\[X\\] Tire damaged\n", Printed(handheld));
        }

        [Fact]
        public void APreTripInspectionWithTheMileageClearedIsSignedAndKeepsTheMileage()
        {
            using var handheld = office.WithRoute();
            // The empty "type txtMileage " clears the field before the inspection is signed.
            string[] screens = handheld.Run("type txtPassword 11", "tap btnLoadInOut", "tap btnMorning", "tap imageButtonVehicleInspection",
                "type txtMileage ", "check #1000", "tap btnContinue", "sign cscvSignatureCaptureView", "tap ibSave");

            // The last screen of the run carries the submission dialog.
            Assert.Contains("dialog: Vehicle inspection submitted.", screens[^1]);
            // StartingMileage stays 0 and the morning-inspection flag is set, so clearing the
            // field neither blocks the save nor writes a new mileage.
            Assert.Equal("0 1", Query(handheld, "MangoMobile", "SELECT StartingMileage || ' ' || MorningVehicleInspection FROM TodaysRoute"));
        }

        [Fact]
        public void TakingInventoryAsksBeforeSavingAnAllZeroCountAndPrintsTheCount()
        {
            using var handheld = office.WithRoute();
            // First a count of 0 is answered No at the save question; then 8 is counted and saved
            // with Yes.
            string count = string.Concat(handheld.Run(SignInWithPrinter.Concat(new[] {
                "tap btnLoadInOut", "tap btnTakeInventory", "tap btnBay1", "pick lstProduct 0", "type txtQuantity 0", "back",
                "tap btnPrint", "dialog No",
                "tap btnBay1", "pick lstProduct 0", "type txtQuantity 8", "back", "tap btnPrint", "dialog Yes", "wait" }).ToArray()));

            // The transcript writes a dialog's buttons in brackets after its text.
            Assert.Contains("dialog: Are you sure you want to save the inventory? [positive: Yes] [negative: No]", count);
            Assert.Contains("dialog: Print the pre-inventory inventory report?", count);
            // The correlated subquery adds TodaysRoute's printed flag to the LoadType 4 row: CUP
            // counted 8, report printed.
            Assert.Equal("CUP 8.0 1", Query(handheld, "MangoMobile", "SELECT ProductCode || ' ' || QuantityChecker || ' ' || (SELECT TakeInventoryPrinted FROM TodaysRoute) FROM TruckInventory WHERE LoadType = 4"));
            Assert.Matches("Truck Inventory *\n\nBay 01:\nCUP +Paper cups \\(sleeve\\) - \\[EA\\] +8\n", Printed(handheld));
        }

        [Fact]
        public void AWarehouseReloadIsCountedVerifiedSignedAndPrinted()
        {
            using var handheld = office.WithRoute();
            // Driver and checker each count 4 W3G after the reload mileage is entered; then both
            // sign.
            string reload = string.Concat(handheld.Run(SignInWithPrinter.Concat(new[] {
                "tap btnLoadInOut", "tap btnReload", "tap Warehouse",
                "tap btnDriverCheckIn", "type txtPassword 11", "tap btnTruck", "tap btnReloadMileage", "type txtMileage 12400", "back",
                "tap btnBay1", "pick lstProduct 1", "type txtQuantity 4", "back", "back",
                "tap btnCheckerCheckIn", "type txtPassword 22", "tap btnBay1", "pick lstProduct 1", "type txtQuantity 4", "back", "back",
                "tap btnVerifyCheckIn", "sign cscvSignatureCaptureView", "tap ibSave", "sign cscvSignatureCaptureView", "tap ibSave", "dialog Exit", "wait" }).ToArray()));

            Assert.Contains("dialog: Truck load verification completed. [positive: Exit] [negative: Cancel]", reload);
            // The reload is marked verified in but not out, with the checker's initials CC. Its
            // one joined inventory row has matching counts of 4.
            Assert.Equal("1 0 CC: W3G 4.0/4.0", Query(handheld, "MangoMobile", "SELECT r.VerifiedIn || ' ' || r.VerifiedOut || ' ' || r.CheckerEmployeeInitials || ': ' || group_concat(i.ProductCode || ' ' || i.QuantityDriver || '/' || i.QuantityChecker) FROM TruckInventoryReload r JOIN TruckInventory i ON i.TruckInventoryReloadID = r.ID"));
            // The reload mileage and both reload signatures are stored on today's route.
            Assert.Equal("12400 1 1", Query(handheld, "MangoMobile", "SELECT ReloadMileage || ' ' || (SignatureReloadInDriver IS NOT NULL) || ' ' || (SignatureReloadInChecker IS NOT NULL) FROM TodaysRoute"));
            Assert.Matches("Reload *\n +Check In Statement *\n\nBay 01:\nW3G +Spring water 3 gal - \\[EA\\] +4\n", Printed(handheld));
        }

        [Fact]
        public void ALoadRequestTakesTheStockLevelsOfItsDayAndIsPrinted()
        {
            using var handheld = office.WithRoute();
            // The ad hoc request takes tomorrow's stock levels, which put W5G at 12; the driver
            // adds 4 W3G.
            string request = string.Concat(handheld.Run(SignInWithPrinter.Concat(new[] {
                "tap btnLoadInOut", "tap btnLoadRequest", "type txtPassword 11",
                "tap btnAdHoc", "dialog OK", "dialog Yes",                      // tomorrow, from the stock levels (W5G 12 a day)
                "tap btnBay1", "pick lstProduct 1", "type txtQuantity 4", "back", "tap btnPrint", "dialog Yes", "wait", "back" }).ToArray()));

            // The expected date in the form the screen and the printout use.
            string tomorrow = DateTime.Today.AddDays(1).ToString("MM/dd/yyyy");
            Assert.Contains("lblLoadDate TextView \"Requested date: " + tomorrow + "\"", request);
            Assert.Contains("[2] \"W5G - Spring water 5 gal   12\"", request);
            // LoadType 8 holds the request: the driver's 4 W3G next to the 12 W5G from stock
            // levels.
            Assert.Equal("W3G 4.0, W5G 12.0", Query(handheld, "MangoMobile", "SELECT group_concat(ProductCode || ' ' || QuantityDriver, ', ') FROM (SELECT * FROM TruckInventory WHERE LoadType = 8 ORDER BY ProductCode)"));
            // StartsWith, because the stored value starts with the date and may carry more after
            // it.
            Assert.StartsWith(DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), Query(handheld, "MangoMobile", "SELECT LoadOrderDate FROM TodaysRoute"));
            Assert.Matches("Load Request Statement *\n\n +Load for " + tomorrow + " *\n\nBay 01:\nW3G .* 4\nW5G .* 12\n", Printed(handheld));
        }

        [Fact]
        public void ProductionBatchCodesOfTheDriversLoadAreConfirmedByTheCheckerAtVerification()
        {
            using var handheld = office.WithRoute();
            // Batches B101 and B102 get 6 and 4 of the 10 WBC. At verification the checker
            // confirms 6 and 4, and Continue moves on to the signatures.
            string[] screens = handheld.Run(
                "type txtPassword 11", "tap btnLoadInOut", "tap btnMorning", "tap imageButtonDriverLoad", "type txtPassword 11",
                "tap btnBay1", "pick lstProduct 3", "type txtQuantity 10", "back",
                "tap btnProductionBatch", "pick lstBatchNumbers 0", "pick spinner 0", "type NumPad 6", "pick lstBatchNumbers 1", "pick spinner 1", "type NumPad 4", "back", "back",
                "tap imageButtonCheckerLoad", "type txtPassword 22", "tap btnBay1", "pick lstProduct 3", "type txtQuantity 10", "back", "back",
                "tap imageButtonVerifyLoad", "dialog Yes", "pick lstBatchNumbers 0", "type txtQuantity 6", "pick lstBatchNumbers 1", "type txtQuantity 4", "tap btnContinue");
            string load = string.Concat(screens);

            // Both batches are listed under the product; 6 + 4 makes the batch total equal the
            // loaded 10.
            Assert.Contains("[0] \"WBC - Water bottle case\" | \"Loaded Qty: 10\" | \"Batch Qty: 10\" | \"B101\" | \"6.00\"\n  [1] \"B102\" | \"4.00\"", load);
            // Before the checker confirms anything, each batch shows its quantity over 0
            // confirmed.
            Assert.Matches("activity TruckLoadVerificationBatchErrorActivity.*\n(.*\n)*?txtTotalRequired TextView \"10\"\nlstBatchNumbers ListView\n  \\[0\\] \"B101   6 / 0\"\n  \\[1\\] \"B102   4 / 0\"", load);
            Assert.StartsWith("activity DriverCheckerSignatureCaptureActivity: Driver Signature", screens[^1]);
            // Quantity and CheckerConfirmed agree for each batch after verification.
            Assert.Equal("B101 6.0/6.0, B102 4.0/4.0", Query(handheld, "MangoMobileTransaction", "SELECT group_concat(Code || ' ' || Quantity || '/' || CheckerConfirmed, ', ') FROM (SELECT * FROM TransactionInventoryBatchCode WHERE LoadType = 0 AND ProductCode = 'WBC' ORDER BY Code)"));
        }

        [Fact]
        public void ABatchQuantityClearedIsAskedForAgain()
        {
            using var handheld = office.WithRoute();
            // The empty "type NumPad " clears the first batch's quantity.
            string[] screens = handheld.Run("type txtPassword 11", "tap btnLoadInOut", "tap btnMorning", "tap imageButtonDriverLoad", "type txtPassword 11",
                "tap btnBay1", "pick lstProduct 3", "type txtQuantity 10", "back", "tap btnProductionBatch", "pick lstBatchNumbers 0", "pick spinner 0", "type NumPad ");

            Assert.Matches("activity AddProductionBatchActivity(.*\n)*toast: Please enter a quantity\\.", screens[^1]);
            // Nothing is written while the quantity is missing.
            Assert.Equal("0", Query(handheld, "MangoMobileTransaction", "SELECT count(*) FROM TransactionInventoryBatchCode"));
        }

        [Fact]
        public void ADriversRecountOfZeroKeepsTheCheckersCount()
        {
            using var handheld = office.WithRoute();
            // The driver recounts a product the checker counted as 9, entering 0.
            string[] screens = handheld.Run("type txtPassword 11", "tap btnLoadInOut", "tap btnMorning",
                "tap imageButtonDriverLoad", "type txtPassword 11", "tap btnBay1", "pick lstProduct 1", "type txtQuantity 10", "back", "back",
                "tap imageButtonCheckerLoad", "type txtPassword 22", "tap btnBay1", "pick lstProduct 1", "type txtQuantity 9", "back", "back",
                "tap imageButtonVerifyLoad", "dialog Yes", "tap btnDriverQuantity", "type txtPassword 11", "type txtQuantity 0");

            // The error screen still shows the mismatch, now 0 against 9.
            Assert.Matches("activity TruckLoadVerificationErrorActivity.*\n(.*\n)*?lblDriverQuantity TextView \"0\"\n(.*\n)*?lblCheckerQuantity TextView \"9\"", screens[^1]);
            // The 0 is stored, not ignored, and the checker's 9 stays as it was.
            Assert.Equal("W3G 0.0/9.0", Query(handheld, "MangoMobile", "SELECT ProductCode || ' ' || QuantityDriver || '/' || QuantityChecker FROM TruckInventory WHERE LoadType = 0"));
        }

        [Fact]
        public void TheLocationOfACustomersCoolerIsEditedAndRecordedAgainstTheStop()
        {
            using var handheld = office.WithRoute();
            // Opens the third stop's cooler, changes its location from Lobby to Gym, then skips
            // the stop.
            string[] screens = handheld.Run("type txtPassword 11", "tap btnRouteInput", "pick lstStops 2", "pick lstCustomerEquipment 0",
                "tap btnEditInformation", "type txtInput Gym", "back", "tap btnSkip", "pick lstSkipReasons 0", "tap btnNext");

            // screens[4] is the screen after the cooler is picked, before any edit.
            Assert.Contains("txtEquipmentSerialNumber TextView \"C2001\"", screens[4]);
            Assert.Contains("[2] \"Location\" | \"Lobby\"", screens[4]);
            // screens[6] is the screen right after "Gym" is typed.
            Assert.Contains("[2] \"Location\" | \"Gym\"", screens[6]);
            Assert.Equal("Gym", Query(handheld, "MangoMobile", "SELECT Location FROM Equipment WHERE ID = 2"));
            // The movement is recorded against scheduled stop 3, the stop picked at index 2.
            Assert.Equal("C2001 Gym 3", Query(handheld, "MangoMobileTransaction", "SELECT SerialNumber || ' ' || Location || ' ' || ScheduledStopID FROM TransactionEquipmentMovement"));
        }
    }

    /// <summary>The seed's office with the inventory module on: the main menu's inventory button lists the truck's load orders.</summary>
    public class InventoryOffice : Office
    {
        /// <summary>
        /// Sets InventoryModule on the first HandheldClass row of the seed before devices are made.
        /// </summary>
        public InventoryOffice() : base(folder => Change(folder, "HandheldClass", rows => rows[0]["InventoryModule"] = true)) { }
    }

    /// <summary>
    /// The class fixture gives this class its own InventoryOffice, shared by its tests.
    /// </summary>
    public class LoadOrderReceiptTests : IClassFixture<InventoryOffice>
    {
        readonly Office office;

        public LoadOrderReceiptTests(InventoryOffice office) { this.office = office; }

        [Fact]
        public void ALoadOrderIsReceivedInPartThenWholeAndTheLoadOrdersPrinted()
        {
            using var handheld = office.WithRoute();
            // Part of the load order is received first. The order is then reopened, confirmed
            // again, and received in full before the load orders are printed.
            string[] screens = handheld.Run(LoadingTests.SignInWithPrinter.Concat(new[] {
                "tap btnInventory", "pick lstLoadOrders 0", "pick lstLoadOrderDetails 0", "type txtQuantity 9", "tap btnContinue",
                "pick lstLoadOrders 0", "dialog Yes", "tap btnReceiveAll", "tap btnContinue", "tap btnPrint", "wait" }).ToArray());

            // screens[8] is the list right after the inventory button; nothing is received yet.
            Assert.Contains("[0] \"L1001  12/01/2026  No\"", screens[8]);
            // After a quantity of 9 and Continue, the order shows as Partial.
            Assert.Contains("[0] \"L1001  12/01/2026  Partial\"", screens[12]);
            Assert.Contains("dialog: Load order already received. Receive it again?", screens[13]);
            // After Receive All and Continue, the order shows as Full.
            Assert.Contains("[0] \"L1001  12/01/2026  Full\"", screens[16]);
            // For each load-order line, the received quantity equals the driver quantity of the
            // truck's LoadType 0 row for that product.
            Assert.Equal("W5G 10.0/10.0, W3G 6.0/6.0", LoadingTests.Query(handheld, "MangoMobile", "SELECT group_concat(d.ProductCode || ' ' || d.ReceivedQuantity || '/' || i.QuantityDriver, ', ') FROM LoadOrderDetail d JOIN TruckInventory i ON i.ProductID = d.ProductID AND i.LoadType = 0"));
            Assert.Matches("Load Orders *\n(.*\n){2}Load Order: L1001\n.*\nW5G Spring water 5 gal +10 +10\nW3G Spring water 3 gal +6 +6\n", LoadingTests.Printed(handheld));
        }
    }

    // Load orders created on the menu tests' office, whose inventory button creates them for any route.
    [Collection("menu office")]
    public class LoadOrderTests
    {
        readonly Office office;

        /// <summary>
        /// Takes the MenuOffice of the "menu office" collection, where the inventory button creates
        /// load orders.
        /// </summary>
        public LoadOrderTests(MenuOffice office) { this.office = office; }

        [Fact]
        public void ACheckersLoadOrderForAnotherRouteIsEnteredPrintedAndSent()
        {
            using var handheld = office.WithRoute();
            // The checker's password opens the order. Route 102 is picked, an empty send is
            // refused, 7 W3G is entered and printed, and then the order is sent.
            string[] screens = handheld.Run(LoadingTests.SignInWithPrinter.Concat(new[] {
                "tap btnInventory", "type txtPassword 22", "pick spnRoute 1", "tap btnContinue", "tap btnSendLoad", "dialog OK",
                "tap btnBay1", "pick lstProduct 1", "type txtQuantity 7", "back", "tap btnPrint", "dialog Yes", "wait", "tap btnSendLoad", "dialog Yes" }).ToArray());

            string tomorrow = DateTime.Today.AddDays(1).ToString("MM/dd/yyyy");
            // screens[9] is the screen after the checker's password.
            Assert.Contains("activity CreateLoadOrderActivity", screens[9]);
            Assert.Contains("lblLoadDate TextView \"Requested date: " + tomorrow + "\"", screens[9]);
            // screens[12] answers the first send, made before any quantity was entered.
            Assert.Contains("dialog: There are no load order quantities to save.", screens[12]);
            Assert.Contains("dialog: Send the load order request for route 102?", screens[21]);
            // Confirming the send returns to the main menu.
            Assert.StartsWith("activity MainMenuActivity", screens[22]);
            // The LoadType 6 row carries the checker's 7, route 102, tomorrow's date and
            // Transferred set to 1 after sending.
            Assert.Equal("W3G 7.0 102 " + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + " 1", LoadingTests.Query(handheld, "MangoMobile", "SELECT ProductCode || ' ' || QuantityChecker || ' ' || LoadRouteCode || ' ' || substr(LoadDate, 1, 10) || ' ' || Transferred FROM TruckInventory WHERE LoadType = 6"));
            Assert.Matches("Load Order *\n\n +Load for " + tomorrow + " *\n\nW3G .* 7\n", LoadingTests.Printed(handheld));
        }
    }
}
