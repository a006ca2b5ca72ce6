/*
 * Runs end-to-end tests of the handheld app's device work (Bluetooth printer, meter, card reader,
 * QR camera scan, GPS, surveys and support uploads) by feeding command scripts to a handheld and
 * checking the screens, print jobs, databases and files it leaves. DeviceOffice adds seed rows to
 * the office data, and xUnit shares one instance across the collection. Each test joins reusable
 * command arrays, runs them and checks the returned screens by index. WriteQRCode builds a
 * greyscale PNG by hand for the camera step. SftpServer starts a local sshd and passes its address
 * to the app through an environment variable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using ZXing;
using ZXing.Common;

namespace SelviZa.Tests
{
    /// <summary>
    /// The office for the device jobs: the shipped seed, with a handheld class that prints to a Bluetooth
    /// printer, reads an LCR-II meter and takes cards, the truck and inspection form the creep test starts from,
    /// and what a stop's sale and its payment read that the shipped seed leaves out.
    /// </summary>
    public sealed class DeviceOffice : Office
    {
        /// <summary>
        /// The base constructor hands this lambda the seed folder, and each Upsert adds rows to a
        /// table there before the office uses the seed.
        /// </summary>
        public DeviceOffice() : base(seed =>
        {
            // The one handheld class row; its ShowSalesButton fields carry the names of the cart,
            // GPS, survey and meter buttons that the tests tap at a stop.
            Upsert(seed, "HandheldClass", @"[{ ""ID"": 1, ""PrinterDetection"": 1, ""PrinterCommunication"": 3, ""MeterTransfer"": 6,
                ""PaymentTypeFlags"": ""111"", ""ProcessCreditCards"": true, ""AcceptedCreditCardTypes"": 15, ""LeaseMessage"": """",
                ""ShowSalesButton_ShoppingCart"": 1, ""ShowSalesButton_GPSCapture"": 6, ""ShowSalesButton_MangoSurvey"": 8, ""ShowSalesButton_Meter"": 9 }]");
            // The three payment labels; the card tests pick index 2 of spnPaymentType, the third
            // entry.
            Upsert(seed, "Branch", @"[{ ""ID"": 1, ""SecondaryCurrency"": """", ""PaymentLabel1"": ""Cash"", ""PaymentLabel2"": ""Check"", ""PaymentLabel3"": ""Credit card"" }]");
            Upsert(seed, "CreditClass", @"[{ ""ID"": 1, ""Code"": ""STD"", ""Description"": ""Standard"", ""PastDueAt"": -1, ""HoldServiceAt"": -1, ""DunningAt"": -1 }]");
            Upsert(seed, "Customer", @"[{ ""ID"": 1, ""CreditClassID"": 1 }, { ""ID"": 2, ""CreditClassID"": 1 }, { ""ID"": 3, ""CreditClassID"": 1 }]");
            // Only class 1 sets DirectMeterTransfer, so only product 4 (heating oil) takes part in
            // the metered delivery.
            Upsert(seed, "ProductClass", @"[{ ""ID"": 1, ""Code"": ""FUEL"", ""Description"": ""Metered fuel"", ""DirectMeterTransfer"": true },
                { ""ID"": 2, ""Code"": ""WTR"", ""Description"": ""Water"" }]");
            // Product 4 overrides the quantity decimals to 1, which is why the metered 25 gallons
            // show as "25.0" on the sale and invoice screens.
            Upsert(seed, "Product", @"[{ ""ID"": 1, ""SubProductCode"": """", ""TaxCode"": ""A"", ""ProductClassID"": 2 },
                { ""ID"": 2, ""SubProductCode"": """", ""TaxCode"": ""A"", ""ProductClassID"": 2 }, { ""ID"": 3, ""SubProductCode"": """", ""TaxCode"": ""A"", ""ProductClassID"": 2 },
                { ""ID"": 4, ""Code"": ""HO"", ""DisplayCode"": ""HO"", ""Description"": ""Heating oil"", ""UnitCode"": ""GAL"", ""RetailPrice"": 3.50, ""SubProductCode"": """",
                  ""TaxCode"": ""A"", ""ProductClassID"": 1, ""QuantityDecimalsOverride"": true, ""QuantityDecimals"": 1 }]");
            foreach (string table in new[] { "MangoSurveyHeader", "MangoSurveyQuestion" })
                File.Delete(Path.Combine(seed, table + ".json"));    // the tank survey alone, not the shipped one's questions
            // The header declares report variables A and B, newline-separated, and the questions
            // below write or read them.
            Upsert(seed, "MangoSurveyHeader", @"[{ ""ID"": 1, ""HeaderKey"": ""S1"", ""Code"": ""TANK"", ""Name"": ""Tank check"", ""Notes"": """", ""Disclaimer"": """",
                ""MangoSurveyReportVariables"": ""A\nB"" }]");
            // Q1 and Q2 write A and B, and Q3 reads both and computes ([A]+[B])*1.1; for example,
            // 120 and 80 give 200 × 1.1 = 220.0. Q2 also keeps its input between 10 and 500.
            Upsert(seed, "MangoSurveyQuestion", @"[
                { ""ID"": 1, ""MangoSurveyHeaderID"": 1, ""DetailKey"": ""Q1"", ""Text"": ""Tank 1 gallons"", ""QuestionType"": 2, ""DefaultValue"": """", ""SortOrder"": 1, ""WriteMangoSurveyReportVariable"": ""A"" },
                { ""ID"": 2, ""MangoSurveyHeaderID"": 1, ""DetailKey"": ""Q2"", ""Text"": ""Tank 2 gallons"", ""QuestionType"": 2, ""DefaultValue"": """", ""SortOrder"": 2, ""WriteMangoSurveyReportVariable"": ""B"",
                  ""NumericInputMinimum"": 10, ""NumericInputMaximum"": 500 },
                { ""ID"": 3, ""MangoSurveyHeaderID"": 1, ""DetailKey"": ""Q3"", ""Text"": ""Fill with reserve"", ""QuestionType"": 2, ""DefaultValue"": """", ""SortOrder"": 3, ""ReadMangoSurveyReportVariables"": ""A\nB"",
                  ""CalculationType"": 9, ""CustomCalculation"": ""([A]+[B])*1.1"" }]");
            // Truck T1 belongs to class 1, whose inspection lists lead to the form below; its code
            // appears on the creep test printout.
            Upsert(seed, "Truck", @"[{ ""ID"": 1, ""Code"": ""T1"", ""Description"": ""Truck 1"", ""TruckClassID"": 1 }]");
            // Both the morning and afternoon lists name PRE, the FormId of the single inspection
            // header, so the morning inspection opens the pre-trip form.
            Upsert(seed, "TruckClass", @"[{ ""ID"": 1, ""Code"": ""FT"", ""Description"": ""Fuel trucks"", ""MorningVehicleInspectionList"": ""PRE"", ""AfternoonVehicleInspectionList"": ""PRE"" }]");
            Upsert(seed, "VehicleInspectionHeader", @"[{ ""ID"": 1, ""FormId"": ""PRE"", ""Description"": ""Pre-trip"" }]");
            // The detail hangs off header 1 through VehicleInspectionHeaderId.
            Upsert(seed, "VehicleInspectionDetail", @"[{ ""ID"": 1, ""VehicleInspectionHeaderId"": 1, ""InspectionId"": ""BRK"", ""Description"": ""Brakes"", ""List"": """" }]");
        }) { }
    }

    /// <summary>
    /// With this collection definition, xUnit builds one DeviceOffice for every test marked with
    /// the collection and runs those tests one after another.
    /// </summary>
    [CollectionDefinition("device office")]
    public class DeviceOfficeCollection : ICollectionFixture<DeviceOffice> { }

    // The device jobs, from the launcher through the host and its device stand-ins.
    [Collection("device office")]
    public class DeviceTests
    {
        /// <summary>
        /// Logs in as the first employee in the spinner.
        /// </summary>
        static readonly string[] Login = { "pick spnEmployees 0", "type txtPassword 11" };
        /// <summary>
        /// Pairs the first listed device as the printer, then backs out twice to the main menu; the
        /// creep test uses only the part from btnPrinter onward, because the Bluetooth screen is
        /// already open there.
        /// </summary>
        static readonly string[] PairPrinter = { "tap btnUtilities", "tap btnBluetooth", "tap btnPrinter", "pick lstPairedDevices 0", "back", "back" };
        readonly DeviceOffice office;

        public DeviceTests(DeviceOffice office) { this.office = office; }

        /// <summary>
        /// Flattens the groups in order; for example, Login (2) + PairPrinter (6) + 3 gives the 11
        /// commands of the first test.
        /// </summary>
        static string[] Commands(params string[][] parts) => parts.SelectMany(p => p).ToArray();

        [Fact]
        public void APrinterPairedInUtilitiesPrintsTheTruckStatusReport()
        {
            using var handheld = office.WithRoute();
            // Screen indexes run one ahead of the commands, so screens[5] is what shows after the
            // fifth command taps btnPrinter.
            string[] screens = handheld.Run(Commands(Login, PairPrinter, new[] { "tap btnTruckStatus", "tap btnPrintReport", "dialog Print" }));
            Assert.Contains("[0] \"EPSON TM-T20II\" | \"02:00:00:00:00:01\"", screens[5]);
            // Single fails unless exactly one print job was written.
            string job = Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), "*.txt").Single();
            Assert.Contains("Truck Status Report", File.ReadAllText(job));
        }

        [Fact]
        public void TheServerSettingsComeFromAQRCodeAndDownloadTheRoute()
        {
            // A bare handheld with no server settings, so the first step answers the download
            // prompt before any route exists.
            using var handheld = new Handheld();
            // The QR code carries the password encrypted, and screens[3] shows the app decrypting
            // it back to route101.
            string password = AdvComms.SymetricEncryption.Encrypt("route101", "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "PLACEHOLDER_IV16", 256);
            string qr = Path.Combine(handheld.Folder, "settings.png");
            // The ciphertext is escaped because it may contain characters that are not allowed in
            // a query string.
            WriteQRCode(qr, "https://qr-links.example/rma-mango-mobile-qr-code.php?primary-address=127.0.0.1&secondary-address=&port=" + office.Port
                + "&user=101&password=" + Uri.EscapeDataString(password) + "&use-ssl=0");
            string[] screens = handheld.Run("dialog Download", "camera " + qr, "tap btnScan", "tap btnSave");
            // Each (.*\n)* skips the lines between the checked fields.
            Assert.Matches("txtServerAddress EditText \"127.0.0.1\"\n(.*\n)*txtPortNumber EditText \"" + office.Port + "\"\n(.*\n)*txtUser EditText \"101\"\ntxtPassword EditText \"route101\"", screens[3]);
            // After Save, the login screen lists the employee downloaded from the office, which
            // shows the scanned settings worked.
            Assert.Matches("^activity LoginActivity(.*\n)*  \\[0\\] \"DD - Dana Driver\"", screens[4]);
        }

        [Fact]
        public void TheSupportFilesGoOverSftpByEmailAndAsACopy()
        {
            using var handheld = office.WithRoute();
            using var sftp = new SftpServer();
            // One run covers all three ways out (a local copy, an email intent and the SFTP
            // transfer), and "wait dialog:" holds until the transfer reports its result.
            string[] screens = handheld.Run(Commands(Login, new[] { "tap btnUtilities", "tap btnHelp", "tap btnCopyDatabase", "dialog OK",
                "tap btnEmailDatabase", "dialog Send", "tap btnTransferDatabase", "dialog Send", "type txtUser " + SftpServer.User,
                "type txtPassword " + sftp.Password, "wait dialog:" }));
            string zip = Path.Combine(handheld.Folder, "sdcard", "databases.zip");
            Assert.Contains("dialog: Copy the file to " + zip + "?", screens[5]);
            using (ZipArchive copy = ZipFile.OpenRead(zip))
                Assert.Contains(copy.Entries, e => e.FullName.EndsWith("MangoMobile.db"));
            // The email leaves as an intent handed to another app, with the copied zip attached as
            // a content stream.
            Assert.Matches("to another app: .*act=android.intent.action.SEND .*EMAIL=\\[support@vendor.example\\] .*STREAM=content://com.priredex.mango.mobile.provider/root" + zip, screens[8]);
            Assert.Contains("dialog: Transfer successful.", screens[13]);
            string sent = Directory.GetFiles(sftp.Folder).Single();
            // The uploaded name must follow the route's pattern, with route 101 and two runs of
            // digits before .zip.
            Assert.Matches("SZ01_101_\\d{8}_\\d{14}\\.zip$", sent);
            using (ZipArchive upload = ZipFile.OpenRead(sent))
                Assert.Contains(upload.Entries, e => e.FullName.EndsWith("MangoMobileTransaction.db"));
            Assert.False(File.Exists(Path.Combine(handheld.Folder, "sdcard", Path.GetFileName(sent))));    // the upload's archive is not left on shared storage
        }

        [Fact]
        public void ASupportUploadTheServerDoesNotTakeSaysSoAndFreesTheScreen()
        {
            using var handheld = office.WithRoute();
            using var sftp = new SftpServer();
            File.SetUnixFileMode(sftp.Folder, UnixFileMode.UserRead | UnixFileMode.UserExecute);      // the login works, the server's folder takes no file
            string[] screens = handheld.Run(Commands(Login, new[] { "tap btnUtilities", "tap btnHelp", "tap btnTransferDatabase", "dialog Send",
                "type txtUser " + SftpServer.User, "type txtPassword " + sftp.Password, "wait dialog:", "dialog OK", "back" }));
            // The server refuses the write, so the app reports a failure instead of success.
            Assert.Contains("dialog: Failed", screens[9]);
            // No "disabled" flag follows the button line, so the transfer button is usable again
            // after the failure.
            Assert.Contains("btnTransferDatabase Button \"\"\n", screens[10]);
            Assert.StartsWith("activity UtilitiesActivity", screens[11]);
        }

        [Fact]
        public void ASupportUploadWhoseFilesCannotAllBeGatheredSaysItFailed()
        {
            using var handheld = office.WithRoute();
            using var sftp = new SftpServer();
            // An outbound RMLive file that is listed, but sent and gone by the time it is copied.
            File.CreateSymbolicLink(Path.Combine(handheld.Folder, "Documents", "T_" + Guid.NewGuid() + "_RMLive.db"), Path.Combine(handheld.Folder, "sent"));
            string[] screens = handheld.Run(Commands(Login, new[] { "tap btnUtilities", "tap btnHelp", "tap btnTransferDatabase", "dialog Send",
                "type txtUser " + SftpServer.User, "type txtPassword " + sftp.Password, "wait dialog:" }));
            Assert.Contains("dialog: Failed", screens[9]);
            // Nothing partial reaches the server when gathering fails.
            Assert.Empty(Directory.GetFiles(sftp.Folder));
        }

        [Fact]
        public void AMeteredDeliveryAtAStopPutsTheMeteredGallonsOnTheInvoice()
        {
            using var handheld = office.WithRoute();
            // Pairs the meter, opens a sale at a stop, presets 25 gallons, pumps with a pause and
            // then finishes the meter session before going to the cart.
            string[] screens = handheld.Run(Commands(Login, new[] { "tap btnUtilities", "tap btnBluetooth", "tap btnMeter", "pick lstPairedDevices 0", "back", "back" },
                SaleAtAStop, new[] { "tap btnMeter", "tap btnPresetGallons", "type txtInput 25", "tap btnReadMeter", "meter pump 10", "tap button_stop_session",
                "tap button_start_session", "meter pump 30", "tap button_cancel_and_restore", "dialog Okay", "type txtEndingPercentage 80", "tap btnShoppingCart" }));
            Assert.Contains("lblPresets TextView \"Preset quantity: 25.0\"", screens[18]);
            Assert.Contains("Gallons Preset: 25.00\\nPumping started...\\n\"", screens[19]);
            Assert.Contains("text_view_tank2_gallons_read TextView \"10.00\"", screens[20]);
            Assert.Contains("text_view_status TextView \"Pumping Paused / Waiting to Print\"", screens[21]);
            Assert.Contains("text_view_status TextView \"Pumping / Ticket Not Printed\"", screens[22]);
            // 10 gallons plus 30 more would make 40, but the reading stops at the 25-gallon
            // preset.
            Assert.Contains("text_view_tank2_gallons_read TextView \"25.00\"", screens[23]);
            Assert.Contains("Pumping complete and ticket printed...\\nFuel quantity: 25\\n", screens[24]);
            // The quantity comes from the meter and is locked, shown with product 4's single
            // decimal.
            Assert.Contains("txtQuantity EditText \"25.0\" disabled", screens[25]);
            Assert.Contains("activity ConfirmSaleActivity", screens[26]);
            Assert.Contains("\"[HO] \" | \"Heating oil\" | \"     25.0\"", screens[27]);
        }

        [Fact]
        public void TheMeterScreensReadingPromptWithNoLeftoverReadingLeavesTheScreenAsItIs()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(Commands(Login, new[] { "tap btnUtilities", "tap btnBluetooth", "tap btnMeter", "pick lstPairedDevices 0", "back", "back" },
                SaleAtAStop, new[] { "tap btnMeter", "tap btnReadMeter", "tap button_current_reading_prompt" }));
            // [^1] is the screen after the last command, the reading prompt tap.
            Assert.Contains("activity LCRIIActivity", screens[^1]);
            Assert.DoesNotContain("crash:", screens[^1]);
            Assert.DoesNotContain("dialog:", screens[^1]);
        }

        [Fact]
        public void TheMeterCreepTestOfTheVehicleInspectionIsReadFromTheMeterAndPrinted()
        {
            using var handheld = office.WithRoute();
            // Pairs the meter and the printer in one visit to the Bluetooth screen, then runs the
            // morning inspection's creep test.
            string[] screens = handheld.Run(Commands(Login, new[] { "tap btnUtilities", "tap btnBluetooth", "tap btnMeter", "pick lstPairedDevices 0" }, PairPrinter.Skip(2).ToArray(),
                new[] { "tap btnLoadInOut", "tap btnMorning", "tap imageButtonVehicleInspection", "tap btnCreepTest", "meter pump 0.3", "tap button_cancel_and_restore",
                "dialog Okay", "dialog Pass", "sign cscvSignatureCaptureView", "tap ibSave" }));
            // The meter button's label names the paired meter.
            Assert.Contains("btnMeter Button \"Meter - Firefly LCR-II\"", screens[6]);
            Assert.Contains("text_view_tank2_gallons_read TextView \"0.30\"", screens[15]);
            Assert.Contains("dialog: Creep Test - Did the creep test pass?", screens[17]);
            Assert.StartsWith("activity VehicleInspectionActivity", screens[20]);
            string job = File.ReadAllText(Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), "*.txt").Single());
            // The printout holds the metered 0.3 gallons, the pass answer and, further down, the
            // seeded truck code.
            Assert.Matches("Creep Test *\n\nGallons: 0.3\nStatus: Passed\n(.*\n)*Truck: T1", job);
        }

        /// <summary>
        /// Opens the first stop, enters 2 of product W5G, saves, then picks the first payment type
        /// with amount 0; the card tests take only the first five steps and stop before any payment
        /// is chosen.
        /// </summary>
        static readonly string[] SaleAtAStop = { "tap btnRouteInput", "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave",
            "pick spnPaymentType 0", "type txtAmount 0" };

        [Fact]
        public void ASurveyAtAStopWorksOutItsCustomCalculation()
        {
            using var handheld = office.WithRoute();
            // The #1000n fields are the survey's three questions in sort order.
            string[] screens = handheld.Run(Commands(Login, SaleAtAStop, new[] { "tap btnMangoSurvey", "pick lstSurvey 0", "type #10001 120", "type #10002 80",
                "tap btnBottomButton", "dialog No" }));
            Assert.Contains("activity MangoSurveyActivity: Survey - Tank check", screens[11]);
            // With B still empty, the calculation gives 120 × 1.1 = 132.0.
            Assert.Contains("#10003 EditText \"132.0\" disabled", screens[12]);
            Assert.Contains("#10002 EditText \"80\"", screens[13]);          // its first key, 8, is below the minimum of 10
            Assert.Contains("#10003 EditText \"220.0\" disabled", screens[13]);
            // After declining the dialog, the survey list marks the survey done.
            Assert.Contains("[0] \"Tank check  (done)\"", screens[15]);
        }

        [Fact]
        public void AGpsCaptureAtAStopPutsThePositionOnTheInvoice()
        {
            using var handheld = office.WithRoute();
            // The gps command sets the position before the capture screen opens, and "wait
            // Satellites" holds until the fix shows.
            string[] screens = handheld.Run(Commands(Login, SaleAtAStop, new[] { "gps 39.80172 -89.64371", "tap btnGPSCapture", "wait Satellites",
                "tap btnAcceptCapture", "tap btnNext" }));
            Assert.Contains("[0] \"Location\" | \"39.80172, -89.64371\"", screens[12]);
            Assert.Contains("activity ConfirmSaleActivity", screens[13]);
            // Single requires exactly one transaction database anywhere under the handheld folder.
            using var invoices = new SQLite.SQLiteConnection(Directory.GetFiles(handheld.Folder, "MangoMobileTransaction.db", SearchOption.AllDirectories).Single());
            Assert.Equal("39.80172 -89.64371", invoices.ExecuteScalar<string>("select Latitude || ' ' || Longitude from TransactionInvoiceHeader"));
        }

        // The card payment of a stop reads the card from the paired reader, through the app's checks.
        [Fact]
        public void TheCardChargeScreenReadsACardFromThePairedReaderAndRefusesAnExpiredOneAndScansOne()
        {
            using var handheld = office.WithRoute();
            // Pairs the reader, opens a card payment, inserts a card, swipes a second card with a
            // past expiry, confirms the dialog, then scans a third card with the camera.
            string[] screens = handheld.Run(Commands(Login, new[] { "tap btnUtilities", "tap btnBluetooth", "tap btnCCReader", "pick lstPairedDevices 0", "back", "back",
                "tap btnRouteInput", "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave", "pick spnPaymentType 2",
                "tap btnCreditCardCharge", "wait Reader - Ready", "card insert 4111111111111111 3012 DOE/JOHN", "wait JOHN DOE",
                "card remove", "card swipe 5555555555554444 2001 ROE/JANE", "wait dialog:",
                "dialog positive", "card camera 4012888888881881 2812", "tap btnCamera" }));
            Assert.Contains("[0] \"Mango Card Reader\" | \"02:00:00:00:00:09\"", screens[5]);
            Assert.StartsWith("activity PaymentCreditCardChargeNowActivity", screens[15]);
            // Expiry 3012 gives month 12 at index 11, and the year index is 2030 minus the current
            // year, so the year spinner starts at this year.
            Assert.Matches("txtCardHolder EditText \"JOHN DOE\"\ntxtCardNumber EditText \"4111111111111111\"\ncardExpMonth Spinner selected=11\n(.*\n)*cardExpYear Spinner selected=" + (2030 - DateTime.Now.Year) + "\n", screens[18]);
            // The swiped card with expiry 2001 is refused, and the inserted card's number stays in
            // the field.
            Assert.Contains("dialog: Credit Card Expired", screens[21]);
            Assert.Contains("txtCardNumber EditText \"4111111111111111\"", screens[21]);
            Assert.Contains("txtCardNumber EditText \"4012888888881881\"", screens[24]);    // the card scanned by the camera
        }

        // A card charged from the payment screen and approved by the gateway: the payment keeps the gateway's response.
        [Fact]
        public void AnApprovedCardPaymentKeepsTheGatewaysResponse()
        {
            using var handheld = office.WithRoute();
            // Picks card as the payment, enters holder, number and the fourth year in the list,
            // charges 15.00, then closes the rest of the payment at 0.
            string[] screens = handheld.Run(Commands(Login, SaleAtAStop.Take(5).ToArray(), new[] { "pick spnPaymentType 2", "tap btnCreditCardCharge",
                "type txtCardHolder JOHN DOE", "type txtCardNumber 4111111111111111", "pick cardExpYear 3", "tap btnContinue", "type txtAmount 15.00", "tap btnContinue",
                "dialog positive", "pick spnPaymentNumber 1", "type txtAmount 0", "tap btnNext" }));
            Assert.Contains("dialog: Credit card approved.", screens[15]);
            Assert.StartsWith("activity RouteInputActivity", screens[^1]);
            // The charge is stored as one type-3 payment with its amount, response code 1 and
            // "Approved".
            Assert.Equal(new[] { "15.0|1|Approved" }, StopTests.Rows(handheld, "MangoMobileTransaction.db", "SELECT Amount, CreditCardResponseCode, CreditCardResponseText FROM TransactionPayment WHERE Type = 3"));
        }

        [Fact]
        public void AnAmericanExpressCardTakesItsFourDigitSecurityCode()
        {
            using var handheld = office.WithRoute();
            // Turns on the branch's security-code requirement so that the CVV field is in play.
            LiveTests.Sql(handheld, "UPDATE Branch SET RequireCreditCardCVV = 1");
            string[] screens = handheld.Run(Commands(Login, SaleAtAStop.Take(5).ToArray(), new[] { "pick spnPaymentType 2", "tap btnCreditCardCharge",
                "type txtCardNumber 378282246310005", "type txtCardCVV 1234" }));
            // [^3] is the screen after tapping btnCreditCardCharge, two commands before the end.
            Assert.StartsWith("activity PaymentCreditCardChargeNowActivity", screens[^3]);
            // All four digits stay in the field.
            Assert.Contains("txtCardCVV EditText \"1234\"", screens[^1]);
        }

        /// <summary>A QR code of the text, made with ZXing.Net, as an 8-bit greyscale PNG.</summary>
        static void WriteQRCode(string path, string text)
        {
            // The matrix is at least 300 by 300, with true marking a dark module.
            BitMatrix code = new MultiFormatWriter().encode(text, BarcodeFormat.QR_CODE, 300, 300);
            var raw = new MemoryStream();
            for (int y = 0; y < code.Height; y++)
            {
                // Each PNG scanline starts with filter type 0, meaning none, so the raw pixel
                // bytes follow as they are.
                raw.WriteByte(0);
                // Dark modules become black (0) and light ones white (255), one byte per pixel at
                // 8-bit depth.
                for (int x = 0; x < code.Width; x++) raw.WriteByte(code[x, y] ? (byte)0 : (byte)255);
            }
            var packed = new MemoryStream();
            // leaveOpen keeps packed usable, and disposing the zlib stream flushes the last block
            // before ToArray reads it.
            using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal, true)) zlib.Write(raw.ToArray());
            using FileStream png = File.Create(path);
            // The fixed eight-byte PNG signature.
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            // The header holds width and height, then bit depth 8, colour type 0 (greyscale) and
            // zero compression, filter and interlace methods.
            Chunk(png, "IHDR", BigEndian(code.Width).Concat(BigEndian(code.Height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            // The end chunk carries no data.
            Chunk(png, "IEND", new byte[0]);
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            // The CRC covers the type and data bytes; the length written below counts only the
            // data.
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            // CRC-32 as PNG uses it: start with all ones, shift out each bit with the reflected
            // polynomial, and invert at the end.
            uint crc = ~0u;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            png.Write(BigEndian(data.Length));
            png.Write(typed);
            // The cast to int keeps the same 32 bits for BigEndian.
            png.Write(BigEndian((int)~crc));
        }

        /// <summary>
        /// The most significant byte comes first; for example, 300 gives 0, 0, 1, 44.
        /// </summary>
        static byte[] BigEndian(int value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }

    /// <summary>
    /// Debian's OpenSSH server on a free loopback port, for the support upload: SFTP only, for one user with a
    /// password of this run, into a folder of its own. The app's FTPUtility reaches it through FTPUTILITY_SERVER.
    /// </summary>
    public sealed class SftpServer : IDisposable
    {
        /// <summary>
        /// The account is created once if `id` does not find it, and later servers reuse it with a
        /// fresh password.
        /// </summary>
        public const string User = "selvizasupport";
        /// <summary>
        /// A new random password for each server, set through chpasswd below.
        /// </summary>
        public readonly string Password = Guid.NewGuid().ToString("N");
        public readonly string Folder;
        /// <summary>
        /// A private temporary home that holds the host key, config, pid file and upload folder,
        /// and that Dispose deletes.
        /// </summary>
        readonly string home = Directory.CreateTempSubdirectory("selviza-sftp-").FullName;
        readonly Process sshd;

        public SftpServer()
        {
            if (!File.Exists("/usr/sbin/sshd")) throw new Exception("the support upload needs Debian's openssh-server (apt-get install -y openssh-server)");
            // Mode 755 lets other users, including the SFTP user, traverse the home folder to
            // reach the upload folder inside it.
            File.SetUnixFileMode(home, (UnixFileMode)0b111_101_101);
            Folder = Directory.CreateDirectory(Path.Combine(home, "upload")).FullName;
            // The host key has no passphrase (-N ""), so sshd can load it without prompting.
            Command("ssh-keygen", "-q", "-t", "ed25519", "-N", "", "-f", Path.Combine(home, "host_key"));
            if (Command("id", "-u", User) != 0) Command("useradd", "--no-create-home", "--home-dir", "/nonexistent", "--shell", "/usr/sbin/nologin", User);
            // The SFTP user owns the upload folder; the failure test then removes the owner's
            // write bit.
            Command("chown", User, Folder);
            // chpasswd reads "user:password" lines from standard input, and closing the input ends
            // the list.
            Process chpasswd = Process.Start(new ProcessStartInfo("chpasswd") { RedirectStandardInput = true });
            chpasswd.StandardInput.WriteLine(User + ":" + Password);
            chpasswd.StandardInput.Close();
            chpasswd.WaitForExit();
            int port = Office.FreePort();
            string config = Path.Combine(home, "sshd_config");
            // The config accepts only this user with a password, on loopback only, and forces
            // every session into internal-sftp, starting in the upload folder.
            File.WriteAllLines(config, new[] { "Port " + port, "ListenAddress 127.0.0.1", "HostKey " + Path.Combine(home, "host_key"), "PidFile " + Path.Combine(home, "sshd.pid"),
                "UsePAM no", "PasswordAuthentication yes", "KbdInteractiveAuthentication no", "PubkeyAuthentication no", "StrictModes no", "AllowUsers " + User,
                "Subsystem sftp internal-sftp", "ForceCommand internal-sftp -d " + Folder });
            // Debian's sshd expects this runtime directory to exist before it starts.
            Directory.CreateDirectory("/run/sshd");
            // -D keeps sshd in the foreground so Kill can stop it, and -e sends its log to
            // standard error for the readiness check.
            sshd = Process.Start(new ProcessStartInfo("/usr/sbin/sshd", new[] { "-D", "-e", "-f", config }) { RedirectStandardError = true });
            var log = new StringBuilder();
            // The log is locked because output events arrive on another thread while SpinUntil
            // reads it.
            sshd.ErrorDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            sshd.BeginErrorReadLine();
            // Waits up to 20 seconds for the listening line, and on timeout includes the log in
            // the exception.
            if (!SpinWait.SpinUntil(() => { lock (log) return log.ToString().Contains("Server listening"); }, 20000))
                throw new Exception("sshd did not start:\n" + log);
            // The variable is process-wide, so the app reaches whichever server was started last.
            Environment.SetEnvironmentVariable("FTPUTILITY_SERVER", "127.0.0.1:" + port);
        }

        /// <summary>
        /// Runs a program to completion and returns its exit code, which is non-zero for `id` when
        /// the user does not exist.
        /// </summary>
        static int Command(string program, params string[] arguments)
        {
            using Process p = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true, RedirectStandardError = true });
            p.WaitForExit();
            return p.ExitCode;
        }

        public void Dispose()
        {
            // The server is stopped and waited for before its home folder is deleted.
            sshd.Kill();
            sshd.WaitForExit();
            Directory.Delete(home, true);
        }
    }
}
