using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SelviZa.Tests
{
    // Transfers with the office server stand-in.
    [Collection("office")]
    public class TransferTests
    {
        // The driver logs in, sells two 5 gal at the first stop, pays the 15.00 in cash and is back at the main menu.
        static readonly string[] LoginAndSell = { "pick spnEmployees 0", "type txtPassword 11", "tap btnRouteInput", "pick lstStops 0",
            "type txtProductCode W5G", "type txtAmount 2", "tap btnSave", "type txtAmount 15", "tap btnNext", "back" };

        readonly Office office;

        public TransferTests(Office office) { this.office = office; }

        [Fact]
        public void FirstRunDownloadsTheRouteAndTheLoginListsItsEmployees()
        {
            using var handheld = new Handheld();
            // The last screen of the first run is the login. A second run with no steps restarts
            // the app, and both must list the route's two employees, with no dialog on the
            // restart.
            string login = office.FirstRun(handheld)[^1];
            string restart = handheld.Run()[0];
            foreach (string screen in new[] { login, restart })
                Assert.Matches(@"^activity LoginActivity.*\n(.*\n)*spnEmployees Spinner.*\n  \[0\] .*Dana Driver.*\n  \[1\] .*Chris Checker", screen);
            Assert.DoesNotContain("dialog:", restart);
        }

        [Fact]
        public void AnUnreachableOfficeAndAWrongPasswordFailTheFirstDownload()
        {
            // A free port with nothing listening, so the first attempt is refused.
            int closed = Office.FreePort();
            using var handheld = new Handheld();
            int mark = office.Log.Length;
            // The first attempt uses the closed port, the second the right port with a wrong
            // password; each failure returns to the parameters screen.
            string[] screens = handheld.Run("dialog Download", "type txtServerAddress 127.0.0.1", "type txtPortNumber " + closed, "type txtUser 101",
                "type txtPassword route101", "tap btnTransferAction", "type txtPortNumber " + office.Port, "type txtPassword wrong", "tap btnTransferAction");
            Assert.Matches(@"lblStatus .*Error connecting to the handheld server: Connection refused\\nTransfer failed""\n(.*\n)*btnTransferAction Button ""Close""", screens[5]);
            Assert.StartsWith("activity TransferParametersActivity", screens[6]);
            Assert.Matches(@"lblStatus .*Check the transfer settings\.\\nTransfer failed""", screens[8]);
            Assert.StartsWith("activity TransferParametersActivity", screens[9]);
            // Only a connection test reached the office and no GET followed, so the wrong password
            // stopped the download before any data was requested.
            Assert.Contains("< TESTCONN", office.Log.Substring(mark));
            Assert.DoesNotContain("GET|", office.Log.Substring(mark));
        }

        [Fact]
        public void TheDownloadWaitsForTheUploadAndAnArchivedDayCanBeResent()
        {
            using var handheld = office.WithRoute();
            int mark = office.Log.Length;
            // After the sale the afternoon check-in is verified (the seed's class wants it before an upload), signed by
            // driver and checker, with no load report.
            string[] screens = handheld.Run(LoginAndSell.Concat(new[] { "tap btnLoadInOut", "tap btnAfternoon", "tap afternoonVerifyLoadBtn", "dialog Yes",
                "tap ibSave", "tap ibSave", "dialog No", "back", "tap btnTransferOptions", "tap btnDownload", "dialog Continue", "tap btnUpload",
                "tap UploadButton1", "dialog Continue", "tap UploadButton2", "pick spnEmployees 0", "type txtPassword 11", "tap UploadButton1", "dialog Yes",
                "dialog Continue", "back", "back", "tap btnDownload", "dialog Continue" }).ToArray());
            // Screens after the sale script are counted from this offset.
            int at = LoginAndSell.Length;
            // The first download is refused while today's invoice is still on the device.
            Assert.Contains("dialog: Upload the invoices before downloading.", screens[at + 10]);
            // The upload lists the script's sale: one invoice and one payment of 15.00.
            Assert.Contains("UploadButton1 Button \"Transactions for Today\\n1 invoices, total 15.00, 1 payments, total 15.00\"", screens[at + 12]);
            // After the upload, today's button reads no data and is disabled, and the sent day
            // appears as one archived file.
            Assert.Contains("UploadButton1 Button \"Transactions for Today\\nNo Data\" disabled\nUploadButton2 Button \"Upload Archive\\n1 file\"", screens[at + 13]);
            Assert.Contains("dialog: Upload complete.", screens[at + 13]);
            // After signing in again, the archive is listed under its route with the same invoice.
            Assert.Matches("UploadButton1 Button \"Route 101, .*\\\\n1 invoices, total 15.00", screens[at + 17]);
            Assert.Contains("dialog: Upload Complete!", screens[at + 19]);
            // With the invoices uploaded, the download goes through and the app closes to reload.
            Assert.Matches(@"dialog: Download successful\.\n\nRoute: 101 Date: ", screens[at + 23]);
            Assert.StartsWith("no activity: the app has closed", screens[at + 24]);
            // Today's package, then the archived day's, each kept as sent; then the route's data.
            string log = office.Log.Substring(mark);
            // The groups are the announced package size, an eight-digit day, and 0 for today's
            // package or 1 for the archive.
            MatchCollection puts = Regex.Matches(log, @"PUT\|TRANSACTIONS\|(\d+)\|101\|(\d{8})\|([01])");
            // Today's package goes first, then the archive.
            Assert.Equal(new[] { "0", "1" }, puts.Select(d => d.Groups[3].Value));
            foreach (Match put in puts)
                Assert.Equal(long.Parse(put.Groups[1].Value), new FileInfo(Path.Combine(office.Folder, "uploads", "101", put.Groups[2].Value,
                    put.Groups[3].Value == "0" ? "TransactionUpload.zip" : "TransactionUpload.Arch1.zip")).Length);
            // The route download must follow the archive upload.
            Assert.Contains("GET|ROUTE|101|", log.Substring(puts[1].Index));
        }

        [Fact]
        public void AnOlderArchiveWithoutItsRouteIsShownInvalid()
        {
            using var handheld = office.WithRoute();
            // The archive holds only an invoice header table and no route table.
            using (var archive = new SQLite.SQLiteConnection(Path.Combine(handheld.Folder, "Documents", "MangoMobileArch1.db")))
                archive.Execute("CREATE TABLE TransactionInvoiceHeader (ID integer primary key)");    // a day archived without today's route table
            // The first two script steps only log in.
            string[] screens = handheld.Run(LoginAndSell.Take(2).Concat(new[] { "tap btnLoadInOut", "tap btnTransferOptions", "tap btnUpload", "tap UploadButton2",
                "pick spnEmployees 0", "type txtPassword 11" }).ToArray());
            // An archive without its route reads as invalid instead of listing a route.
            Assert.Contains("UploadButton1 Button \"Invalid archive\"", screens[^1]);
        }

        [Fact]
        public void TheDayEndTransfersUploadAndDownload()
        {
            using var handheld = office.WithRoute();
            int mark = office.Log.Length;
            // The day-end transfer asks for confirmation, uploads, downloads and then closes the
            // app.
            string[] screens = handheld.Run(LoginAndSell.Append("tap btnLoadInOut").Append("tap btnTransfer").Append("dialog Yes").ToArray());
            Assert.Matches(@"dialog: Transfer successful\.", screens[^2]);
            Assert.StartsWith("no activity: the app has closed", screens[^1]);
            // Carriage returns are removed so the newline-based pattern matches, and the upload
            // request must come before the route download.
            Assert.Matches(@"PUT\|TRANSACTIONS\|\d+\|101\|\d{8}\|0\n(.*\n)*< GET\|ROUTE\|101\|", office.Log.Substring(mark).Replace("\r", ""));

            // The day is archived and today starts empty; a new sale then goes up, with the download, from the transfer menu.
            mark = office.Log.Length;
            // The upload menu is opened first to show that today is empty after the day-end
            // transfer. A new sale is then made, and the combined button sends it and downloads.
            screens = handheld.Run(LoginAndSell.Take(2).Concat(new[] { "tap btnLoadInOut", "tap btnTransferOptions", "tap btnUpload", "back", "back", "back" })
                .Concat(LoginAndSell.Skip(2)).Concat(new[] { "tap btnLoadInOut", "tap btnTransferOptions", "tap btnUploadAndDownload", "dialog Continue" }).ToArray());
            // Index 5 is the upload screen, after two login steps and three menu taps.
            Assert.Contains("UploadButton1 Button \"Transactions for Today\\nNo Data\" disabled\nUploadButton2 Button \"Upload Archive\\n1 file\"", screens[5]);
            Assert.Matches(@"dialog: Upload and download successful\.\n\nRoute: 101 Date: ", screens[^2]);
            Assert.StartsWith("no activity: the app has closed", screens[^1]);
            Assert.Matches(@"PUT\|TRANSACTIONS\|\d+\|101\|\d{8}\|0\n(.*\n)*< GET\|ROUTE\|101\|", office.Log.Substring(mark).Replace("\r", ""));
        }
    }
}
