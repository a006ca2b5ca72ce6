/*
 * Drives the route's live jobs end to end. Files placed under the route's office folder are picked
 * up by the device's poll, applied to its databases and answered through received.txt; other jobs
 * leave intents, dialogs or office log entries. Tests seed input with Put and Sql, then run the
 * driver's commands, often with Poll so that one poll has passed. Results are read back with
 * Scalar and from received.txt or office.Log. sequence.json, the mapping package and the other
 * truck's gps.txt are deleted in finally blocks, and the program-update test uses an Office of its
 * own.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SQLite;
using Xunit;

namespace SelviZa.Tests
{
    // The jobs beside the route (messaging, mapping, services, program update, crash reporting),
    // each from the launcher through the host, against the office server stand-in. The route's live
    // service polls the office each minute, so the live jobs wait a poll out.
    [Collection("office")]
    public class LiveTests
    {
        /// <summary>
        /// 66 seconds, a little over the one-minute poll, so at least one poll falls inside the
        /// wait.
        /// </summary>
        const string Poll = "sleep 66";
        readonly Office office;

        public LiveTests(Office office) { this.office = office; }

        /// <summary>
        /// Builds paths under the office folder for route 101; for example, Route("orders",
        /// "N1.ord") gives &lt;office&gt;/routes/101/orders/N1.ord.
        /// </summary>
        string Route(params string[] path) => Path.Combine(new[] { office.Folder, "routes", "101" }.Concat(path).ToArray());

        /// <summary>
        /// The office's record of what route 101 sent; each access rereads the whole file.
        /// </summary>
        string Received => File.ReadAllText(Route("received.txt"));

        // A file the office serves: its messages and orders are UTF-16 text.
        static void Put(string file, string text, bool unicode = true)
        {
            // Missing folders are created first, because most of these files go into subfolders.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // By default the text is written as UTF-16 with a byte order mark; the JSON files pass
            // false to get UTF-8 without one.
            File.WriteAllText(file, text, unicode ? Encoding.Unicode : new UTF8Encoding(false));
        }

        // The driver logs in, then the commands.
        static string[] Driver(Handheld handheld, params string[] commands) => handheld.Run(new[] { "pick spnEmployees 0", "type txtPassword 11" }.Concat(commands).ToArray());

        // Changes the device's route database.
        internal static void Sql(Handheld handheld, string sql, params object[] args)
        {
            // A connection is opened and disposed on each call, and args bind to the ?
            // placeholders in order.
            using var db = new SQLiteConnection(Path.Combine(handheld.Folder, "Documents", "MangoMobile.db"));
            db.Execute(sql, args);
        }

        /// <summary>
        /// name picks the database: MangoMobile unless a caller asks for the transaction database.
        /// </summary>
        static string Scalar(Handheld handheld, string sql, string name = "MangoMobile") => LoadingTests.Query(handheld, name, sql);

        // An order the office sent with the route: 7001 for Corner Cafe, 2 x W5G.
        static void Order(Handheld handheld)
        {
            // PromiseTime is set 20 minutes ahead in local time, so the alert test sees 19 or 20
            // minutes left.
            Sql(handheld, "INSERT INTO DeliveryOrder (ID, Number, CustomerStopID, Name, ScheduleType, PromiseTime) VALUES (1, '7001', 1, 'Corner Cafe', 3, ?)", DateTime.Now.AddMinutes(20).ToString("yyyy-MM-ddTHH:mm:ss.fff"));
            Sql(handheld, "INSERT INTO DeliveryOrderDetail (DeliveryOrderID, ProductID, Quantity) VALUES (1, 1, 2)");
            // Links the order to stop 1, so messages naming order 7001 have something to apply to.
            Sql(handheld, "UPDATE ScheduledStop SET DeliveryOrderID = 1 WHERE ID = 1");
        }

        [Fact]
        public void OfficeMessageThreadIsShownReadAndAnswered()
        {
            // Written before WithRoute, so the first poll finds the thread.
            Put(Route("mdm", "thread1.json"), "[{\"HeaderKey\":\"T1\",\"DetailKey\":\"T1D\",\"EmployeeInitials\":\"OF\",\"MessageText\":\"Please call the office\",\"MessageTime\":\"2026-01-02T08:00:00\",\"SentBy\":1}]", false);
            using Handheld handheld = office.WithRoute();
            // screens[3] is left by the poll, screens[6] by the tvDriver tap, and screens[9] by
            // sending the answer.
            string[] screens = Driver(handheld, Poll, "tap btnContinue", "sleep 2", "tap tvDriver", "pick list_messages 0", "type txtSendMessage On my way", "tap btnSendMessage", "sleep 3");
            Assert.Contains("activity RMLiveMessageActivity", screens[3]);
            Assert.Contains("Please call the office\\n- OF", screens[3]);
            Assert.Contains("[0] \"OF\" | \"Please call the office\"", screens[6]);
            Assert.Contains("On my way", screens[9]);
            // Two REPLY lines arrive. One carries the thread, the detail key and a 14-digit stamp
            // but no text; the other carries the initials and the typed answer.
            Assert.Matches(@"REPLY\|101\|T1\|\|T1D\|\d{14}\|", Received);
            Assert.Contains("REPLY|101|T1|OF|||On my way", Received);
        }

        [Fact]
        public void LiveMessagesApplyTheirCodesAndTheOfficeGetsTheReply()
        {
            // Four messages: QTY sets order 7001's W5G quantity to 6, CMT sets its delivery
            // message, STA sets its priority flag, and MSG opens thread T9 from OF.
            Put(Route("messages", "q1.msg"), "{QTY|7001|W5G|6|Six bottles}");
            Put(Route("messages", "c1.msg"), "{CMT|7001|Ring the bell|Note from dispatch}");
            Put(Route("messages", "s1.msg"), "{STA|7001|1|Urgent order}");
            Put(Route("messages", "m1.msg"), "{MSG|T9|OF|Need more cups?|T9D}");
            using Handheld handheld = office.WithRoute();
            // The order is written after WithRoute but before the poll, so the codes find order
            // 7001 in place.
            Order(handheld);
            // Each continue dismisses one message. The fourth leaves the MSG text on screens[11],
            // and the reply answers it.
            string[] screens = Driver(handheld, Poll, "tap btnContinue", "sleep 1", "tap btnContinue", "sleep 1", "tap btnContinue", "sleep 1", "tap btnContinue", "sleep 1",
                "tap btnReply", "type txtInput Two sleeves", "sleep 3");
            Assert.Contains("activity RMLiveMessageActivity", screens[3]);
            Assert.Contains("Need more cups?\\n- OF", screens[11]);
            // QTY raised the quantity from the 2 that Order inserted to 6.
            Assert.Equal("6.0", Scalar(handheld, "SELECT Quantity FROM DeliveryOrderDetail"));
            // The delivery message comes from CMT and the high-priority flag of 1 from STA.
            Assert.Equal("Ring the bell|1", Scalar(handheld, "SELECT DeliveryMessage || '|' || HighPriorityOverride FROM DeliveryOrder"));
            Assert.Matches(@"REPLY\|101\|T9\|OF\|T9D\|\d{14}\|Two sleeves", Received);
        }

        [Fact]
        public void NewLiveOrdersAreAcceptedWithAnEtaOrRejected()
        {
            // Two new orders, 8001 and 8002, each written as an .ord file with its products and a
            // .cst file with its customer.
            foreach ((string stem, string number, string routeId) in new[] { ("N1", "8001", "300101"), ("N2", "8002", "300201") })
            {
                Put(Route("orders", stem + ".ord"), "{\"RouteId\":\"" + routeId + "\",\"DeliveryOrderNumber\":\"" + number + "\",\"Sequence\":\"0040\",\"CalendarId\":\"C" + number + "\",\"CustomerName\":\"Lake Office\",\"Message\":\"Extra water\",\"Products\":[{\"ProductCode\":\"W5G\",\"Quantity\":3}]}");
                Put(Route("orders", stem + ".cst"), "{\"RouteId\":\"" + routeId + "\",\"CustomerName\":\"Lake Office\",\"Address1\":\"3 Lake Dr\",\"City\":\"Springfield\",\"State\":\"IL\",\"DeliveryRoute\":\"101\"}");
            }
            using Handheld handheld = office.WithRoute();
            // Turns on the ETA prompt that follows an accept.
            Sql(handheld, "UPDATE HandheldClass SET ETAInput = 1");
            // The time mask puts its colon before the cursor after two digits: the third key becomes the colon.
            string[] screens = Driver(handheld, Poll, "tap btnAccept", "sleep 1", "type txtInput 15330", "sleep 2", "tap btnReject", "dialog Yes", "sleep 3");
            // Which order is offered first is not fixed, so the number is matched as 800\d.
            Assert.Matches(@"activity RMLiveOrderActivity(.*\n)*txtOrderInformation TextView ""Lake Office\\n.*Order 800\d\\nExtra water\\nW5G Spring water 5 gal: 3", screens[3]);
            Assert.Contains("activity InputETAActivity", screens[5]);
            // Reads which order was accepted so the stored order can be checked against it; the
            // other order gets the REJECT.
            string accepted = Regex.Match(Received, @"ACCEPT\|101\|(N\d)\|(800\d)").Groups[2].Value;
            Assert.Matches(@"ETA\|101\|N\d\|15:30", Received);
            Assert.Matches(@"REJECT\|101\|N\d\|", Received);
            // Only the accepted order is stored, and it keeps the sequence 0040 it arrived with.
            Assert.Equal(accepted, Scalar(handheld, "SELECT Number FROM DeliveryOrder"));
            Assert.Equal("0040", Scalar(handheld, "SELECT SequenceNumber FROM ScheduledStop WHERE DeliveryOrderID IS NOT NULL"));
        }

        [Fact]
        public void LiveStockOfAWarehouseIsStored()
        {
            // W5G in the main warehouse, which has no stock row yet: product code (5), warehouse (10), quantity (10).
            Put(Route("orders", "stock.inv"), "W5G  MAIN      12        ");
            using Handheld handheld = office.WithRoute();
            Driver(handheld, Poll);
            // The stock file creates the row for warehouse 1 with a quantity of 12.
            Assert.Equal("12.0", Scalar(handheld, "SELECT Quantity FROM WarehouseInventory WHERE WarehouseID = 1 AND ProductID = (SELECT ID FROM Product WHERE Code = 'W5G')"));
        }

        [Fact]
        public void ServerRequestedOptimizationReordersTheStopsAndReportsBack()
        {
            Put(Route("messages", "opt.msg"), "{OPT|OF|OPT7}");
            using Handheld handheld = office.WithRoute();
            // The first positive accepts the optimization request and the gps command supplies a
            // location for the capture screen. The second positive accepts the result.
            string[] screens = Driver(handheld, Poll, "dialog positive", "gps 39.79 -89.66", "tap btnAcceptCapture", "sleep 3", "dialog positive", "sleep 3");
            Assert.Contains("activity RMLiveOptimizationRequestActivity", screens[3]);
            Assert.Contains("dialog: The remaining stops were optimized.", screens[7]);
            // The office gets back the request's initials and key, followed by a 1.
            Assert.Contains("OPTSTATUS|101|OF|OPT7|1", Received);
            // group_concat over the stops in sequence order shows the three stops reversed, with
            // C1003 first.
            Assert.Equal("C1003 C1002 C1001", Scalar(handheld, "SELECT group_concat(CalendarId, ' ') FROM (SELECT CalendarId FROM ScheduledStop ORDER BY SequenceNumber)"));
        }

        [Fact]
        public void DeliveryTimeAlertIsShownAndStampsTheOrder()
        {
            using Handheld handheld = office.WithRoute();
            Order(handheld);
            // Turns on schedule alerts. No poll is needed, because the alert appears within the
            // 12-second sleep.
            Sql(handheld, "UPDATE HandheldClass SET ShowScheduleNotifications = 1");
            string[] screens = Driver(handheld, "sleep 12", "tap btnContinue");
            // The minutes that pass after Order sets the promise time can make the count 19 rather
            // than 20.
            Assert.Matches(@"activity AlertDialogActivity(.*\n)*lblMessage TextView ""Order 7001 for customer account \d+ is scheduled in (19|20) minutes.""", screens[3]);
            Assert.StartsWith("activity MainMenuActivity", screens[4]);
            // Showing the alert stamps LastNotification on the order.
            Assert.NotNull(Scalar(handheld, "SELECT LastNotification FROM DeliveryOrder"));
        }

        [Fact]
        public void CustomerNotificationIsQueuedAtTheOffice()
        {
            using Handheld handheld = office.WithRoute();
            // screens[6] lists the templates and screens[8] is the send prompt; after Send the app
            // returns to quick entry.
            string[] screens = Driver(handheld, "sleep 3", "tap btnRouteInput", "pick lstStops 0", "tap btnRMLive", "pick lstTemplates 0", "tap btnSendMessage", "dialog Send", "sleep 3");
            Assert.Contains("[0] \"Driver on the way\" | \"SMS\"", screens[6]);
            Assert.Contains("dialog: Send SMS message - Send the SMS message Driver on the way to Corner Cafe?", screens[8]);
            Assert.StartsWith("activity QuickEntryActivity", screens[9]);
            // The office log holds a CMC entry with the stop's own RouteId and the template code
            // ONWAY.
            Assert.Contains("< CMC|" + Scalar(handheld, "SELECT RouteId FROM CustomerStop WHERE ID = 1") + "|ONWAY", office.Log);
        }

        [Fact]
        public void RouteSequenceFromTheOfficeIsAppliedAndAnnounced()
        {
            // Moves C1001 to 0030 and C1003 to 0010. C1002 is not listed, and the result puts it
            // between the two.
            Put(Route("sequence.json"), "[{\"CalendarId\":\"C1001\",\"CalendarType\":-2,\"RouteId\":\"101\",\"SequenceNumber\":\"0030\"},{\"CalendarId\":\"C1003\",\"CalendarType\":-2,\"RouteId\":\"101\",\"SequenceNumber\":\"0010\"}]", false);
            try
            {
                using Handheld handheld = office.WithRoute();
                string[] screens = Driver(handheld, Poll, "tap btnContinue");
                Assert.Contains("activity MessageBoxActivity: Message\nlblMessageBox TextView \"Route Sequence Changed by Desktop User\"", screens[3]);
                Assert.StartsWith("activity MainMenuActivity", screens[4]);
                Assert.Equal("C1003 C1002 C1001", Scalar(handheld, "SELECT group_concat(CalendarId, ' ') FROM (SELECT CalendarId FROM ScheduledStop ORDER BY SequenceNumber)"));
                Assert.Contains("< GET|SEQUENCE|101", office.Log);
            }
            finally
            {
                // Removed even on failure, since the shared office would otherwise serve this
                // sequence to later tests.
                File.Delete(Route("sequence.json"));
            }
        }

        [Fact]
        public void NavigationHandsTheNextStopToANavigationApp()
        {
            using Handheld handheld = office.WithRoute();
            string[] screens = Driver(handheld, "tap btnGPS");
            // The geo query carries the first stop's address, percent-encoded.
            Assert.Contains("to another app: Intent { act=android.intent.action.VIEW dat=geo:0,0?q=12%20Main%20St%2C%20Springfield%2C%20IL%2062701 }", screens[3]);
        }

        [Fact]
        public void MappingAddOnIsDownloadedInstalledAndOpened()
        {
            string map = Path.Combine(office.Folder, "map", "MangoMapping.apk");
            // The mapping package is served from the office's map folder.
            Apk.Write(map, Apk.Mapping());
            try
            {
                using Handheld handheld = office.WithRoute();
                Sql(handheld, "UPDATE HandheldClass SET MangoMappingLevel = 1");
                // Without the add-on, the first GPS tap shows the mapping menu with its buttons
                // hidden and a reinstall prompt; OK downloads and installs the add-on.
                string[] install = Driver(handheld, "tap btnGPS", "dialog OK");
                Assert.Contains("MappingMenuActivity_btnViewAllStopsOnMap Button \"\" hidden", install[3]);
                Assert.Contains("dialog: Bad Install - Reinstall mapping? [positive: OK] [negative: Cancel]", install[3]);
                Assert.Matches(@"MappingMenuActivity_btnViewAllStopsOnMap Button """"\n(.*\n)*toast: Mapping installed.\ninstall .*/installer/session1/package \(\d+ bytes\)", install[4]);
                // A second run on the same device: the add-on is installed now, so no prompt
                // appears. Each map button hands a Mode to the add-on, 0 for stops and 1 for
                // trucks.
                string[] open = Driver(handheld, "tap btnGPS", "tap MappingMenuActivity_btnViewAllStopsOnMap", "back", "tap MappingMenuActivity_btnViewAllTrucksOnMap");
                Assert.DoesNotContain("dialog:", open[3]);
                Assert.Contains("to another app: Intent { cmp=com.priredex.mobile.mapping/com.priredex.mobile.mapping.MappingMap Mode=0 BlockOpenStop=False }", open[4]);
                Assert.Contains("to another app: Intent { cmp=com.priredex.mobile.mapping/com.priredex.mobile.mapping.MappingMap Mode=1 }", open[6]);
            }
            finally
            {
                // Deleted so later tests find no mapping package to install.
                File.Delete(map);
            }
        }

        [Fact]
        public void MappingProviderAnswersTheAddOnsQueries()
        {
            string otherTruck = Path.Combine(office.Folder, "routes", "102", "gps.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(otherTruck));
            // One GPS line from route 102, truck T2, which the Truck query must return as another
            // truck.
            File.WriteAllText(otherTruck, "GPS|102|T2|39.75|-89.6|12|90|20260102080000|DEV2\n");
            try
            {
                using Handheld handheld = office.WithRoute();
                // Queries need no login: answers[0] is the launch screen, and answers[1] to [4]
                // are the four cursors.
                string[] answers = handheld.Run("query content://com.priredex.mango.mobile/Mapping/ScheduledStop", "query content://com.priredex.mango.mobile/Mapping/Truck",
                    "query content://com.priredex.mango.mobile/Mapping/CustomerStop 1 1", "query content://com.priredex.mango.mobile/Mapping/LicenseInfo");
                // Three scheduled stops; the first is Corner Cafe, with its address and
                // coordinates.
                Assert.Matches(@"^cursor 3 rows: .*\| ScheduledStopId \|.*\n  \[0\]  \| 1 \| 0 \| Corner Cafe \| 12 Main St \| Springfield, IL 62701 \| 39.8017 \| -89.6436 \|", answers[1]);
                Assert.Matches(@"^cursor 1 rows: Route \| TruckNumber \|.*\n  \[0\] 102 \| T2 \|.*\| 39.75 \| -89.6 \|", answers[2]);
                // The CustomerStop query with arguments 1 1 returns an empty cursor.
                Assert.StartsWith("cursor 0 rows: ", answers[3]);
                Assert.StartsWith("cursor 1 rows: CICode | CMCKey\n  [0] SZ01 | ", answers[4]);
            }
            finally
            {
                // Deleted so other tests' truck queries do not see route 102.
                File.Delete(otherTruck);
            }
        }

        [Fact]
        public void OptimizeRemainingStopsThroughTheOffice()
        {
            using Handheld handheld = office.WithRoute();
            Sql(handheld, "UPDATE HandheldClass SET MangoMappingLevel = 1");
            // Cancel declines the reinstall prompt. Asking to optimize without a location then
            // leads, after OK, to the GPS capture screen, where the gps command supplies one.
            string[] screens = Driver(handheld, "tap btnGPS", "dialog Cancel", "tap MappingMenuActivity_btnOptimizeRemainingStops", "dialog OK", "dialog positive",
                "gps 39.79 -89.66", "tap btnAcceptCapture", "sleep 3", "dialog OK");
            Assert.Contains("dialog: The optimization needs the truck location.", screens[6]);
            Assert.StartsWith("activity GPSCaptureActivity", screens[7]);
            Assert.Contains("dialog: The remaining stops were optimized.", screens[10]);
            Assert.Equal("C1003 C1002 C1001", Scalar(handheld, "SELECT group_concat(CalendarId, ' ') FROM (SELECT CalendarId FROM ScheduledStop ORDER BY SequenceNumber)"));
            // The optimization also stamps the route's LastSequenceCheck.
            Assert.NotNull(Scalar(handheld, "SELECT LastSequenceCheck FROM TodaysRoute"));
        }

        [Fact]
        public void LocationServiceLogsPositionsAndSendsThemToTheOffice()
        {
            using Handheld handheld = office.WithRoute();
            // Positions are logged every 5 seconds and sent in real time every 3. The gps command
            // before login sets the position that gets reported.
            Sql(handheld, "UPDATE HandheldClass SET LogGPS = 1, GPSDelay = 5, RealTimeTrackingEnabled = 1, RealTimeTrackingIntervalInSeconds = 3");
            string[] screens = handheld.Run("gps 39.77 -89.61", "pick spnEmployees 0", "type txtPassword 11", "sleep 12");
            Assert.Contains("tvGPSStatus TextView \"GPS: Connected - 5m\"", screens[4]);
            // Within the 12 seconds, at least two positions are logged at 39.77, -89.61.
            Assert.True(int.Parse(Scalar(handheld, "SELECT count(*) FROM TransactionGPS WHERE Latitude = 39.77 AND Longitude = -89.61", "MangoMobileTransaction")) >= 2);
            // The office's gps.txt for route 101 gets the position with truck T1 and a 14-digit
            // stamp.
            Assert.Matches(@"GPS\|101\|T1\|39.77\|-89.61\|0\|0\|\d{14}\|", File.ReadAllText(Route("gps.txt")));
        }

        [Fact]
        public void ProgramUpdateIsDownloadedInstalledAndRelaunchesTheApp()
        {
            // An office of its own, so the newer package it serves reaches only this device.
            using var updating = new Office();
            Apk.Write(Path.Combine(updating.Folder, "program", "SelviZa.apk"), Apk.App("1.0.1.0"));
            using var handheld = new Handheld();
            // After FirstRun the app opens on the update screen, which is screens[0] below.
            updating.FirstRun(handheld);
            string[] screens = handheld.Run("tap btnInstallUpdate");
            Assert.StartsWith("activity TransferUpdateActivity", screens[0]);
            // Installing returns to login with a toast, and the install comes from an installer
            // session.
            Assert.Matches(@"^activity LoginActivity(.*\n)*toast: Update successful.\ninstall .*/installer/session1/package", screens[1]);
            // A fresh launch opens at login, not at the update screen.
            Assert.StartsWith("activity LoginActivity", handheld.Run()[0]);
        }

        [Fact]
        public void CrashShowsTheReportAndLeadsBackToTheTransferSettings()
        {
            using Handheld handheld = office.WithRoute();
            // Dropping a column the app reads makes the next GPS tap fail with a SQLite exception.
            Sql(handheld, "ALTER TABLE ScheduledStop DROP COLUMN Deleted");
            string[] screens = Driver(handheld, "tap btnGPS", "notification 0");
            // On screens[3] the app has closed, the error notification asks for the route data to
            // be downloaded, and the crash names the column.
            Assert.Matches(@"^no activity: the app has closed\nnotification 0: SelviZa Error - The database is missing. Download the route data.\ncrash: SQLiteException: no such column: ""?Deleted", screens[3]);
            Assert.Contains("FATAL EXCEPTION", File.ReadAllText(Path.Combine(handheld.Folder, "logcat.txt")));
            // Tapping the notification opens the transfer settings, with user 101 still filled in.
            Assert.StartsWith("activity TransferParametersActivity", screens[4]);
            Assert.Contains("txtUser EditText \"101\"", screens[4]);
        }
    }
}
