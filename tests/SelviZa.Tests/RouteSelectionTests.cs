using System;
using System.IO;
using System.Linq;
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>
    /// The route selection office: the shipped seed with two invoice numbers for the day, the mapping add-on on (its package
    /// served for download), and three customer stops off the route, seven miles north of its stops: Elm Garage, Fir Cafe, Ivy Salon.
    /// </summary>
    public class RouteSelectionOffice : SeededOffice
    {
        public RouteSelectionOffice() : base(
            Set("TodaysRoute", 1, new { InvoiceQuantity = 2 }),
            Set("HandheldClass", 1, new { MangoMappingLevel = 1 }),
            Add("CustomerStop", new[] { (5, "Elm Garage", "39.9010"), (6, "Fir Cafe", "39.9000"), (7, "Ivy Salon", "39.8990") }.Select(s => (object)new
            {
                ID = s.Item1, CustomerID = s.Item1, RouteId = "00100" + s.Item1 + "00", InternalAccountNumber = "00100" + s.Item1, Name = s.Item2, Address1 = s.Item1 + " North Rd",
                City = "Springfield", State = "IL", ZIP = "62707", Latitude = s.Item3, Longitude = "-89.6400", UsePriceList = true, PriceListID = 1
            }).ToArray()),
            Add("Customer", new[] { (5, "Elm Garage"), (6, "Fir Cafe"), (7, "Ivy Salon") }.Select(c => (object)new { ID = c.Item1, AccountNumber = "00100" + c.Item1, Name = c.Item2, BranchId = "01", CreditClassID = 1 }).ToArray()))
        {
            Apk.Write(Path.Combine(Folder, "map", "MangoMapping.apk"), Apk.Mapping());
        }
    }

    // Choosing stops. Off route near me, single rows ticked and unticked on the build and confirmation screens (a stop ID in
    // a check box's Tag), within the day's invoice numbers, which the route's downloaded stops do not hold; each customer's photos
    // (kept by the stop's RouteId); and the mapping add-on's stops map, whose picked stop opens in the app.
    public class RouteSelectionTests : IClassFixture<RouteSelectionOffice>
    {
        readonly RouteSelectionOffice office;

        public RouteSelectionTests(RouteSelectionOffice office) { this.office = office; }

        // Signs in, opens the route and runs the commands: the host's answer to each (by the command's position).
        static string[] Run(Handheld handheld, params string[] commands) => handheld.Run(Office.ToRoute.Concat(commands).ToArray()).Skip(Office.ToRoute.Length + 1).ToArray();

        [Fact]
        public void TickedAndUntickedStopsNearMeAddExactlyTheTickedOnesWithinTheInvoiceNumbers()
        {
            using var handheld = office.WithRoute();
            string[] screens = Run(handheld, "gps 39.9000 -89.6400", "tap btnOffRoute", "tap btnNearMe", "tap btnAcceptCapture", "check chkSelectAll", "check chkAdded", "tap btnSave",
                "check chkAdded", "tap btnSave");

            Assert.Matches("lstCustomer ListView\n  \\[0\\] \"Elm Garage\" \\| \"5 North Rd\" \\| \"\"\n  \\[1\\] \"Fir Cafe\" \\| \"6 North Rd\" \\| \"\" checked\n  \\[2\\] \"Ivy Salon\" \\| \"7 North Rd\" \\| \"\" checked\n", screens[5]);
            Assert.Matches("activity OffRouteConfirmSelectionActivity.*\nlstCustomer ListView\n  \\[0\\] \"Fir Cafe\" \\| \"6 North Rd\" \\| \"\" checked\n  \\[1\\] \"Ivy Salon\" \\| \"7 North Rd\" \\| \"\" checked\n[^ ]", screens[6]);
            Assert.Matches("lstCustomer ListView\n  \\[0\\] \"Fir Cafe\" \\| \"6 North Rd\" \\| \"\"\n  \\[1\\] \"Ivy Salon\" \\| \"7 North Rd\" \\| \"\" checked\n", screens[7]);
            Assert.StartsWith("activity RouteInputActivity", screens[8]);
            foreach (string database in new[] { "MangoMobile.db", "MangoMobileTransaction.db" })
                Assert.Equal(new[] { "7|0040" }, StopTests.Rows(handheld, database, "SELECT CustomerStopID, SequenceNumber FROM ScheduledStop WHERE OffRouteScheduled"));
        }

        [Fact]
        public void EachCustomersPhotoSlotsHoldOnlyItsPhotos()
        {
            using var handheld = office.WithRoute();
            string[] screens = Run(handheld, "pick lstStops 1", "tap btnPhotos", "camera " + InspectionTests.Picture(handheld), "tap btnPhoto0", "back", "back", "pick lstStops 0", "tap btnPhotos");

            Assert.Matches("txtPhotoDate0 TextView \"\\d+/\\d+/\\d+\"(.*\n)*toast: Customer photo updated.", screens[3]);
            Assert.Contains("txtCustomer TextView \"Corner Cafe\"", screens[6]);
            Assert.Contains("txtPhotoDate0 TextView \"\"", screens[7]);
            Assert.Equal(new[] { "2|00100200|0" }, StopTests.Rows(handheld, "MangoMobileTransaction.db", "SELECT CustomerStopID, RouteId, PhotoNumber FROM TransactionNote"));
        }

        [Fact]
        public void AStopPickedOnTheAddOnsMapOpensForSaleOrOnceServedForEdit()
        {
            using var handheld = office.WithRoute();
            string[] screens = Run(handheld, "pick lstStops 2", "tap btnSkip", "pick lstSkipReasons 0", "tap btnNext", "back", "tap btnGPS", "dialog OK",
                "tap MappingMenuActivity_btnViewAllStopsOnMap", "pick List 1", "back", "tap MappingMenuActivity_btnViewAllStopsOnMap", "pick List 2", "pick lstPairedDevices 0", "dialog No");

            Assert.Matches("activity MappingMap.*\nList ListView\n  \\[0\\] \"Corner Cafe, 12 Main St\"\n  \\[1\\] \"Oak Dental, 40 Oak Ave\"\n  \\[2\\] \"Hill School, 7 Hill Rd\"\n", screens[7]);
            Assert.Matches("activity QuickEntryActivity.*\ntxtCustomer TextView \"Oak Dental\"", screens[8]);
            Assert.StartsWith("activity BluetoothDevicesActivity", screens[11]);
            Assert.StartsWith("activity MappingMenuActivity", screens[13]);
            string printed = File.ReadAllText(Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), "*.txt").Single());
            foreach (string line in new[] { "Invoice # 001000", "Hill School", "NO DELIVERY:   Customer closed" })
                Assert.Contains(line, printed);
        }
    }
}
