using System;
using System.IO;
using System.Linq;
using Xunit;

namespace SelviZa.Tests
{
    // Jobs that only the host and its stand-ins stopped: a TCS 3000 delivery, the server-settings link,
    // the support tool's download.
    [Collection("device office")]
    public class HostJobTests
    {
        /// <summary>
        /// The two login commands put before each driver sequence here: employee 0 with password
        /// 11.
        /// </summary>
        static readonly string[] Login = { "pick spnEmployees 0", "type txtPassword 11" };
        readonly DeviceOffice office;

        public HostJobTests(DeviceOffice office) { this.office = office; }

        [Fact]
        public void ATcs3000DeliveryStartedAndEndedAtTheRegisterPutsItsTicketsGallonsOnTheInvoice()
        {
            using var handheld = office.WithRoute();
            LiveTests.Sql(handheld, "UPDATE HandheldClass SET MeterTransfer = 4");     // the office switched the class to the TCS 3000
            // The meter is paired in the utilities first (paired device 2). Then a W5G line of 2
            // is keyed and the sale is paid with 0, and the meter reading (start, 12 pumped, end)
            // supplies a second line.
            string[] screens = handheld.Run(Login.Concat(new[] { "tap btnUtilities", "tap btnBluetooth", "tap btnMeter", "pick lstPairedDevices 2", "back", "back",
                "tap btnRouteInput", "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave", "pick spnPaymentType 0", "type txtAmount 0",
                "tap btnMeter", "tap btnReadMeter", "meter start", "meter pump 12", "meter end", "type txtEndingPercentage 80", "tap btnNext" }).ToArray());
            // screens[6] is the Bluetooth screen after the sixth command picked the device, and
            // the meter button now names the adapter.
            Assert.Contains("btnMeter Button \"Meter - TCS3000 Serial Adapter\"", screens[6]);
            Assert.Contains("Communicating with TCS 3000 Meter...", screens[17]);
            // After "meter end" the quantity field shows the 12 pumped and is no longer editable.
            Assert.Contains("txtQuantity EditText \"12.0\" disabled", screens[20]);
            // Two invoice lines in insertion order: the keyed W5G of 2 and the metered 12 under
            // HO.
            Assert.Equal(new[] { "W5G|2.0", "HO|12.0" }, StopTests.Rows(handheld, "MangoMobileTransaction.db", "SELECT ProductCode, Quantity FROM TransactionInvoiceDetail ORDER BY ID"));
        }

        [Fact]
        public void AServerSettingsLinkOpensTheSettingsFilledWithTheDecryptedPassword()
        {
            // A bare Handheld rather than one from the office, so the link alone configures the
            // device.
            using var handheld = new Handheld();
            // The password travels encrypted in the link, and the check below expects the settings
            // screen to show it decrypted back to route101.
            string password = AdvComms.SymetricEncryption.Encrypt("route101", "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "PLACEHOLDER_IV16", 256);
            // EscapeDataString keeps any characters of the cipher text that are reserved in a
            // query string from splitting or altering the parameter.
            handheld.Options = new[] { "--link", "https://qr-links.example/rma-mango-mobile-qr-code.php?primary-address=127.0.0.1&secondary-address=&port=" + office.Port
                + "&user=101&password=" + Uri.EscapeDataString(password) + "&use-ssl=0" };
            // No commands are given, so screens[0] is the screen the app opens on when it is
            // started with the link.
            string[] screens = handheld.Run();
            // Other lines may come between the address and the port, but user and password must
            // sit on adjacent lines.
            Assert.Matches("^activity TransferParametersActivity(.*\n)*txtServerAddress EditText \"127.0.0.1\"\n(.*\n)*txtPortNumber EditText \"" + office.Port
                + "\"\n(.*\n)*txtUser EditText \"101\"\ntxtPassword EditText \"route101\"", screens[0]);
        }

        [Fact]
        public void TheSupportToolIsDownloadedFromTheDownloadServerSavedAndOfferedForInstall()
        {
            using var handheld = office.WithRoute();
            // A temporary folder acts as the server's root, with the tool's file under mobile/.
            string served = Directory.CreateTempSubdirectory("selviza-download-").FullName, tool = Path.Combine(served, "mobile", "TeamViewerQS.apk");
            Directory.CreateDirectory(Path.GetDirectoryName(tool));
            // Sixteen random bytes, so only a real download can produce an identical saved file.
            File.WriteAllBytes(tool, Guid.NewGuid().ToByteArray());
            int port = Office.FreePort();
            using var server = Handheld.Start("DownloadServer", "--port", port.ToString(), "--folder", served);
            try
            {
                // Blocks until the server writes its first line, so the handheld does not ask
                // before the server can answer.
                server.StandardOutput.ReadLine();       // it listens
                // The download host is given through this environment variable as address:port.
                Environment.SetEnvironmentVariable("DOWNLOAD_SERVER", "127.0.0.1:" + port);
                string[] screens = handheld.Run(Login.Concat(new[] { "tap btnUtilities", "tap btnHelp", "tap btnDownloadTVQS", "back" }).ToArray());
                string saved = Path.Combine(handheld.Folder, "Documents", Path.GetFileName(tool));
                // The saved copy must match the served file byte for byte.
                Assert.Equal(File.ReadAllBytes(tool), File.ReadAllBytes(saved));
                // screens[5], left by the download tap, hands the saved file to a viewer as a
                // package archive.
                Assert.Contains("to another app: Intent { act=android.intent.action.VIEW dat=file://" + saved + " typ=application/vnd.android.package-archive }", screens[5]);
                Assert.StartsWith("activity UtilitiesActivity", screens[6]);
            }
            finally
            {
                // Kill and Delete run even when an assertion fails, so no server process or
                // temporary folder outlives the test.
                server.Kill();
                Directory.Delete(served, true);
            }
        }
    }

    // The payment screen's COD and on-account choices are one radio group.
    [Collection("rules office")]
    public class HostPaymentJobTests
    {
        readonly RulesOffice office;

        public HostPaymentJobTests(RulesOffice office) { this.office = office; }

        [Fact]
        public void ACodPaymentThenAnOnAccountPaymentAreSavedAsSuchAndTheOpenItemsTakeIt()
        {
            using var handheld = office.WithRoute();
            RulesOffice.Patch(handheld, "UPDATE HandheldClass SET AllowROAPaymentsToApplyToOpenItems = 1");
            // Gives each open item a key of K plus its number, so 000870 becomes K000870, as the
            // last assertion expects.
            RulesOffice.Patch(handheld, "UPDATE OpenItem SET InvoiceKey = 'K' || InvoiceNumber");
            RulesOffice.Patch(handheld, "UPDATE HandheldClass SET PaymentTypeFlags = '111'");     // cards offered, none processed live: the screen asks for the customer's saved cards
            // Run returns a lookup from a command to the screen that command left, which the
            // assertions below use.
            var after = RulesOffice.Run(handheld, "pick lstStops 1", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave",
                "check optCOD", "keys txtAmount 10", "pick spnPaymentNumber 1", "check optROA", "type txtAmount 250",
                "pick lstOpenItems 0", "pick lstOpenItems 1", "tap btnContinue", "tap btnNext");
            // Checking optROA clears optCOD, so the two act as one group.
            Assert.Contains("optROA RadioButton \"\" checked\noptCOD RadioButton \"\"\n", after("check optROA"));
            Assert.Contains("lblPaymentAmount TextView \"Amount paid: 250.00\"", after("type txtAmount 250"));
            // The 250 is spread over the two picked items: 200 to the first and 50 to the second.
            Assert.Contains("lblAppliedTotal TextView \"Applied: 250.00\"", after("pick lstOpenItems 1"));
            // COD flag 1 for the 10 paid first, and 0 for the on-account 250.
            Assert.Equal(new[] { "10.0|1", "250.0|0" }, RulesOffice.Rows(handheld, "MangoMobileTransaction", "SELECT Amount, COD FROM TransactionPayment ORDER BY ID"));
            Assert.Equal(new[] { "K000870|200.0", "K000901|50.0" }, RulesOffice.Rows(handheld, "MangoMobileTransaction", "SELECT InvoiceKey, AppliedAmount FROM TransactionROAOpenItem ORDER BY InvoiceKey"));
        }
    }
}
