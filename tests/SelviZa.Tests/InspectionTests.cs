/*
 * Runs the driver's paperwork at a stop: a propane inspection with tank, appliance and regulator,
 * a site inspection, a sediment and water test, stop photos, a customer survey and notes. All
 * tests but the notes test start from AtConfirmSale, then add the job's commands. Each test reads
 * rows back from the transaction database through Rows, and reads anything printed through
 * LoadingTests.Printed. Photos use a PNG that Picture writes into the device folder and hands to
 * the camera command by path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SelviZa.Tests
{
    // Inspections, notes, surveys and photos at a stop of the seed's route, as the driver does them; what each
    // job writes is read back from the device's databases, and what it prints from the receipt printer's jobs.
    [Collection("office")]
    public class InspectionTests
    {
        readonly Office office;

        public InspectionTests(Office office) { this.office = office; }

        // Logged in, with the receipt printer chosen in the utilities.
        static readonly string[] WithPrinter = { "pick spnEmployees 0", "type txtPassword 11", "tap btnUtilities", "tap btnBluetooth", "tap btnPrinter", "pick lstPairedDevices 0", "back", "back" };

        // At the first stop's confirmation, its empty sale paid with 0 (the stop's live database is made on a thread of its own meanwhile).
        static readonly string[] AtConfirmSale = WithPrinter.Concat(new[] { "tap btnRouteInput", "pick lstStops 0", "sleep 2", "tap btnSave", "type txtAmount 0" }).ToArray();

        [Fact]
        public void APropaneInspectionWithATankAnApplianceAndAFailedLockTestIsSignedAndPrinted()
        {
            using var handheld = office.WithRoute();
            // The whole run is joined into one string, so these assertions only check that a text
            // appeared somewhere, not on which screen.
            string all = string.Concat(handheld.Run(AtConfirmSale.Concat(new[] {
                "tap btnAlternateHeading", "pick spnType 0", "type txtPhysicalLocation Behind garage", "tap mdbContinue",
                "tap btnTankAdd", "type tankSerialNumber TK-100", "type tankSize 500", "type tankDistance 12", "tap btnHeaderSave",
                "tap btnApplianceAdd", "tap ibSave", "dialog OK", "type txtSerialNumber FN-200", "tap ibSave",       // the serial is required
                "tap mdbContinue", "tap mdbContinue", "tap mdbContinue",                                             // extra parts, capped openings
                "type PropaneInspectionLeakPressureCheck_txtLock 12", "tap mdbContinue", "dialog OK",                // a lock reading needs its result
                "pick PropaneInspectionLeakPressureCheck_spnLockPassed 2", "type txtInput Regulator does not lock up",
                "tap mdbContinue", "tap btnContinue",                                                                 // the comments, confirmed
                "check chkEmergency", "check chkOdor", "check chkInformation", "check chkAppliances", "type txtCustomerName Pat Cafe",
                "sign scvSignature", "tap mdbContinue", "tap btnContinue",
                "tap mdbContinue", "dialog OK", "type txtPermitNumber P-77", "sign scvSignature", "tap mdbContinue",   // the driver must sign
                "dialog Yes", "wait Reprint", "dialog No" }).ToArray()));

            // The first ibSave, with no serial, raised this. The second, after FN-200 was typed,
            // saved the appliance.
            Assert.Contains("dialog: A serial number is required.", all);
            // A lock reading of 12 with no result picked raises this, before the failed result and
            // its reason are given.
            Assert.Contains("dialog: Enter a reason for the failed lock check.", all);
            // The reason typed into txtInput appears as a list row labelled Propane Lock Check
            // Reason.
            Assert.Contains("[1] \"Propane Lock Check Reason\" | \"Regulator does not lock up\"", all);
            Assert.Contains("spnInspectionPassed Spinner disabled selected=1", all);
            // The first continue on the permit screen had no driver signature, so 0 pixels are
            // counted against 250. The permit number and a signature follow.
            Assert.Contains("dialog: The inspector signature is too small (0 of 250 pixels). Sign again.", all);

            // InspectionPassed is 0 after the failed lock check, and each length test is 1 because
            // a signature bitmap was stored.
            Assert.Equal(new[] { "0|Pat Cafe|P-77|Behind garage|1|1" }, Rows(handheld, "SELECT InspectionPassed, CustomerName, PermitNumber, PhysicalLocation, length(CustomerSignatureBitmap) > 0, length(DriverSignatureBitmap) > 0 FROM TransactionPropaneInspection"));
            Assert.Equal(new[] { "TK-100|500.0|12.0" }, Rows(handheld, "SELECT SerialNumber, Size, Distance FROM TransactionPropaneInspectionTank"));
            Assert.Equal(new[] { "FN-200|FURN" }, Rows(handheld, "SELECT SerialNumber, PropaneApplianceCode FROM TransactionPropaneInspectionAppliance"));
            // The row keeps the reading 12, the result Failed from the spinner's third entry, and
            // the typed reason.
            Assert.Equal(new[] { "12.0|Failed|Regulator does not lock up" }, Rows(handheld, "SELECT LockTest, LockPassedFailed, LockFailedReason FROM TransactionPropaneInspectionRegulatorTest"));
            Assert.Equal(new[] { "8" }, Rows(handheld, "SELECT count(*) FROM TransactionPropaneInspectionCheck"));
            // The printout carries the status and the values typed at each step.
            string printed = LoadingTests.Printed(handheld);
            foreach (string line in new[] { "Inspection status: Failed", "TK-100", "FN-200", "Regulator does not lock up", "Permit Number P-77" })
                Assert.Contains(line, printed);
        }

        [Fact]
        public void APropaneRegulatorIsListedWithItsManufacturer()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(AtConfirmSale.Concat(new[] {
                "tap btnAlternateHeading", "pick spnType 0", "type txtPhysicalLocation Behind garage", "tap mdbContinue",
                "tap btnRegulatorAdd", "type txtSerialNumber RG-300", "type txtModelNumber M-9", "tap btnSave" }).ToArray());

            // Only serial and model were typed, yet the row shows the serial, an empty middle
            // column and the manufacturer Regco.
            Assert.Contains("lstRegulators ListView\n  [0] \"RG-300\" | \"\" | \"Regco\"", screens[^1]);
        }

        [Fact]
        public void ASiteInspectionKeepsItsReasonsNoteAndSketch()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(AtConfirmSale.Concat(new[] {
                "tap btnSiteInspection", "pick lstReasons 0", "pick lstReasons 2", "tab 1", "type txtNote Dog is friendly",
                "tab 2", "sign signatureCapture", "tab 0", "tap btnNext", "dialog OK" }).ToArray());

            // screens[^3] is the reasons tab after "tab 0": rows 0 and 2 are still checked after
            // the note and the sketch were entered on tabs 1 and 2.
            Assert.Contains("[0] \"Dog on site\" checked\n  [1] \"Icy path\"\n  [2] \"Locked gate\" checked", screens[^3]);
            Assert.Contains("dialog: Save the site inspection?", screens[^2]);
            Assert.StartsWith("activity ConfirmSaleActivity", screens[^1]);
            // Reasons is stored as pipe-ended codes, "DOG|GATE|". Joined with the other columns it
            // reads DOG|GATE| then |Dog is friendly|1, where the final 1 means a drawing was
            // stored.
            Assert.Equal(new[] { "DOG|GATE||Dog is friendly|1" }, Rows(handheld, "SELECT Reasons, TextNote, length(DrawNote) > 0 FROM TransactionSiteInspection"));
        }

        [Fact]
        public void ASedimentAndWaterTestWithAPhotoIsSavedWithTheSale()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(AtConfirmSale.Concat(new[] {
                "tap btnSedimentAndWater", "tap btnTank1", "type txtWater 2", "type txtSediment 1", "pick spnColor 1",
                "tap btnCamera", "camera " + Picture(handheld), "tap btnCapture", "tap btnContinue", "tap btnSave", "tap btnContinue", "tap btnNext" }).ToArray());

            // Counting back, screens[^5] is the screen btnCapture left.
            Assert.Contains("toast: Photo Saved", screens[^5]);
            // After the save, the tank button shows water 2 and sediment 1 on lines of their own;
            // the \n appears escaped in the screen text.
            Assert.Contains("btnTank1 Button \"Tank 1\\nW: 2 S: 1\\nQty:  0\"", screens[^3]);
            Assert.StartsWith("activity RouteInputActivity", screens[^1]);
            // The button labelled Tank 1 writes Tank 0, so the table numbers tanks from 0. Color 1
            // is the picked spinner entry.
            Assert.Equal(new[] { "0|2|1|1" }, Rows(handheld, "SELECT Tank, WaterLevel, SedimentLevel, Color FROM TransactionSedimentAndWater"));
            // The photo is kept as a type 1 note for tank 0 on the stop's invoice 001000, with its
            // bitmap.
            Assert.Equal(new[] { "1|0|001000|1" }, Rows(handheld, "SELECT Type, Tank, InvoiceNumber, length(Bitmap) > 0 FROM TransactionNote"));
        }

        [Fact]
        public void AStopPhotoIsTakenViewedAndDeleted()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(AtConfirmSale.Concat(new[] {
                "tap btnCapturePhoto", "camera " + Picture(handheld), "tap btnCapture", "pick lvPhotoList 0", "tap btnView", "back",
                "pick lvPhotoList 0", "tap btnDelete", "dialog Yes" }).ToArray());

            // screens[^7], left by btnCapture, lists the photo and the saved toast. screens[^5] is
            // the viewer and screens[^2] the delete prompt.
            Assert.Matches("lvPhotoList ListView\n  \\[0\\] \".*\"\n(.*\n)*toast: Photo Saved", screens[^7]);
            Assert.StartsWith("activity PhotoViewActivity", screens[^5]);
            Assert.Contains("dialog: Delete the note from ", screens[^2]);
            // After the delete the list has no rows, so btnContinue comes right after the list
            // header.
            Assert.Contains("lvPhotoList ListView\nbtnContinue", screens[^1]);
            // Deleting the photo removes its TransactionNote row as well.
            Assert.Empty(Rows(handheld, "SELECT ID FROM TransactionNote"));
        }

        [Fact]
        public void AStopPhotoIsSharedAsAFileOfTheAppsFileProvider()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(AtConfirmSale.Concat(new[] {
                "tap btnCapturePhoto", "camera " + Picture(handheld), "tap btnCapture", "pick lvPhotoList 0", "tap btnSend" }).ToArray());

            // Captures the path after the provider's root, up to the first whitespace; the path is
            // percent-escaped.
            var stream = System.Text.RegularExpressions.Regex.Match(screens[^1], "to another app: .*act=android.intent.action.SEND .*android.intent.extra.STREAM=content://com.priredex.mango.mobile.provider/root(/\\S+)");
            // The whole screen is passed as the message, so a failed match shows what was actually
            // there.
            Assert.True(stream.Success, screens[^1]);
            // Once unescaped, the captured path must name a file that exists on disk.
            Assert.True(File.Exists(Uri.UnescapeDataString(stream.Groups[1].Value)));
        }

        [Fact]
        public void ACustomerSurveyIsRefusedUntilAnsweredThenPrintedAndSavedWithTheSale()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(AtConfirmSale.Concat(new[] {
                "tap btnMangoSurvey", "pick lstSurvey 0", "tap btnContinue", "type #10002 4", "tap btnBottomButton", "dialog OK",
                "check #10001", "type #10003 Pat", "tap btnBottomButton", "dialog Yes", "wait", "tap btnContinue", "tap btnNext" }).ToArray());

            // The disclaimer shows once the survey is picked, twelve screens from the end.
            Assert.Contains("lblSurveyDisclaimer TextView \"The answers are kept with this delivery.\"", screens[^12]);
            // The first bottom-button tap is refused, because only question #10002 had been
            // answered.
            Assert.Contains("dialog: The survey has invalid answers.", screens[^9]);
            // After #10001 is checked and #10003 is filled, the same button offers printing, and
            // Yes is chosen.
            Assert.Contains("dialog: Print the survey?", screens[^5]);
            Assert.Contains("[0] \"Safety survey  (done)\"", screens[^3]);
            Assert.Equal(new[] { "SAFE|SAFETY" }, Rows(handheld, "SELECT Code, HeaderKey FROM TransactionMangoSurveyHeader"));
            // Answers are stored by question: the checkbox as 1, the number 4 and the name Pat, in
            // the order of fields #10001 to #10003.
            Assert.Equal(new[] { "1|1", "2|4", "3|Pat" }, Rows(handheld, "SELECT MangoSurveyQuestionID, FieldValue FROM TransactionMangoSurveyQuestion ORDER BY MangoSurveyQuestionID"));
            // On the printout the checkbox reads Yes, and each label is padded with spaces before
            // its answer.
            Assert.Matches("Tank area clear of debris +Yes\nCylinders on site +4\nContact name +Pat", LoadingTests.Printed(handheld));
        }

        [Fact]
        public void ADriverNoteAndACustomerNoteAreSavedAndPrinted()
        {
            using var handheld = office.WithRoute();
            string[] screens = handheld.Run(WithPrinter.Concat(new[] {
                "tap btnNotes", "tap btnKeyboardInput", "tap btnContinue",                                           // an empty note is not kept
                "sign signatureCapture", "tap btnSave", "dialog No", "tap btnKeyboardInput", "type txtInput Truck tire low", "dialog Yes", "wait", "back",
                "tap btnRouteInput", "pick lstStops 0", "tap btnSalesNotes", "tap btnKeyboardInput", "type txtInput Leave at back door", "dialog Yes", "wait" }).ToArray());

            // screens[11] follows the continue on an empty keyboard note: no dialog appears and no
            // row is kept.
            Assert.DoesNotContain("dialog:", screens[11]);
            // screens[13] follows saving the signature note. That print prompt is answered No,
            // while the typed driver note later gets Yes.
            Assert.Contains("dialog: Print Note - Print the note?", screens[13]);
            // The ORDER BY puts driver notes (CustomerStopID null) first, sorted by Type: the
            // typed note (2), then the signature (5, no text), then the customer note on stop 1's
            // invoice.
            Assert.Equal(new[] { "2||DRVRNOTE|Truck tire low", "5||DRVRNOTE|", "2|1|001000|Leave at back door" },
                Rows(handheld, "SELECT Type, CustomerStopID, InvoiceNumber, Text FROM TransactionNote ORDER BY CustomerStopID IS NOT NULL, Type"));
            // Both notes print in that order, the customer note under the stop's account, name and
            // address.
            Assert.Matches("Driver Note +\n.*\n\nTruck tire low(.|\n)*Account # 001001\nCorner Cafe\n12 Main St\n.*\n\nLeave at back door", LoadingTests.Printed(handheld));
        }

        // A picture for the camera to see: a small PNG in the device's folder.
        internal static string Picture(Handheld handheld)
        {
            // The file name is always the same, so a second call for the same device overwrites
            // the file.
            string path = Path.Combine(handheld.Folder, "picture.png");
            // The decoded bytes are written as they are, and only the path is returned for the
            // camera command.
            File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAMCAIAAADkharWAAABVklEQVR42hXRIREFIRhFYSIgCIBEbgAEEf4ICAKsRG4ABBFOBAQBkEgCIIiwEd6+67+ZO3OUUmiFVVyKoBBFVNyKR1EVKJpiKJbiKF6FUgZtsIbLEAxiiIbb8BiqAUMzDMMyHMNrPuDQDuu4HMEhjui4HY+jOnA0x3Asx3G87gMe7bGeyxM84ome2/N4qgdP8wzP8hzP6z8gaMEKlxAEEaJwC49QBYQmDGEJR3jlAwmdsIkrERKSiIk78SRqgkRLjMRKnMSbPpDRGZu5MiEjmZi5M0+mZsi0zMiszMm8+QMFXbCFqxAKUoiFu/AUaoFCK4zCKpzCWz4AGixcEP6fiXDDA5X/GgxYcOD9wqiO7tjO1Qkd6cTO3Xk6tUOndUZndU7n7R+Y6ImdXJMwkUmc3JNnUidM2mRM1uRM3vmBjd7YzbUJG9nEzb15NnXDpm3GZm3O5t38AK0CJJAfjLb6AAAAAElFTkSuQmCC"));
            return path;
        }

        // The rows of a query on the device's transaction database, each row's columns joined by '|'.
        static List<string> Rows(Handheld handheld, string sql) => StopTests.Rows(handheld, "MangoMobileTransaction.db", sql);
    }
}
