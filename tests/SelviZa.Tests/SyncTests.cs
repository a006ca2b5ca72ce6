using System.IO;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace SelviZa.Tests
{
    // What the handheld and the office exchange after the morning download (load orders, the
    // route sequence), the error log and a program update that needs another mapping add-on; against the office
    // server stand-in shared with LiveTests.
    [Collection("office")]
    public class SyncTests
    {
        readonly Office office;

        public SyncTests(Office office) { this.office = office; }

        /// <summary>
        /// Builds a path under route 101's folder on the office, where that route's files are
        /// served from and stored.
        /// </summary>
        string Route(params string[] path) => Path.Combine(office.Folder, "routes", "101", Path.Combine(path));

        [Fact]
        public void ALoadOrderQueuedAfterTheDownloadReachesTheInventoryMenu()
        {
            // Header: order number, yyyyMMdd, truck code; lines: product, quantity.
            Directory.CreateDirectory(Route("loadorders"));
            // The file is written as UTF-16 with fixed-width padded fields, one record per line;
            // the six-digit quantities are read as 4 and 12.
            File.WriteAllText(Route("loadorders", "L2001.lod"), "L2001     20261202T1        \nW3G  000004\nCUP  000012\n", Encoding.Unicode);
            using Handheld handheld = office.WithRoute();
            // The inventory button is only offered with this module on.
            LiveTests.Sql(handheld, "UPDATE HandheldClass SET InventoryModule = 1");
            string[] screens = handheld.Run("pick spnEmployees 0", "type txtPassword 11", "sleep 3", "tap btnInventory", "sleep 3", "pick lstLoadOrders 1");
            // The order was queued after the download, so it is fetched by its own request.
            Assert.Contains("< GET|LOADORDERS|101", office.Log);
            // The order shows as the second list entry, with its header date reformatted and a No
            // flag.
            Assert.Contains("[1] \"L2001       12/02/2026  No\"", screens[5]);
            // Picking the order lists each product with its description and the quantities 4 and
            // 12 from the file.
            Assert.Contains("[0] \"W3G\" | \"Spring water 3 gal\" | \"1\" | \"4\" | \"0\"\n  [1] \"CUP\" | \"Paper cups (sleeve)\" | \"1\" | \"12\" | \"0\"", screens[6]);
        }

        [Fact]
        public void TheOptimizedSequenceGoesToTheOfficeOnTheNextPoll()
        {
            // The finally removes sequence.json even when an assertion fails, so later tests find
            // no uploaded sequence.
            try
            {
                using Handheld handheld = office.WithRoute();
                LiveTests.Sql(handheld, "UPDATE HandheldClass SET MangoMappingLevel = 1");
                // Optimizing needs a current position. After the capture the sequence is computed,
                // and the long sleep waits for the next poll to send it.
                handheld.Run("pick spnEmployees 0", "type txtPassword 11", "tap btnGPS", "dialog Cancel", "tap MappingMenuActivity_btnOptimizeRemainingStops", "dialog OK",
                    "dialog positive", "gps 39.79 -89.66", "tap btnAcceptCapture", "sleep 3", "dialog OK", "sleep 66");
                Assert.Matches(@"< PUT\|SEQUENCE\|\d+\|101", office.Log);
                // From the given position, C1003 is numbered before C1001, with each sequence
                // number zero-padded to four digits.
                Assert.Matches("C1001\",.*\"SequenceNumber\":\"0030\".*C1003\",.*\"SequenceNumber\":\"0010\"", File.ReadAllText(Route("sequence.json")));
            }
            finally
            {
                File.Delete(Route("sequence.json"));
            }
        }

        [Fact]
        public void ACrashReportIsLoggedOnlyWhenErrorsAreLogged()
        {
            // Each setting gets a new handheld, so the first run's log cannot show up in the
            // second.
            foreach (int logErrors in new[] { 1, 0 })
            {
                using Handheld handheld = office.WithRoute();
                // Database logging is on in both runs; only the error flag changes.
                LiveTests.Sql(handheld, "UPDATE HandheldClass SET LogToDatabase = 1, LogErrors = ?", logErrors);
                // Dropping a column that the stop data uses makes opening the GPS menu fail, which
                // produces the crash.
                LiveTests.Sql(handheld, "ALTER TABLE ScheduledStop DROP COLUMN Deleted");
                handheld.Run("pick spnEmployees 0", "type txtPassword 11", "tap btnGPS", "sleep 2");
                // Error 1, IssueReporter 46.
                Assert.Equal(logErrors == 1 ? "Application Crash" : null, LoadingTests.Query(handheld, "MangoMobileLoggingApp", "SELECT substr(Message, 1, 17) FROM LogData WHERE Level = 1 AND Type = 46"));
            }
        }

        [Fact]
        public void AProgramUpdateReplacesTheMappingAddOnBeforeItself()
        {
            // Both packages go into the office's program and map folders; the finally removes them
            // so other tests see no pending update.
            string program = Path.Combine(office.Folder, "program", "SelviZa.apk"), map = Path.Combine(office.Folder, "map", "MangoMapping.apk");
            XElement app = Apk.App("1.0.1.0"), addOn = Apk.Mapping();
            // Both manifests carry 2.0 as their first meta-data value, while the add-on on the
            // device keeps the unchanged manifest that Apk.Mapping() builds.
            app.Element("application").Element("meta-data").SetAttributeValue(Apk.Android + "value", "2.0");
            addOn.Element("application").Element("meta-data").SetAttributeValue(Apk.Android + "value", "2.0");
            Apk.Write(program, app);
            Apk.Write(map, addOn);
            try
            {
                using var handheld = new Handheld();
                // The add-on for mapping 1.0, installed on the device as the package installer keeps it.
                Directory.CreateDirectory(Path.Combine(handheld.Folder, "packages", "com.priredex.mobile.mapping"));
                Apk.Mapping().Save(Path.Combine(handheld.Folder, "packages", "com.priredex.mobile.mapping", "AndroidManifest.xml"));
                // The first run downloads the route, and the next run finds the new program.
                office.FirstRun(handheld);
                string[] screens = handheld.Run("tap btnInstallUpdate", "dialog OK");
                Assert.Contains("dialog: Mapping Required", screens[1]);
                // The old add-on is uninstalled, then the new add-on goes in with the first
                // install session and the program with the second. Matching each session to its
                // file's byte size proves the order.
                Assert.Matches(@"^activity LoginActivity(.*\n)*uninstall com.priredex.mobile.mapping\ninstall .*/session1/package \(" + new FileInfo(map).Length +
                    @" bytes\)\ninstall .*/session2/package \(" + new FileInfo(program).Length + " bytes\\)", screens[2]);
                // Both packages were kept and installed from the app's own folder, not the shared storage other apps write.
                string sdcard = Path.Combine(handheld.Folder, "sdcard");
                Assert.Empty(Directory.Exists(sdcard) ? Directory.GetFiles(sdcard, "*.apk", SearchOption.AllDirectories) : new string[0]);
                // With mapping on, the GPS button must open the map menu on the new add-on without
                // any dialog.
                LiveTests.Sql(handheld, "UPDATE HandheldClass SET MangoMappingLevel = 1");
                screens = handheld.Run("pick spnEmployees 0", "type txtPassword 11", "tap btnGPS");
                // The restart after the install starts at the login.
                Assert.StartsWith("activity LoginActivity", screens[0]);
                Assert.Contains("MappingMenuActivity_btnViewAllStopsOnMap Button \"\"\n", screens[3]);
                Assert.DoesNotContain("dialog:", screens[3]);
            }
            finally
            {
                File.Delete(program);
                File.Delete(map);
            }
        }
    }
}
