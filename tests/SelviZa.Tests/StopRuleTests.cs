/*
 * Runs a seeded handheld through scripted screen steps and checks what each stop rule leaves on
 * screen, in the transaction database and on the printer. Each fact takes a fresh routed handheld
 * from the shared office fixture and may change settings or rows with SQL first. It then runs a
 * command list that returns one screen dump per command, so the assertions index that array by
 * step or count from its end. The metered class uses a separate fixture whose meter and printer
 * are paired over Bluetooth before routing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SelviZa.Tests
{
    // The rules of a stop's arrival and save, its propane inspection, and the navigation after it,
    // on the shipped seed (a setting changed on the device where the job needs it).
    [Collection("office")]
    public class StopRuleTests
    {
        readonly Office office;

        public StopRuleTests(Office office) { this.office = office; }

        /// <summary>
        /// Defaults to the transaction database, so most checks pass only their query; the mileage
        /// test passes the main database to reach the route table. Each row comes back as one
        /// string of pipe-joined column values.
        /// </summary>
        static List<string> Rows(Handheld handheld, string sql, string database = "MangoMobileTransaction.db") => StopTests.Rows(handheld, database, sql);

        [Fact]
        public void AfterAStopIsSavedNavigationGoesToTheNextUnservicedStop()
        {
            using var handheld = office.WithRoute();
            // The first stop is saved with no payment and Next returns to the stop list. Back then
            // leaves the list and GPS opens the map for the next unserviced stop, so the last
            // screen must show a view intent for that stop's address, not the first stop's.
            string[] screens = handheld.Run(Office.ToRoute.Concat(new[] { "pick lstStops 0", "sleep 2", "tap btnSave", "type txtAmount 0", "tap btnNext", "back", "tap btnGPS" }).ToArray());
            Assert.Contains("to another app: Intent { act=android.intent.action.VIEW dat=geo:0,0?q=40%20Oak%20Ave%2C%20Springfield%2C%20IL%2062702 }", screens[^1]);
        }

        [Fact]
        public void OnArrivalTheDistanceWarningShowsOnlyBeyondItsDistanceAndIsRecordedAndTheAlertReadsTheTankLevel()
        {
            using var handheld = office.WithRoute();
            // A warning distance of 100 puts the nearby stop under it and the far stop over it, so
            // only the second pick should raise the warning.
            LiveTests.Sql(handheld, "UPDATE HandheldClass SET AutoGPSWarning = 100");
            LiveTests.Sql(handheld, "UPDATE Equipment SET Capacity = 500 WHERE ID = 2");
            // The assertion expects 4250 to read as 42.5 % against the 500 capacity set above, so
            // the level is kept in hundredths of a percent.
            LiveTests.Sql(handheld, "UPDATE CustomerStop SET CurrentLevel = 4250, AlertMessage = 'Ring first' WHERE ID = 3");
            // The position is set before login so each arrival is measured from it.
            string[] screens = handheld.Run(new[] { "gps 39.7901 -89.6600" }.Concat(Office.ToRoute).Concat(new[] {
                "pick lstStops 2", "tap btnTankLevel", "dialog OK", "tap btnContinue", "back",      // Hill School, 11 m away
                "pick lstStops 0" }).ToArray());                                                     // Corner Cafe, 1.9 km away

            Assert.Contains("dialog: Tank Level - Capacity 500, level 42.5 %", screens[6]);
            Assert.StartsWith("activity QuickEntryActivity", screens[8]);
            // Only the stop beyond the warning distance opens the warning screen, which shows the
            // distance to two decimals with a thousands separator.
            Assert.Matches("activity GPSDistanceWarningActivity(.*\n)*distance_value TextView \"Distance: 1,904.46 meters\"", screens[10]);
            // Exactly one row is recorded, for the far stop only. The cast drops the fraction, so
            // 1904.46 meters reads back as 1904, next to the position the gps step set.
            Assert.Equal(new[] { "00100100|39.7901|-89.66|1904" }, Rows(handheld, "SELECT RouteId, Latitude, Longitude, CAST(Distance AS INTEGER) FROM TransactionAutoGPSWarning"));
        }

        [Fact]
        public void TheFirstStopAsksItsMileageAboveTheStartingOneAndTheRequiredPositionCantBeCancelled()
        {
            using var handheld = office.WithRoute();
            // With both settings on, the first save asks for a mileage and then a position before
            // it completes.
            LiveTests.Sql(handheld, "UPDATE HandheldClass SET CaptureGPSWhenSavingInvoice = 1, RequireFirstStopMileage = 1");
            LiveTests.Sql(handheld, "UPDATE TodaysRoute SET StartingMileage = 12000");
            // 11990 is below the starting 12000, so it is refused with a dialog and asked again,
            // while 12045 is above it and accepted. Back on the capture screen must not leave it;
            // only accepting the capture finishes the stop.
            string[] screens = handheld.Run(new[] { "gps 39.80172 -89.64371" }.Concat(Office.ToRoute).Concat(new[] {
                "pick lstStops 0", "sleep 2", "tap btnSave", "type txtAmount 0", "tap btnNext",
                "type EditTextStopMileage 11990", "dialog Okay", "type EditTextStopMileage 12045", "back", "wait Satellites", "tap btnAcceptCapture",
                "pick lstStops 1", "sleep 2", "tap btnSave", "type txtAmount 0", "tap btnNext" }).ToArray());    // the second stop: no mileage

            Assert.StartsWith("activity StopMileageActivity", screens[9]);
            Assert.Contains("dialog: Enter the stop mileage.", screens[10]);
            // With the position required, the cancel button is hidden.
            Assert.Matches("activity GPSCaptureActivity(.*\n)*btnCancelCapture Button \"\" hidden", screens[12]);
            Assert.StartsWith("activity GPSCaptureActivity", screens[13]);                    // back leaves it neither
            // Once the capture is accepted the app returns to the stop list.
            Assert.StartsWith("activity RouteInputActivity", screens[15]);
            // The second stop's Next goes straight to the signature screen, so the mileage is
            // asked only once.
            Assert.StartsWith("activity SignatureCaptureActivity", screens[^1]);
            // The accepted mileage becomes both the first stop and the ending mileage of the day's
            // route, which lives in the main database rather than the transaction one.
            Assert.Equal(new[] { "12045|12045" }, Rows(handheld, "SELECT FirstStopMileage, EndingMileage FROM TodaysRoute", "MangoMobile.db"));
            // The invoice keeps the same mileage and the position captured at save, matching the
            // gps step.
            Assert.Equal(new[] { "12045|39.80172|-89.64371" }, Rows(handheld, "SELECT Mileage, Latitude, Longitude FROM TransactionInvoiceHeader"));
        }

        [Fact]
        public void WithTheConfirmationSkippedTheRequiredPurchaseOrderIsAskedAndNextThenSavesTheSale()
        {
            using var handheld = office.WithRoute();
            // Skipping the confirmation still asks for the required purchase order, and Next on
            // the confirm screen then saves and ends on the stop list.
            LiveTests.Sql(handheld, "UPDATE HandheldClass SET SkipConfirmSaleScreen = 1");
            LiveTests.Sql(handheld, "UPDATE CustomerStop SET RequirePurchaseOrder = 1 WHERE ID = 1");
            string[] screens = handheld.Run(Office.ToRoute.Concat(new[] {
                "pick lstStops 0", "sleep 2", "tap btnSave", "type txtAmount 0", "type txtPurchaseOrderNumber PO-5", "tap btnNext" }).ToArray());

            Assert.StartsWith("activity PurchaseOrderNumberActivity", screens[^3]);
            // The newline right after the type means the button is listed with no text and is
            // neither disabled nor hidden.
            Assert.Matches("activity ConfirmSaleActivity(.*\n)*btnNext ImageButton\n", screens[^2]);
            Assert.StartsWith("activity RouteInputActivity", screens[^1]);
            // The typed number reaches the invoice header unchanged.
            Assert.Equal(new[] { "PO-5" }, Rows(handheld, "SELECT PurchaseOrderNumber FROM TransactionInvoiceHeader"));
        }

        [Fact]
        public void APropaneInspectionKeepsAnExtraPartAndTwoCappedOpeningsAndPrintsThem()
        {
            using var handheld = office.WithRoute();
            // The printer is paired first through the utilities menu so the inspection can print
            // at the end. The alternate heading opens the inspection and each Continue moves to
            // its next page. One extra part is added, then two locations, and the capped count of
            // 2 is typed.
            string[] screens = handheld.Run(new[] { "pick spnEmployees 0", "type txtPassword 11", "tap btnUtilities", "tap btnBluetooth", "tap btnPrinter", "pick lstPairedDevices 0", "back", "back",
                "tap btnRouteInput", "pick lstStops 0", "sleep 2", "tap btnSave", "type txtAmount 0",
                "tap btnAlternateHeading", "pick spnType 0", "tap mdbContinue", "tap mdbContinue",
                "tap ibAdd", "type txtSerialNumber XP-9", "type txtComments New pigtail", "tap ibSave", "tap mdbContinue",              // extra parts
                "tap btn_Add", "type txtLocationDescription Kitchen", "tap btn_SAVE", "tap btn_Add", "type txtLocationDescription Basement", "tap btn_SAVE",
                "type txtCappedOpenings 2", "tap mdbContinue", "tap mdbContinue", "tap btnContinue",                                   // capped openings, leak check
                "check chkEmergency", "check chkOdor", "check chkInformation", "check chkAppliances", "type txtCustomerName Pat Cafe", "sign scvSignature",
                "tap mdbContinue", "tap btnContinue", "type txtPermitNumber P-77", "sign scvSignature", "tap mdbContinue", "dialog Yes", "wait Reprint", "dialog No" });

            Assert.Matches("activity PropaneInspectionActivity: Propane inspection - Propane Extra Parts\n(.*\n)*ibSave ImageButton", screens[18]);
            Assert.Contains("[0] \"XP-9\" | \"New pigtail\"", screens[21]);
            Assert.Matches("activity PropaneInspectionActivity: Propane inspection - Propane Capped Openings\n(.*\n)*btn_SAVE ImageButton", screens[23]);
            // Capped openings show an empty first column and the typed description in the second,
            // in the order they were saved.
            Assert.Contains("[0] \"\" | \"Kitchen\"\n  [1] \"\" | \"Basement\"", screens[28]);
            Assert.StartsWith("activity ConfirmSaleActivity", screens[^1]);
            Assert.Equal(new[] { "XP-9|New pigtail" }, Rows(handheld, "SELECT SerialNumber, Comments FROM TransactionPropaneInspectionExtraPart"));
            Assert.Equal(new[] { "Kitchen", "Basement" }, Rows(handheld, "SELECT Location FROM TransactionPropaneInspectionLocation ORDER BY ID"));
            // The count is stored as a real, so the typed 2 reads back as 2.0.
            Assert.Equal(new[] { "2.0" }, Rows(handheld, "SELECT CappedOpenings FROM TransactionPropaneInspection"));
            // The printout lists the extra part by labelled fields and numbers the capped openings
            // from 1 in saved order.
            Assert.Matches("Extra Parts *\nSerial Number +XP-9\nComments +New pigtail\n(.*\n)* *Caps and Plugged Fittings *\n1. Kitchen\n2. Basement\n", LoadingTests.Printed(handheld));
        }
    }

    // Metered deliveries through the LCR-II meter (read directly), from the stop to the day's reconciliation.
    [Collection("device office")]
    public class MeteredStopTests
    {
        readonly DeviceOffice office;

        public MeteredStopTests(DeviceOffice office) { this.office = office; }

        [Fact]
        public void EachMeteredLineKeepsItsSaleNumberAndCountsPrintsThemAndTheReconciliationTotalsThem()
        {
            using var handheld = office.WithRoute();
            // The first stop presets 40 gallons and pumps 40. The second starts a session with no
            // preset and pumps 25.5. Each session is closed, given an ending percentage and saved,
            // and the afternoon closeout then opens the meter report.
            string[] screens = handheld.Run("pick spnEmployees 0", "type txtPassword 11", "tap btnUtilities", "tap btnBluetooth", "tap btnMeter", "pick lstPairedDevices 0",
                "tap btnPrinter", "pick lstPairedDevices 0", "back", "back", "tap btnRouteInput",
                "pick lstStops 0", "tap btnSave", "type txtAmount 0", "tap btnMeter", "tap btnPresetGallons", "type txtInput 40", "tap btnReadMeter", "meter pump 40",
                "tap button_cancel_and_restore", "dialog Okay", "type txtEndingPercentage 80", "tap btnUp", "tap btnNext", "dialog No",
                "pick lstStops 2", "tap btnSave", "type txtAmount 0", "tap btnMeter", "tap btnReadMeter", "tap button_start_session", "meter pump 25.5",
                "tap button_cancel_and_restore", "dialog Okay", "type txtEndingPercentage 70", "tap btnUp", "tap btnNext", "dialog No", "back",
                "tap btnLoadInOut", "tap btnAfternoon", "tap afternoonDriverCloseoutReportsBtn", "dialog Meter Report");

            // Before the second reading, the sale number field shows dashes, so the first sale's
            // value is not carried over.
            Assert.Contains("text_view_meter_sale_number TextView \"-----\"", screens[30]);       // not the first sale's 40 again
            // The pumped quantity fills the line and is locked against editing.
            Assert.Contains("txtQuantity EditText \"25.5\" disabled", screens[34]);
            // Each metered line keeps its own sale number, 1 then 2, and each count starts at 0,
            // so each quantity is end minus start: 40.0 - 0.0 and 25.5 - 0.0.
            Assert.Equal(new[] { "1|0.0|40.0|40.0", "2|0.0|25.5|25.5" }, StopTests.Rows(handheld, "MangoMobileTransaction.db",
                "SELECT MeterSalesNumber, MeterStart, MeterEnd, Quantity FROM TransactionInvoiceDetail WHERE MeterSalesNumber > 0 ORDER BY ID"));
            // Printed files are sorted by name, so index 0 is the first sale's ticket.
            string[] printed = Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), "*.txt").OrderBy(d => d).Select(File.ReadAllText).ToArray();
            Assert.Matches("SALE NO. 1\n.*\nCOUNT  : START     0.0  END    40.0", printed[0]);
            Assert.Matches("SALE NO. 2\n.*\nCOUNT  : START     0.0  END    25.5", printed[1]);
            // The reconciliation counts 2 meter deliveries totalling 40 + 25.5 = 65.5 and the same
            // two invoiced, so both variances are 0.
            Assert.Matches("activity LCRIIReconciliationActivity.*\ntxtLCRIIDeliveries TextView \"2\"\ntxtLCRIITotalNet TextView \"65.5\"\ntxtInvoicedDeliveries TextView \"2\"\n"
                + "txtInvoicedTotalNet TextView \"65.5\"\ntxtVarianceDeliveries TextView \"0\"\ntxtVarianceTotalNet TextView \"0.0\"", screens[^1]);
        }
    }
}
