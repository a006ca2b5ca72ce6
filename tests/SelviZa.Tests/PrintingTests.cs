/*
 * Three tests share one office whose seed makes the 5-gallon water count as cylinder weight on the
 * daily transaction report. Each test starts from a fresh copy of the routed device, picks a
 * paired printer through Utilities with WithPrinter, then runs a sale, a note or an invoice. Job
 * then finds the one file the printer wrote, and the tests check its text or its raw image bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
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

    // The daily transaction report on the USB printer, the printer Utilities names, and the
    // images (a drawn note, a customer's signature) on the Bluetooth printers, in each printer's own language.
    public class PrintingTests : IClassFixture<PrintingOffice>
    {
        readonly PrintingOffice office;

        public PrintingTests(PrintingOffice office) { this.office = office; }

        /// <summary>
        /// The row picks the paired printer: 1 is the Zebra, 0 the Epson. The two backs return to
        /// the main menu.
        /// </summary>
        static string[] WithPrinter(int row) => new[] { "pick spnEmployees 0", "type txtPassword 11", "tap btnUtilities", "tap btnBluetooth", "tap btnPrinter",
            "pick lstPairedDevices " + row, "back", "back" };

        /// <summary>
        /// Single throws unless exactly one job matches, so a missing or repeated print fails the
        /// test.
        /// </summary>
        static string Job(Handheld handheld, string pattern) => Directory.GetFiles(Path.Combine(handheld.Folder, "printed"), pattern).Single();

        [Fact]
        public void TheDailyTransactionReportPrintsTheDaysSaleOnTheUsbPrinterAndUtilitiesNamesThePairedPrinter()
        {
            using var handheld = office.WithRoute();
            // WithPrinter gives eight commands, so the answer to the second tap btnUtilities is
            // screens[9], because screens[0] is the screen before any command.
            string[] screens = handheld.Run(WithPrinter(1).Concat(new[] { "tap btnUtilities", "back",
                "tap btnRouteInput", "pick lstStops 2", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave", "type txtAmount 15.00", "tap btnUp",
                "tap btnNext", "dialog No", "back", "tap btnTruckStatus", "tap btnDTR", "wait" }).ToArray());

            Assert.Contains("\"Printer\" | \"Zebra 4\" Mobile Printer\"", screens[9]);
            // Two W5G at 40 lb each give the -2.00 count and the -80.00 weight.
            Assert.Matches(" Daily Transaction Report (.*\n)*Invoice +Customer Driver .*\n001000 +001003 Water cylinders +2.00 0.00 -2.00 -80.00\n",
                File.ReadAllText(Job(handheld, "*-Persona.txt")));
        }

        [Fact]
        public void ADrawnNotePrintsAsACpclBitmapOnTheZebra()
        {
            using var handheld = office.WithRoute();
            handheld.Run(WithPrinter(1).Concat(new[] { "tap btnNotes", "sign signatureCapture", "tap btnSave", "dialog Yes", "wait" }).ToArray());

            // Latin1 maps each byte to one char, so string lengths equal byte counts.
            string job = Encoding.Latin1.GetString(File.ReadAllBytes(Job(handheld, "*.bin")));
            Match bitmap = Regex.Match(job, "! U1 END-PAGE\r\n! 0 200 200 (\\d+) 1 \r\nCG 54 \\1 0 0 ");     // half the 576-dot head, centred: 18 + 36 bytes a row
            Assert.True(bitmap.Success, job);
            // With a height of 100, the dots are 54 × 100 = 5400 bytes.
            string dots = job.Substring(bitmap.Index + bitmap.Length, 54 * int.Parse(bitmap.Groups[1].Value));
            Assert.Contains(dots, c => c != '\0');
            Assert.StartsWith("\r\nPRINT\r\n! U1 BEGIN-PAGE\r\n", job.Substring(bitmap.Index + bitmap.Length + dots.Length));
        }

        [Fact]
        public void ACustomersSignatureOnAnInvoicePrintsAsEscPosBitImageBandsOnTheEpson()
        {
            using var handheld = office.WithRoute();
            handheld.Run(WithPrinter(0).Concat(new[] { "tap btnRouteInput", "pick lstStops 1", "type txtProductCode W5G", "type txtAmount 2", "tap btnSave",
                "type txtAmount 15.00", "tap btnUp", "tap btnNext", "sign scvSignature", "tap btnSave", "wait", "dialog No" }).ToArray());

            string job = Encoding.Latin1.GetString(File.ReadAllBytes(Job(handheld, "*.bin")));
            // ESC * with m=1 and nL=0x40, nH=2 gives 64 + 2×256 = 576 columns, one byte each.
            Match bands = Regex.Match(job, "    Received By:\r\n\u001b@\u001bS\u001b2\u001b3\u0001((\u001b\\*\u0001@\u0002[\\s\\S]{576})+)\u001b3\u001e");   // after a reset, ESC * rows of the 576-dot head
            Assert.True(bands.Success, job);
            // The band headers are removed, so only image bytes are checked for ink.
            Assert.Contains(bands.Groups[1].Value.Replace("\u001b*\u0001@\u0002", ""), c => c != '\0');
        }
    }
}
