using System;
using System.IO;
using System.Linq;
using Xunit;

namespace SelviZa.Tests
{
    /// <summary>The shipped seed, with the 5-gallon water (W5G, 40 lb) counted on the daily transaction report as a water cylinder.</summary>
    public sealed class PrintingOffice : Office
    {
        public PrintingOffice() : base(seed =>
        {
            Upsert(seed, "DepositType", @"[{ ""ID"": 1, ""Code"": ""CYL"", ""Description"": ""Water cylinders"" }]");
            Upsert(seed, "Product", @"[{ ""ID"": 1, ""HazmatDTRDepositType"": ""CYL"", ""WeightPerUnit"": 40 }]");
        }) { }
    }

    // Issue 20 (item 1): the daily transaction report on the USB printer, and the printer Utilities names.
    public class PrintingTests : IClassFixture<PrintingOffice>
    {
        readonly PrintingOffice office;

        public PrintingTests(PrintingOffice office) { this.office = office; }

        static string[] WithPrinter(int row) => new[] { "pick spnEmployees 0", "type txtPassword 11", "tap btnUtilities", "tap btnBluetooth", "tap btnPrinter",
            "pick lstPairedDevices " + row, "back", "back" };

        static string Job(Handheld handheld, string pattern) => Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), pattern).Single();

        [Fact]
        public void TheDailyTransactionReportPrintsTheDaysSaleOnTheUsbPrinterAndUtilitiesNamesThePairedPrinter()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(WithPrinter(1).Concat(new[] { "tap btnUtilities", "back",
                "tap btnRouteInput", "pick lstStops 2", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave", "type txtAmount 15.00", "tap btnUp",
                "tap btnNext", "dialog No", "back", "tap btnTruckStatus", "tap btnDTR", "wait" }).ToArray());

            Assert.Contains("\"Printer\" | \"Zebra 4\" Mobile Printer\"", screens[9]);
            Assert.Matches(" Daily Transaction Report (.*\n)*Invoice +Customer Driver .*\n001000 +001003 Water cylinders +2.00 0.00 -2.00 -80.00\n",
                File.ReadAllText(Job(handheld, "*-Persona.txt")));
        }
    }
}
