/*
 * Drives the seed route's load screens and checks where each load's data ends up. The first test
 * checks the warehouse picked for each load. The second checks a cooler and water through loading,
 * verification, sale, unload and printing. The third checks an equipment's service history. Each
 * test takes its own handheld from the shared office and first changes that handheld's branch,
 * class or service rows with LiveTests.Sql. It then runs the commands and checks the screens by
 * index, where screens[i] is the answer to command i - 1. Results are also read back from the
 * handheld's databases and from the package the office received.
 */
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using SQLite;
using Xunit;
using static SelviZa.Tests.LoadingTests;

namespace SelviZa.Tests
{
    // The warehouse of a load, the equipment loaded on the handheld, its service history and the truck
    // status, on the seed route (each device given the branch or class setting the office would send).
    [Collection("office")]
    public class EquipmentTests
    {
        /// <summary>
        /// Shared by every test in the "office" collection, which is why settings are changed on
        /// the handheld and not on the office.
        /// </summary>
        readonly Office office;

        public EquipmentTests(Office office) { this.office = office; }

        /// <summary>
        /// Warehouse choice is switched on for this handheld and a third warehouse is added.
        /// Entries 2, 0 and 1 are picked for the morning, the reload and the afternoon.
        /// </summary>
        [Fact]
        public void TheDriverPicksTheWarehouseOfTheMorningLoadAReloadAndTheUnload()
        {
            using var handheld = office.WithRoute();
            LiveTests.Sql(handheld, "UPDATE Branch SET SelectWarehouseForLoads = 1");
            LiveTests.Sql(handheld, "INSERT INTO Warehouse (WarehouseId, Name, Type, BranchCode, Latitude, Longitude) VALUES ('SOUTH', 'South warehouse', 4, '01', 0, 0)");
            string[] screens = handheld.Run("type txtPassword 11", "tap btnLoadInOut",
                "tap btnMorning", "tap imageButtonDriverLoad", "type txtPassword 11", "pick lstWarehouse 2", "tap btnContinue", "back", "back", "dialog Yes",
                "tap btnReload", "tap Warehouse", "tap btnDriverCheckIn", "type txtPassword 11", "pick lstWarehouse 0", "tap btnContinue", "back", "back", "dialog Exit", "back",
                "tap btnAfternoon", "tap afternoonDriverLoadBtn", "type txtPassword 11", "pick lstWarehouse 1", "tap btnContinue");

            // screens[5] answers the second password: the three warehouses, with Continue disabled
            // until one is picked.
            Assert.Contains("activity ChooseWarehouseActivity: Select Warehouse\nlstWarehouse ListView\n  [0] \"Main warehouse\" | \"MAIN\"\n  [1] \"Truck 1\" | \"T1\"\n" +
                "  [2] \"South warehouse\" | \"SOUTH\"\nbtnContinue ImageButton disabled", screens[5]);
            // These answer the three taps of btnContinue, one for each load.
            foreach (int continued in new[] { 7, 16, 25 })
                Assert.StartsWith("activity TruckBaysActivity", screens[continued]);
            // Morning, afternoon and reload warehouses, read in that order: SOUTH from pick 2, T1
            // from pick 1 and MAIN from pick 0.
            Assert.Equal("SOUTH T1 MAIN", Query(handheld, "MangoMobile", "SELECT MorningWarehouse || ' ' || AfternoonWarehouse || ' ' || (SELECT WarehouseIn FROM TruckInventoryReload) FROM TodaysRoute"));
        }

        [Fact]
        public void ACoolerAndWaterLoadedAndCheckedAreSentVerifiedThenUnloadedAndPrintedLeavingAnEmptyTruck()
        {
            using var handheld = office.WithRoute();
            // With these class settings, a verified load is sent to the office, and both unload
            // counts must be entered before verification.
            LiveTests.Sql(handheld, "UPDATE HandheldClass SET RMLiveTransferOfInventory = 1, RequireEntryToDriverAndCheckerUnloadPriorToVerification = 1");
            // The route's folder on the office where the packages sent to it arrive.
            string rmlive = Path.Combine(office.Folder, "routes", "101", "rmlive");
            // The files already there are recorded, so the package made by this test can be told
            // apart from them.
            string[] sent = Directory.Exists(rmlive) ? Directory.GetFiles(rmlive) : new string[0];
            // The morning: 8 W5G and the cooler by the driver, a verification before the checker's count, the checker's
            // count and tick, the verification and the signatures.
            string morning = string.Concat(handheld.Run(SignInWithPrinter.Concat(new[] {
                "tap btnLoadInOut", "tap btnMorning", "tap imageButtonDriverLoad", "type txtPassword 11",
                "tap btnBay1", "pick lstProduct 2", "type txtQuantity 8", "back", "tap btnEquipment", "tap btnList", "pick lstEquipment 0", "tap btnAdd", "back", "back",
                "tap imageButtonVerifyLoad", "dialog Okay",
                "tap imageButtonCheckerLoad", "type txtPassword 22", "tap btnBay1", "pick lstProduct 2", "type txtQuantity 8", "back", "tap btnEquipment", "pick equipmentList 0", "back", "back",
                "tap imageButtonVerifyLoad", "dialog Yes", "sign cscvSignatureCaptureView", "tap ibSave", "sign cscvSignatureCaptureView", "tap ibSave", "dialog No" }).ToArray()));
            // Four W5G sold at the first stop; the unload of the other four and the cooler, its truck status printed; the truck status.
            string[] day = handheld.Run("type txtPassword 11",
                "tap btnRouteInput", "pick lstStops 0", "type txtProductCode W5G", "type txtAmount 4", "tap btnSave", "type txtAmount 30.00", "tap btnUp", "tap btnNext", "dialog No", "back",
                "tap btnLoadInOut", "tap btnAfternoon", "tap afternoonDriverLoadBtn", "type txtPassword 11", "tap btnBay1", "pick lstProduct 2", "type txtQuantity 4", "back",
                "tap btnEquipment", "tap btnPrint", "wait", "back", "back",
                "tap afternoonCheckerLoadBtn", "type txtPassword 22", "tap btnBay1", "pick lstProduct 2", "type txtQuantity 4", "back", "back", "back", "dialog Yes", "back", "tap btnTruckStatus");

            // The first verification comes before the checker has counted, so the two counts
            // differ.
            Assert.Contains("dialog: The driver and checker quantities do not match. Check the Load again.", morning);
            // day[20] answers the tap of btnEquipment in the afternoon unload and lists the loaded
            // cooler.
            Assert.Contains("activity EquipmentUnloadActivity: Equipment Unload\nequipmentList ListView\n  [0] \"[CLR] Water cooler\" | \"C1001\"\n", day[20]);
            // The print from the unload's equipment screen.
            Assert.Matches("Truck Status Report *\n\n +Load *\n\nWater cooler\n-+\nC1001\n-+\nCount: 1\n", Printed(handheld));
            // The last answer, Truck Status: 8 loaded, 4 sold and 4 unloaded leave no W5G.
            Assert.Contains("lvProducts ListView\n  [0] \"W5G\" | \"Spring water 5 gal\" | \"0\"\n", day[^1]);
            // The live package the office got with the verified load holds the cooler, as verified (10).
            string zip = Directory.GetFiles(rmlive).Except(sent).Single();
            // The package is a password-protected zip, read with SharpZipLib.
            using var archive = new ZipFile(zip) { Password = "ZIP_PASSWORD_PLACEHOLDER" };
            // Single fails the test if the package holds no entry named I_ or more than one.
            ZipEntry inventory = archive.Cast<ZipEntry>().Single(d => Path.GetFileName(d.Name).StartsWith("I_"));
            // The copy sits in the handheld's folder, so Dispose deletes it with that folder.
            string database = Path.Combine(handheld.Folder, "office-" + Path.GetFileName(inventory.Name));
            using (Stream from = archive.GetInputStream(inventory), to = File.Create(database))
                from.CopyTo(to);
            using var connection = new SQLiteConnection(database, SQLiteOpenFlags.ReadOnly);
            // group_concat joins every row, so a second equipment row or another status would fail
            // the equality.
            Assert.Equal("C1001 10", connection.ExecuteScalar<string>("SELECT group_concat(SerialNumber || ' ' || Status) FROM TransactionEquipmentLoad"));
        }

        /// <summary>
        /// Two services and two history rows are added for stop 3's equipment 2.
        /// </summary>
        [Fact]
        public void AnEquipmentsServiceHistoryShowsNewestFirstAndARowsCommentOnALongPress()
        {
            using var handheld = office.WithRoute();
            LiveTests.Sql(handheld, "INSERT INTO EquipmentService (ID, Code, Description) VALUES (1, 'SAN', 'Sanitize'), (2, 'REP', 'Repair')");
            LiveTests.Sql(handheld, "INSERT INTO EquipmentServiceHistory (CustomerStopID, EquipmentID, EquipmentServiceID, Date, Comments) VALUES " +
                "(3, 2, 1, '2026-03-01T00:00:00.000', 'Sanitized'), (3, 2, 2, '2026-06-15T00:00:00.000', 'Replaced the leaking tap')");
            string[] screens = handheld.Run("type txtPassword 11", "tap btnRouteInput", "pick lstStops 2", "pick lstCustomerEquipment 0", "tap btnHistory", "longtap tvComments");

            // screens[5] answers btnHistory: the later-dated Repair row comes first.
            Assert.Matches("activity EquipmentServiceHistoryActivity.*\nlstEquipmentInformation ListView\n  \\[0\\] \".*\" \\| \"Repair\" \\| \"Replaced the leaking tap\"\n" +
                "  \\[1\\] \".*\" \\| \"Sanitize\" \\| \"Sanitized\"\ntvEquipmentSerialNumber TextView \"C2001\"", screens[5]);
            // The long press on the comments opens that first row's comment as a notes dialog.
            Assert.Contains("dialog: Notes - Replaced the leaking tap [positive: OK]", screens[6]);
        }
    }
}
