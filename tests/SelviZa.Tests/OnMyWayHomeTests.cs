using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>
    /// The homeward office: the shipped seed with the route's end south of town (39.70, -89.65), the mapping add-on on
    /// (its package served for download), and four customer stops off the route with a monitored 500 tank whose low alarm
    /// is 30: Elm Garage (25) and Lake Diner (20) near the way south, Mill Farm (10) far west, Pine Motel (80) not low.
    /// </summary>
    public class HomewardOffice : Office
    {
        public HomewardOffice() : base(seed =>
        {
            var stops = new[] { (5, "Lake Diner", "39.7500", "-89.6600", 20), (6, "Mill Farm", "39.7500", "-89.8000", 10), (7, "Pine Motel", "39.7200", "-89.6400", 80), (8, "Elm Garage", "39.7800", "-89.6800", 25) };
            Change(seed, "TodaysRoute", rows => { rows[0]["EndLatitude"] = 39.70; rows[0]["EndLongitude"] = -89.65; });
            Change(seed, "HandheldClass", rows => rows[0]["MangoMappingLevel"] = 1);
            Change(seed, "CustomerStop", rows => { foreach (var (id, name, latitude, longitude, level) in stops) rows.Add(JsonSerializer.SerializeToNode(new { ID = id, CustomerID = id, RouteId = "00100" + id + "00", InternalAccountNumber = "00100" + id, Name = name, Address1 = id + " South Rd", City = "Springfield", State = "IL", ZIP = "62707", Latitude = latitude, Longitude = longitude, CurrentLevel = level, UsePriceList = true, PriceListID = 1 })); });
            Change(seed, "Customer", rows => { foreach (var (id, name, _, _, _) in stops) rows.Add(JsonSerializer.SerializeToNode(new { ID = id, AccountNumber = "00100" + id, Name = name, BranchId = "01", CreditClassID = 1 })); });
            Change(seed, "Equipment", rows => { foreach (var (id, _, _, _, _) in stops) rows.Add(JsonSerializer.SerializeToNode(new { ID = id, SerialNumber = "T" + id, EquipmentTypeID = 1, CustomerStopID = id, Capacity = 500, AlarmLow = 30, AlarmCritical = 10 })); });
        })
        {
            Apk.Write(Path.Combine(Folder, "map", "MangoMapping.apk"), Apk.Mapping());
        }
    }

    // "On my way home" from the off-route screen. The mapping add-on (stubs/MappingAddOn), installed
    // through the mapping menu, picks the low stops within the default 3 mile detour between the truck and the route's end;
    // the confirmation's map button shows the confirmed ones in it (mode 3).
    public class OnMyWayHomeTests : IClassFixture<HomewardOffice>
    {
        readonly HomewardOffice office;

        public OnMyWayHomeTests(HomewardOffice office) { this.office = office; }

        [Fact]
        public void TheAddOnsStopsOnTheWayHomeAreConfirmedAndAddedAfterTheRoutesStops()
        {
            using var handheld = office.WithRoute();
            string[] commands = { "pick spnEmployees 0", "type txtPassword 11", "tap btnGPS", "dialog OK", "back", "gps 39.80 -89.65",
                "tap btnRouteInput", "tap btnOffRoute", "tap btnOnMyWayHome", "tap btnAcceptCapture", "tap btnGenerate", "tap btnMap", "tap btnSave" };
            string[] screens = handheld.Run(commands);
            Func<string, string> after = command => screens[Array.IndexOf(commands, command) + 1];

            Assert.Contains("toast: Mapping installed.", after("dialog OK"));
            Assert.StartsWith("activity GPSCaptureActivity", after("tap btnOnMyWayHome"));
            Assert.StartsWith("activity OnMyWayHomeActivity", after("tap btnAcceptCapture"));
            Assert.Contains("to another app: Intent { cmp=com.priredex.mobile.mapping/com.priredex.mobile.mapping.MappingMap Mode=2 StartLatitude=39.8 StartLongitude=-89.65 EndLatitude=39.7 EndLongitude=-89.65 MinimumAlarm=2 MaxDetour=3 KeepFullOnly=False }", after("tap btnGenerate"));
            Assert.Matches("activity OffRouteConfirmSelectionActivity.*\nlstCustomer ListView\n  \\[0\\] \"Elm Garage\" \\| \"8 South Rd\" \\| \"\" checked\n  \\[1\\] \"Lake Diner\" \\| \"5 South Rd\" \\| \"\" checked\n[^ ]", after("tap btnGenerate"));
            Assert.Matches("^activity OffRouteConfirmSelectionActivity(.*\n)*to another app: Intent \\{ cmp=com.priredex.mobile.mapping/com.priredex.mobile.mapping.MappingMap Mode=3 TruckLatitude=39.8 TruckLongitude=-89.65 }", after("tap btnMap"));
            Assert.Matches("activity RouteInputActivity(.*\n)*  \\[3\\] .*\"Elm Garage\"(.*\n)*  \\[4\\] .*\"Lake Diner\"", after("tap btnSave"));
            foreach (string database in new[] { "MangoMobile.db", "MangoMobileTransaction.db" })
                Assert.Equal(new[] { "1|0010|-2", "2|0020|-2", "3|0030|-2", "8|0040|-8", "5|0050|-8" }.Skip(database == "MangoMobile.db" ? 0 : 3),
                    StopTests.Rows(handheld, database, "SELECT CustomerStopID, SequenceNumber, CalendarType FROM ScheduledStop ORDER BY SequenceNumber"));
            // The add-on's package was kept and installed from the app's own folder, not the shared storage other apps write.
            string sdcard = Path.Combine(handheld.Folder, "sdcard");
            Assert.Empty(Directory.Exists(sdcard) ? Directory.GetFiles(sdcard, "*.apk", SearchOption.AllDirectories) : new string[0]);
        }
    }
}
