/*
 * Builds MenuOffice from the seed, with the first HandheldClass row changed: driver notes on,
 * mapping level 1, load orders for all routes, inventory module off. It shares one instance
 * through the "menu office" collection. The tests cover login and logout, every main-menu button,
 * the checker's password before a load order, the locale preference and the utilities with printer
 * pairing. Run returns the starting screen first and then one screen per command, so screens[i +
 * 1] shows the screen after command i. Results are checked on screens by index, on files under
 * Documents, and on printed jobs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>
    /// The office with the shipped seed, but a handheld class that lets the driver write notes, has the
    /// mapping add-on (level 1) and creates load orders from the main menu after a checker's password.
    /// </summary>
    public class MenuOffice : Office
    {
        /// <summary>
        /// The delegate edits the seed before any device is made. With the inventory module off,
        /// the main menu's inventory button creates load orders instead of listing them.
        /// </summary>
        public MenuOffice() : base(seed =>
        {
            Change(seed, "HandheldClass", json =>
            {
                json[0]["AllowDriverNotes"] = true;
                json[0]["MangoMappingLevel"] = 1;
                json[0]["AllowCreateLoadOrdersForAllRotues"] = true;
                json[0]["InventoryModule"] = false;
            });
        }) { }
    }

    /// <summary>
    /// Every class in the collection shares one MenuOffice, and xUnit does not run those classes in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition("menu office")]
    public class MenuOfficeCollection : ICollectionFixture<MenuOffice> { }

    // Login, the main menu and its screens, utilities, preferences.
    [Collection("menu office")]
    public class MenuTests
    {
        readonly MenuOffice office;

        public MenuTests(MenuOffice office) { this.office = office; }

        // A row of the utilities list: "name" | "value".
        static string Row(string name, string value) => "\"" + name + "\" | \"" + value + "\"";

        [Fact]
        public void LoginRefusesAWrongPasswordWritesTheDriverAndLogoutReturnsToLogin()
        {
            using Handheld handheld = office.WithRoute();
            // A wrong password first, then employee 1 with password 22. Utilities are opened and
            // closed, and then the user logs out.
            string[] screens = handheld.Run("type txtPassword 99", "pick spnEmployees 1", "type txtPassword 22", "tap btnUtilities", "back", "tap btnLogout");
            Assert.StartsWith("activity LoginActivity", screens[1]);
            Assert.Contains("toast: The password is incorrect.", screens[1]);
            // A refused password also clears the field.
            Assert.Contains("txtPassword EditText \"\"", screens[1]);
            Assert.StartsWith("activity MainMenuActivity", screens[3]);
            Assert.Contains("tvDriver TextView \"Chris Checker\"", screens[3]);
            // LoginId.txt keeps the ID of the employee who last signed in.
            Assert.Equal("2", File.ReadAllText(Path.Combine(handheld.Folder, "Documents", "LoginId.txt")));
            Assert.Contains(Row("DriverEmployeeInitials", "CC"), screens[4]);
            Assert.Contains(Row("DeviceType", "Generic Handheld"), screens[4]);
            Assert.Contains(Row("DeviceAndroidAPI", "33"), screens[4]);
            Assert.Contains(Row("Pemission_Camera", "True"), screens[4]);
            Assert.Contains(Row("Version", "1.0.0.0"), screens[4]);
            Assert.Matches("\"FirstLogin\" \\| \"[0-9]", screens[4]);
            // The last logout is still empty before the first logout.
            Assert.Contains(Row("LastLogOut", ""), screens[4]);
            Assert.StartsWith("activity LoginActivity", screens[6]);

            // The next start offers the employee of LoginId.txt; the logout time was saved.
            string[] again = handheld.Run("type txtPassword 22", "tap btnUtilities");
            // A new run starts on the employee saved in LoginId.txt.
            Assert.Contains("spnEmployees Spinner selected=1", again[0]);
            Assert.Matches("\"LastLogOut\" \\| \"[0-9]", again[2]);
            Assert.DoesNotContain("crash:", string.Concat(screens.Concat(again)));
        }

        [Fact]
        public void ARouteWithNoDriverYetOpensTheLoginAndTheDriverSignsIn()
        {
            using Handheld handheld = office.WithRoute();
            LiveTests.Sql(handheld, "UPDATE TodaysRoute SET DriverEmployeeID = 0");     // the office has given the route no driver yet
            string[] screens = handheld.Run("pick spnEmployees 0", "type txtPassword 11");
            Assert.Contains("[0] \"DD - Dana Driver\"", screens[0]);
            Assert.StartsWith("activity MainMenuActivity", screens[2]);
            Assert.Contains("tvDriver TextView \"Dana Driver\"", screens[2]);
            // Signing in with password 11 writes that employee's ID, 1, onto the route.
            Assert.Equal(new[] { "1" }, StopTests.Rows(handheld, "MangoMobile.db", "SELECT DriverEmployeeID FROM TodaysRoute"));
        }

        [Fact]
        public void EachMainMenuButtonOpensItsScreen()
        {
            using Handheld handheld = office.WithRoute();
            (string command, string activity)[] steps =
            {
                ("type txtPassword 11", "MainMenuActivity"),
                ("tap btnLoadInOut", "TruckLoadUnloadMenuActivity"),
                ("tap btnMorning", "MorningLoadMenuActivity"), ("back", "MorningLoadMenuActivity"), ("dialog Yes", "TruckLoadUnloadMenuActivity"),
                ("tap btnAfternoon", "AfternoonMenuActivity"), ("back", "AfternoonMenuActivity"), ("dialog Yes", "TruckLoadUnloadMenuActivity"),
                ("tap btnTransferOptions", "TransferMenuActivity"), ("back", "TruckLoadUnloadMenuActivity"), ("back", "MainMenuActivity"),
                ("tap btnRouteInput", "RouteInputActivity"), ("back", "MainMenuActivity"),
                ("tap btnGPS", "MappingMenuActivity"), ("dialog Cancel", "MappingMenuActivity"), ("back", "MainMenuActivity"),
                ("tap btnTruckStatus", "TruckStatusActivity"), ("back", "MainMenuActivity"),
                ("tap btnNotes", "NotesActivity"), ("back", "MainMenuActivity"),
                ("tap tvDriver", "MessagingActivity"), ("back", "MainMenuActivity"),
                ("tap btnPreferences", "PreferencesActivity"), ("back", "MainMenuActivity"),
            };
            // One command per step, so the loop pairs step i with screens[i + 1].
            string[] screens = handheld.Run(steps.Select(s => s.command).ToArray());
            for (int i = 0; i < steps.Length; i++)
                Assert.StartsWith("activity " + steps[i].activity + ":", screens[i + 1]);
            // screens[4] answers the back from the unverified morning menu, which asks before
            // leaving.
            Assert.Contains("dialog: If the truck Load is not verified, you cannot Verify.", screens[4]);
            Assert.Contains("dialog: The truck is only partially loaded. Check the Afternoon Load Settings and the Morning Settings.", screens[7]);
            Assert.Contains("\"Corner Cafe\"", screens[12]);
            Assert.Contains("lblTruckNumber TextView \"T1\"", screens[17]);
            Assert.DoesNotContain("crash:", string.Concat(screens));
        }

        [Fact]
        public void TheCheckersPasswordIsAskedAgainBeforeALoadOrder()
        {
            using Handheld handheld = office.WithRoute();
            // The driver's password 11 is refused at the checker's prompt; the checker's 22 opens
            // the load order.
            string[] screens = handheld.Run("type txtPassword 11", "tap btnInventory", "type txtPassword 11", "type txtPassword 22", "back", "tap btnUtilities");
            Assert.StartsWith("activity LoginActivity", screens[2]);
            Assert.Contains("  [0] \"CC - Chris Checker\"", screens[2]);
            // Only the checker is offered at that prompt.
            Assert.DoesNotContain("Dana Driver", screens[2]);
            Assert.StartsWith("activity LoginActivity", screens[3]);
            Assert.Contains("toast: The password is incorrect.", screens[3]);
            Assert.StartsWith("activity CreateLoadOrderActivity", screens[4]);
            Assert.StartsWith("activity MainMenuActivity", screens[5]);
            Assert.Contains(Row("CheckerEmployeeInitials", "CC"), screens[6]);
            // The checker's sign-in for the load order leaves the driver on the route.
            Assert.Contains(Row("DriverEmployeeInitials", "DD"), screens[6]);
        }

        [Fact]
        public void PreferencesChangeTheLanguageAndTheMenuIsRecreated()
        {
            // The index is computed from the same ordering the locale spinner shows, and the
            // assertion on screens[2] confirms fr-FR sits there.
            int french = CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(d => d.Name).ToList().FindIndex(d => d.Name == "fr-FR");
            using Handheld handheld = office.WithRoute();
            string[] screens = handheld.Run("type txtPassword 11", "tap btnPreferences", "pick spnLocale " + french, "tap btnContinue");
            Assert.Contains("  [" + french + "] \"fr-FR - ", screens[2]);
            // Reads the main menu's date from screens[1], parses it as en-US and reformats it as a
            // French short date for comparison after the change.
            string today = System.Text.RegularExpressions.Regex.Match(screens[1], "tvTodaysDate TextView \"(.*)\"").Groups[1].Value;
            string inFrench = DateTime.Parse(today, new CultureInfo("en-US")).ToString("d", new CultureInfo("fr-FR"));
            Assert.StartsWith("activity MainMenuActivity", screens[4]);
            Assert.Contains("tvTodaysDate TextView \"" + inFrench + "\"", screens[4]);
            // The chosen locale is saved to Preferences.xml.
            Assert.Contains("<Locale>fr-FR</Locale>", File.ReadAllText(Path.Combine(handheld.Folder, "Documents", "Preferences.xml")));
        }

        [Fact]
        public void UtilitiesListTheAppAndDeviceAndPairAPrinter()
        {
            using Handheld handheld = office.WithRoute();
            // Pairs paired device 0, reopens the printer screen and sends a short test print.
            string[] screens = handheld.Run("type txtPassword 11", "tap btnUtilities", "tap btnBluetooth", "tap btnPrinter", "pick lstPairedDevices 0", "tap btnPrinter", "tap btnShortTestPrint");
            Assert.StartsWith("activity UtilitiesActivity", screens[2]);
            Assert.Contains(Row("App version", "1.0.0.0"), screens[2]);
            // The device ID starts with 16 lowercase hex digits.
            Assert.Matches("\"Device ID\" \\| \"[0-9a-f]{16} / ", screens[2]);
            Assert.Matches("\"SQLite version\" \\| \"3\\.", screens[2]);
            Assert.Contains(Row("RMLive", "Service running"), screens[2]);
            foreach (string section in new[] { "Branch settings", "Route settings for today", "App settings" })
                Assert.Contains(Row(section, ""), screens[2]);
            Assert.Contains("btnPrinter Button \"Printer - << UNKNOWN >>\"", screens[3]);
            Assert.Contains("  [0] \"EPSON TM-T20II\" | \"02:00:00:00:00:01\"", screens[4]);
            Assert.StartsWith("activity BluetoothDevicesMenuActivity", screens[5]);
            Assert.Contains("btnPrinter Button \"Printer - EPSON TM-T20II\"", screens[5]);
            Assert.Contains("<MACAddress>02:00:00:00:00:01</MACAddress>", File.ReadAllText(Path.Combine(handheld.Folder, "Documents", "PrinterConfiguration.XML")));
            // Single requires exactly one print job, the test print.
            string printed = File.ReadAllText(Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), "*.txt").Single());
            Assert.Contains("Test Print", printed);
            Assert.Contains("MAC = 02:00:00:00:00:01", printed);
        }
    }
}
