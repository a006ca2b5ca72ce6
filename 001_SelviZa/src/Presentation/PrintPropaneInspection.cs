/*
 * Prints a propane inspection report for one transaction and customer stop, then offers to reprint
 * it. A caller sets TransactionId and CustomerStopId and calls CreatePrinter to bind the printer
 * and host activity. It may call InitializePrint to open a preview activity that gets this object
 * as an intent extra; the Java readObject/writeObject hooks carry only the two ids across that
 * hand-off. Print opens the printer, loads the stop, setup and inspection rows from the local
 * databases, writes the sections in a fixed order, ejects the page, and then blocks until the user
 * answers a reprint dialog on the UI thread. The fields waitingForAnswer and continuePrinting
 * connect the dialog handlers to that blocked loop, and lists of child rows are rendered
 * generically by reflecting over Description and Report attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using DataAccess = SelviZa.Common.DataLayer.Utility.DataAccess;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using Logging = SelviZa.Common.BusinessLayer.Interface.Logging;
using Resource = SelviZa.Resource;

namespace SelviZa.Presentation
{
  /// <summary>
  /// Only TransactionId and CustomerStopId survive Java serialization through the hooks below; the
  /// printer, activity and loaded header must be set again on an instance that was rebuilt that
  /// way.
  /// </summary>
  public class PrintPropaneInspection : BaseObject, IPrintJob
  {
    /// <summary>Restores the fields during Java deserialization</summary>
    [Java.Interop.ExportAttribute("readObject", Throws = new Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
    private void ReadObjectDummy(ObjectInputStream source)
    {
      // Reads the ids in the same order WriteObjectDummy writes them, transaction id first and
      // then customer stop id; changing one order without the other swaps the ids. Convert.ToInt64
      // turns a null string into 0, so an absent value becomes id 0.
      TransactionId = Convert.ToInt64(ReadNullableString(source));
      CustomerStopId = Convert.ToInt64(ReadNullableString(source));
      
      System.Console.WriteLine("FakeObject.ReadObjectDummy");
    }

    /// <summary>Writes the fields for Java serialization</summary>
    [Java.Interop.ExportAttribute("writeObject", Throws = new Type[] { typeof(Java.IO.IOException), typeof(Java.Lang.ClassNotFoundException) })]
    private void WriteObjectDummy(ObjectOutputStream destination)
    {
      // The ids are longs, so ToString never yields null here and the presence flag written by
      // WriteNullableString is always true for these two values.
      WriteNullableString(destination, TransactionId.ToString());
      WriteNullableString(destination, CustomerStopId.ToString());
      
      System.Console.WriteLine("FakeObject.WriteObjectDummy");
    }

    /// <summary>
    /// Writes a boolean presence flag and, only when the value is non-null, the UTF string after
    /// it. ReadNullableString must read the same pair in the same order, or every later field in
    /// the stream is misread.
    /// </summary>
    private static void WriteNullableString(ObjectOutputStream dest, string value)
    {
      dest.WriteBoolean(value != null);
      if (value != null)
      {
        dest.WriteUTF(value);
      }
    }

    /// <summary>
    /// Mirrors WriteNullableString: a false flag means no string follows, so null is returned
    /// without touching the stream further.
    /// </summary>
    private static string ReadNullableString(ObjectInputStream source)
    {
      if (source.ReadBoolean())
      {
        return source.ReadUTF();
      }
      else
      {
        return null;
      }
    }

    private ILogging logging = Logging.SetupLogging();
    /// <summary>
    /// Yes and No hold fallback text until each Print pass reloads them from the activity's
    /// localized resources; boolean answers in check lines and detail rows are printed with these
    /// values.
    /// </summary>
    private string Yes = "Yes";
    private string No = "No";

    /// <summary>
    /// Both ids must be set before Print runs, because every database lookup in the report is keyed
    /// on them.
    /// </summary>
    public long TransactionId;
    public long CustomerStopId;
    /// <summary>
    /// Reloaded on every print pass, so a reprint reflects the current state of the transaction
    /// database.
    /// </summary>
    private TransactionPropaneInspection inspectionHeader;
    /// <summary>
    /// Set by CreatePrinter or InitializePrint; used for string resources, resource-id lookups and
    /// the reprint dialog.
    /// </summary>
    private Activity activity;
    private Printer printer;
    /// <summary>
    /// Written by the Print loop and by the dialog click handlers on the UI thread;
    /// waitingForAnswer holds the loop in its sleep and continuePrinting decides whether another
    /// pass runs.
    /// </summary>
    private bool waitingForAnswer;
    private bool continuePrinting;

    public PrintPropaneInspection()
    {
    }

    /// <summary>
    /// Used by the Android runtime when a managed wrapper has to be created for an existing Java
    /// object; the handle is passed to the base class.
    /// </summary>
    public PrintPropaneInspection(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
    
    /// <summary>
    /// Creates the printer.
    /// </summary>
    /// <param name="printingForm"></param>
    /// <returns>True if the printer is correctly setup for printing</returns>
    public bool CreatePrinter(object printingForm)
    {
      // The same form object is both the printer's context and the activity later used for
      // resources and the reprint dialog, so it must be an Activity or the cast throws.
      printer = new Printer(printingForm);
      activity = (Activity)printingForm;

      // The caller should check this result before calling Print, since Print does not check
      // readiness itself.
      return printer.ReadyToPrint;
    }

    /// <summary>
    /// Calls the Print Preview Activity
    /// </summary>
    /// <param name="printingForm"></param>
    /// <returns>true if creating the view</returns>
    public bool InitializePrint(object printingForm)
    {
      // Returns false only when printingForm is null; a non-null object that is not an Activity
      // throws InvalidCastException at the cast.
      bool isPreview = false;
      activity = (Activity)printingForm;

      if (activity != null)
      {
        isPreview = true;
        Intent intent = new Intent(activity, typeof(PrintPropaneInspectionActivity));
        // Passes this instance under the key "Parent" so the preview activity can reach the same
        // print job.
        intent.PutExtra("Parent", this);
        activity.StartActivity(intent);
      }

      return isPreview;
    }

    /// <summary>
    /// Prints the propane inspection report.
    /// </summary>
    /// <param name="printingForm">the print form</param>
    public void Print(object printingForm)
    {
      // With no printer from CreatePrinter, Print returns without printing or logging anything.
      if (printer != null)
      {
        try
        {
          if (printer.Open())
          {
            // Each pass through the loop prints the whole report once; another pass runs only when
            // the user chooses Yes in the reprint dialog.
            continuePrinting = true;
            while (continuePrinting)
            {
              try
              {
                // Yes and No are refreshed from resources on each pass so that boolean answers
                // print in the device language.
                Yes = activity.GetString(Resource.String.Yes);
                No = activity.GetString(Resource.String.No);
                string reportName = activity.GetString(Resource.String.PropaneInspectionRecord2);

                // The stop comes from the main database and the inspection header from the
                // transaction database. If no stop matches CustomerStopId, reading
                // PropaneInspectionID throws, the inner catch logs it, and the page is still
                // ejected.
                CustomerStop customerStop = Database.Table<CustomerStop>().Where(d => d.ID == CustomerStopId).FirstOrDefault();
                PropaneSetup propaneInspectionSetup = PropaneSetup.GetInspection(customerStop.PropaneInspectionID);
                // The setup may be null, so the null-conditional checks keep the default report
                // name from PropaneInspectionRecord2 unless the setup supplies a non-blank form
                // name.
                if (!String.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportFormName))
                {
                  reportName = propaneInspectionSetup.ReportFormName;
                }
                inspectionHeader = DataAccess.TransactionDatabase.Table<TransactionPropaneInspection>().Where(d => d.ID == TransactionId).FirstOrDefault();

                #region Propane Inspection Report

                printer.Print(Printer.Font.P, Printer.Justification.Center, reportName);
                printer.NewLine();

                // Records whether any title line was printed so one blank line follows the block
                // only when it is not empty; the flag is reset and reused for the four header
                // lines.
                bool wroteTitles = false;

                if (!string.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportTitle1))
                {
                  printer.Print(Printer.Font.F, Printer.Justification.Left, propaneInspectionSetup.ReportTitle1);
                  wroteTitles = true;
                }
                if (!string.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportTitle2))
                {
                  printer.Print(Printer.Font.F, Printer.Justification.Left, propaneInspectionSetup.ReportTitle2);
                  wroteTitles = true;
                }
                if (!string.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportTitle3))
                {
                  printer.Print(Printer.Font.F, Printer.Justification.Left, propaneInspectionSetup.ReportTitle3);
                  wroteTitles = true;
                }

                if (wroteTitles)
                {
                  printer.NewLine();
                }

                wroteTitles = false;

                if (!string.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportHeader1))
                {
                  printer.Print(Printer.Font.L, Printer.Justification.Left, propaneInspectionSetup.ReportHeader1);
                  wroteTitles = true;
                }
                if (!string.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportHeader2))
                {
                  printer.Print(Printer.Font.L, Printer.Justification.Left, propaneInspectionSetup.ReportHeader2);
                  wroteTitles = true;
                }
                if (!string.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportHeader3))
                {
                  printer.Print(Printer.Font.L, Printer.Justification.Left, propaneInspectionSetup.ReportHeader3);
                  wroteTitles = true;
                }
                if (!string.IsNullOrWhiteSpace(propaneInspectionSetup?.ReportHeader4))
                {
                  printer.Print(Printer.Font.L, Printer.Justification.Left, propaneInspectionSetup.ReportHeader4);
                  wroteTitles = true;
                }

                if (wroteTitles)
                {
                  printer.NewLine();
                }

                // A non-empty alternate label replaces the default CustomerNumber text; for
                // example, label "Acct #" and account 1234 print "Acct # 1234".
                string accountNumberLabel = DataAccess.HandheldClassSettings.AlternateAccountNumberLabel.Length == 0 ? activity.GetString(Resource.String.CustomerNumber) : DataAccess.HandheldClassSettings.AlternateAccountNumberLabel;
                printer.Print(Printer.Font.L, Printer.Justification.Left, accountNumberLabel.Trim() + " " + customerStop.AccountNumber);
                printer.Print(Printer.Font.A, Printer.Justification.Left, customerStop.Name);

                // Empty address lines are skipped. These fields are read through Length, so they
                // must not be null or the pass ends in the inner catch.
                if (customerStop.Address1.Length > 0)
                {
                  printer.Print(Printer.Font.A, Printer.Justification.Left, customerStop.Address1);
                }
                if (customerStop.Address2.Length > 0)
                {
                  printer.Print(Printer.Font.A, Printer.Justification.Left, customerStop.Address2);
                }

                if (customerStop.City.Length > 0 || customerStop.State.Length > 0 || customerStop.ZIP.Length > 0)
                {
                  // Trim removes the joining spaces when a part is empty: City "", State "TX", ZIP
                  // "75001" gives " TX 75001", which prints as "TX 75001".
                  printer.Print(Printer.Font.A, Printer.Justification.Left, (customerStop.City + " " + customerStop.State + " " + customerStop.ZIP).Trim());
                }

                if (DataAccess.HandheldClassSettings.PrintDeliveryPhoneNumber && customerStop.Phone.Length > 0)
                {
                  printer.Print(Printer.Font.A, Printer.Justification.Left, customerStop.Phone);
                }

                printer.NewLine();
                // The ReportActivityStatus resource is used as a format string, with the Passed or
                // Failed text substituted from InspectionPassed.
                printer.Print(Printer.Font.L, Printer.Justification.Center, string.Format(activity.GetString(Resource.String.ReportActivityStatus), inspectionHeader.InspectionPassed ? activity.GetString(Resource.String.Passed) : activity.GetString(Resource.String.Failed)));
                printer.NewLine();

                // A custom driver label such as "Tech" becomes the format "Tech: {0}"; when no
                // custom label is set, the Driver resource string itself is used as the format.
                string driverLabel = DataAccess.HandheldClassSettings.DriverLabel.Length == 0 ? activity.GetString(Resource.String.Driver) : DataAccess.HandheldClassSettings.DriverLabel + ": {0}";
                var employee = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);
                string employeeName = "";

                // FullName and any unlisted display value print the full name; every branch prints
                // "Unknown" when the route's driver employee is not found.
                switch (DataAccess.HandheldClassSettings.DriverNameDisplay)
                {
                  case DriverNameDisplayType.FullName:
                  default:
                    employeeName = employee == null ? "Unknown" : employee.Name;
                    break;
                  case DriverNameDisplayType.Initials:
                    employeeName = employee == null ? "Unknown" : employee.Initials;
                    break;
                  case DriverNameDisplayType.FirstNameAndLastInitial:
                    if (employee == null)
                    {
                      employeeName = "Unknown";
                      break;
                    }

                    // Keeps the first word plus the first letter of the second: "Alex Smith" gives
                    // "Alex S", and "Alex" gives "Alex". A double space leaves the second part
                    // empty, so "Alex  Smith" also gives "Alex".
                    var nameParts = employee.Name.Split(' ');
                    employeeName = nameParts[0] + (nameParts.Length > 1 && nameParts[1].Length > 0 ? " " + nameParts[1].Substring(0, 1) : "");
                    break;
                }

                printer.Print(Printer.Font.A, Printer.Justification.Left, string.Format(driverLabel, employeeName));
                // The "f" format prints the full date and a short time in the current culture.
                printer.Print(Printer.Font.A, Printer.Justification.Left, inspectionHeader.DriverDate.ToString("f"));
                printer.NewLine();

                PrintDetail(Resource.String.StructureType, inspectionHeader.StructureTypeDescription);
                PrintDetail(Resource.String.APICheckCompleted, inspectionHeader.CompletedCheck ? Yes : No);
                PrintDetail(Resource.String.PhysicalLocation, inspectionHeader.PhysicalLocation);
                printer.NewLine();

                // The tank, regulator, appliance and extra-part rows are each filtered by the
                // header GUID and rendered by PrintInspectionDetail, which prints nothing for an
                // empty list, so a section heading appears only when that section has rows.
                List<TransactionPropaneInspectionTank> transactionPropaneInspectionTanks = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionTank>()
                  .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID).ToList();
                PrintInspectionDetail<TransactionPropaneInspectionTank>(DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionTank>()
                  .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID).ToList());

                List<TransactionPropaneInspectionRegulator> transactionPropaneInspectionRegulators = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionRegulator>()
                  .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID).ToList();
                PrintInspectionDetail(transactionPropaneInspectionRegulators);

                List<TransactionPropaneInspectionAppliance> transactionPropaneInspectionAppliances = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionAppliance>()
                  .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID).ToList();
                PrintInspectionDetail(transactionPropaneInspectionAppliances);

                List<TransactionPropaneInspectionExtraPart> transactionPropaneInspectionParts = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionExtraPart>()
                  .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID).ToList();
                PrintInspectionDetail(transactionPropaneInspectionParts);

                printer.NewLine();

                // The caps and plugs section appears only when the header counts capped openings.
                // Locations are numbered from 1, with the bold number and the location text on the
                // same line.
                if (inspectionHeader.CappedOpenings > 0)
                {
                  printer.Print(Printer.Font.B, Printer.Justification.Center, activity.GetString(Resource.String.CapsPluggedFittings));

                  List<TransactionPropaneInspectionLocation> transactionPropaneInspectionLocations = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionLocation>()
                      .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID).ToList();

                  for (int i = 0; i < transactionPropaneInspectionLocations.Count(); i++)
                  {
                    printer.Print(Printer.Font.B, Printer.Justification.Left, (i + 1).ToString() + ". ", false);
                    printer.Print(Printer.Font.A, Printer.Justification.Left, transactionPropaneInspectionLocations[i].Location);
                  }

                  printer.NewLine();
                }

                printer.NewLine();

                List<TransactionPropaneInspectionRegulatorTest> transactionPropaneInspectionRegulatorTests = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionRegulatorTest>()
                  .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID).ToList();

                // The Pressure heading is printed once, and only when at least one test has a
                // non-zero reading or hold time, so a list made up of all-zero tests prints no
                // heading.
                if (transactionPropaneInspectionRegulatorTests.Any(pressureTest => pressureTest.LeakTest != 0 || pressureTest.LeakTimeHeld != 0 || pressureTest.PressureTest != 0 || pressureTest.LockTest != 0 || pressureTest.LockTimeHeld != 0 || pressureTest.PressureTimeHeld != 0 || pressureTest.FlowTest != 0 || pressureTest.FlowTimeHeld != 0))
                {
                  printer.Print(Printer.Font.B, Printer.Justification.Center, activity.GetString(Resource.String.Pressure));
                }

                // Within each test, every sub-block prints only when its reading or time is
                // non-zero. The unit description is looked up by code; when no unit matches,
                // nothing is appended after the space, so a reading of 11 prints as "11 ".
                foreach (TransactionPropaneInspectionRegulatorTest pressureTest in transactionPropaneInspectionRegulatorTests)
                {
                  if (!string.IsNullOrWhiteSpace(pressureTest.Regulator))
                  {
                    PrintDetail(Resource.String.Regulator, pressureTest.Regulator);
                  }

                  if (pressureTest.LeakTest != 0 || pressureTest.LeakTimeHeld != 0)
                  {
                    PrintDetail(Resource.String.PreTestCheck, pressureTest.LeakTest + " " + Database.Find<PropanePressureUnit>(d => d.Code == pressureTest.LeakUnit)?.Description);
                    PrintDetail(Resource.String.PreTestCheckTime, string.Format(activity.GetString(Resource.String.SecondsValue), pressureTest.LeakTimeHeld));

                    printer.NewLine();
                  }

                  if (pressureTest.PressureTest != 0 || pressureTest.PressureTimeHeld != 0)
                  {
                    PrintDetail(Resource.String.Pressure, pressureTest.PressureTest + " " + Database.Find<PropanePressureUnit>(d => d.Code == pressureTest.PressureUnit)?.Description);
                    PrintDetail(Resource.String.PressureTestTime, string.Format(activity.GetString(Resource.String.SecondsValue), pressureTest.PressureTimeHeld));

                    printer.NewLine();
                  }

                  if (pressureTest.LockTest != 0 || pressureTest.LockTimeHeld != 0)
                  {
                    PrintDetail(Resource.String.Lockup, pressureTest.LockTest + " " + Database.Find<PropanePressureUnit>(d => d.Code == pressureTest.LockUnit)?.Description);
                    // Comparing with "!= true" means a missing setup still prints the lock and
                    // flow times; they are hidden only when the setup explicitly disables time
                    // entry.
                    if (propaneInspectionSetup?.DisableTimeEntryForLockFlowTests != true)
                    {
                      PrintDetail(Resource.String.LockupTime, string.Format(activity.GetString(Resource.String.SecondsValue), pressureTest.LockTimeHeld));
                    }
                    // An empty label makes PrintDetail print only the pass/fail text,
                    // right-aligned.
                    PrintDetail("", pressureTest.LockPassedFailed);
                    if (!string.IsNullOrWhiteSpace(pressureTest.LockFailedReason))
                    {
                      PrintDetail(Resource.String.Reason, pressureTest.LockFailedReason);
                    }

                    printer.NewLine();
                  }

                  if (pressureTest.FlowTest != 0 || pressureTest.FlowTimeHeld != 0)
                  {
                    PrintDetail(Resource.String.Flow, pressureTest.FlowTest + " " + Database.Find<PropanePressureUnit>(d => d.Code == pressureTest.FlowUnit)?.Description);
                    if (propaneInspectionSetup?.DisableTimeEntryForLockFlowTests != true)
                    {
                      PrintDetail(Resource.String.FlowTime, string.Format(activity.GetString(Resource.String.SecondsValue), pressureTest.FlowTimeHeld));
                    }
                    PrintDetail("", pressureTest.FlowPassedFailed);

                    if (!string.IsNullOrWhiteSpace(pressureTest.FlowFailedReason))
                    {
                      PrintDetail(Resource.String.Reason, pressureTest.FlowFailedReason);
                    }

                    printer.NewLine();
                  }
                }

                // Housekeeping checks are the rows with CheckType 0, ordered by Position, and the
                // first four are matched to fixed questions by position. Fewer than four rows
                // throws here, and the inner catch skips the rest of the report.
                List<TransactionPropaneInspectionCheck> housekeepingCheckList = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionCheck>()
                    .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID && (int)d.CheckType == 0).OrderBy(d => d.Position).ToList();

                PrintDetail(Resource.String.IsControlRoomOk, housekeepingCheckList[0].Checked ? Yes : No);
                PrintDetail(Resource.String.IsClear3Feet, housekeepingCheckList[1].Checked ? Yes : No);
                PrintDetail(Resource.String.IsDana3FeetBorder, housekeepingCheckList[2].Checked ? Yes : No);
                PrintDetail(Resource.String.IsDrainableWater, housekeepingCheckList[3].Checked ? Yes : No);

                PrintDetail(Resource.String.Comments, inspectionHeader.Comments);

                // The signature block prints only for a non-empty bitmap, with the customer name
                // centered under the image.
                if (inspectionHeader.CustomerSignatureBitmap != null && inspectionHeader.CustomerSignatureBitmap.Length > 0)
                {
                  printer.Print(Printer.Font.B, Printer.Justification.Left, activity.GetString(Resource.String.CustomerSignature));
                  printer.PrintImage(inspectionHeader.CustomerSignatureBitmap);
                  printer.Print(Printer.Font.A, Printer.Justification.Center, inspectionHeader.CustomerName);
                  printer.NewLine();
                }

                // Driver quality checks are the rows with CheckType 1; like the housekeeping list,
                // they need at least four rows in Position order.
                List<TransactionPropaneInspectionCheck> DriverQualityCheckList = DataAccess.TransactionDatabase.Table<TransactionPropaneInspectionCheck>()
                    .Where(d => d.TransactionPropaneInspectionGuid == inspectionHeader.GUID && (int)d.CheckType == 1).OrderBy(d => d.Position).ToList();

                PrintDetail(Resource.String.HasTheExtraPartBeenRemoved, DriverQualityCheckList[0].Checked ? Yes : No);
                PrintDetail(Resource.String.IsEverythingCleanAndOrganized, DriverQualityCheckList[1].Checked ? Yes : No);
                PrintDetail(Resource.String.HaveAllKitsBeenRemoved, DriverQualityCheckList[2].Checked ? Yes : No);
                PrintDetail(Resource.String.HaveYouReviewedWithTheCustomer, DriverQualityCheckList[3].Checked ? Yes : No);

                PrintDetail(Resource.String.Comments, inspectionHeader.DriverComments);

                if (inspectionHeader.DriverSignatureBitmap != null && inspectionHeader.DriverSignatureBitmap.Length > 0)
                {
                  printer.Print(Printer.Font.B, Printer.Justification.Left, Resource.String.DriverSignature);
                  printer.PrintImage(inspectionHeader.DriverSignatureBitmap);
                  // Reuses the driver name built for the driver line, so it follows the same
                  // display setting.
                  printer.Print(Printer.Font.A, Printer.Justification.Center, employeeName);
                  printer.NewLine();
                }

                if (!string.IsNullOrWhiteSpace(inspectionHeader.PermitNumber))
                {
                  printer.Print(Printer.Font.B, Printer.Justification.Left, activity.GetString(Resource.String.PermitNumber) + " ", false);
                  printer.Print(Printer.Font.A, Printer.Justification.Left, inspectionHeader.PermitNumber);
                  printer.NewLine();
                }

                // Requires an explicit true, so no disclaimer is printed when the setup is
                // missing. A blank setup disclaimer falls back to the Disclaimer resource.
                if (propaneInspectionSetup?.PrintDisclaimer == true)
                {
                  if (string.IsNullOrWhiteSpace(propaneInspectionSetup.Disclaimer))
                  {
                    propaneInspectionSetup.Disclaimer = activity.GetString(Resource.String.Disclaimer);
                  }
                  // Splits only on CRLF. Each part is wrapped separately, so text separated by a
                  // bare "\n" stays in one wrapped paragraph.
                  var disclaimerLines = propaneInspectionSetup.Disclaimer.Split("\r\n");
                  foreach (var disclaimerLine in disclaimerLines)
                  {
                    printer.PrintWrap(Printer.Font.A, Printer.Justification.Left, disclaimerLine);
                  }
                }

                #endregion

                printer.NewLine();
              }
              catch (Exception)
              {
                logging.Info(SelviZa.Data.Enum.LoggingType.GeneralInformation, @"Error printing propane inspection", null);
              }
              finally
              {
                //Printing is complete, eject page.
                printer.Eject();
              }

              // Set before posting to the UI thread, so the wait loop below stays blocked until a
              // dialog handler or the finishing-activity branch clears it.
              waitingForAnswer = true;

              ((Activity)printingForm).RunOnUiThread(() =>
              {
                // When the activity is finishing, no dialog is shown and both flags are cleared,
                // so the loop exits and the printer is closed.
                if (printingForm != null && !((Activity)printingForm).IsFinishing)
                {
                  logging.Debug(SelviZa.Data.Enum.LoggingType.GeneralInformation, "Print Propane Inspection - BEFORE REPRINT PROMPT", true);
                  // The dialog is not cancelable, so only its Yes or No button can end the wait.
                  new AlertDialog.Builder(((Activity)printingForm))
                      .SetMessage(((Activity)printingForm).GetString(Resource.String.PromptToReprint))
                      .SetPositiveButton(Resource.String.Yes, new EventHandler<DialogClickEventArgs>(reprintDialog_Confirm_Click))
                      .SetNegativeButton(Resource.String.No, new EventHandler<DialogClickEventArgs>(reprintDialog_Negative_Click))
                      .SetCancelable(false)
                      .Create()
                      .Show();
                }
                else
                {
                  continuePrinting = false;
                  waitingForAnswer = false;
                }
              });

              // Polls every 50 ms. Print must run off the UI thread: the dialog's clicks are
              // handled on the UI thread, and blocking that thread here would stop either handler
              // from clearing the flag.
              while (waitingForAnswer == true)
              {
                Thread.Sleep(50);
              }
            }

          }
          else
          {
            logging.Info(SelviZa.Data.Enum.LoggingType.GeneralInformation, @"Unable to open printer connection", null);
          }
        }
        catch (Exception)
        {
          // Catches failures from Open and anything that escapes the print loop; the finally block
          // closes the printer in every case once a printer exists.
          logging.Info(SelviZa.Data.Enum.LoggingType.GeneralInformation, @"Error opening printer connection", null);
        }
        finally
        {
          printer.Close();
        }
      }
    }

    private void PrintInspectionDetail<T>(List<T> detailList)
    {
      if (detailList.Count > 0)
      {
        DescriptionAttribute descriptionAttribute;
        string objectDescription;

        // The row type must carry a DescriptionAttribute; without one, reading Description throws
        // and the caller's catch ends the pass.
        descriptionAttribute = (DescriptionAttribute)typeof(T).GetCustomAttribute(typeof(DescriptionAttribute));
        objectDescription = descriptionAttribute.Description;

        if (objectDescription.StartsWith("@string/"))
        {
          int descriptionResourceId = activity.Resources.GetIdentifier(objectDescription, null, activity.PackageName);
          if (descriptionResourceId > 0)
          {
            objectDescription = activity.GetString(descriptionResourceId);
          }
        }

        printer.Print(Printer.Font.B, Printer.Justification.Center, objectDescription);

        // Only properties with a Description are printed. They are ordered by their Report
        // attribute's Order, and properties without a Report attribute sort last through
        // int.MaxValue.
        PropertyInfo[] properties = (from d in typeof(T).GetProperties()
                                     where d.GetCustomAttribute(typeof(DescriptionAttribute)) != null
                                     orderby (d.GetCustomAttribute(typeof(ReportAttribute)) != null ? ((ReportAttribute)d.GetCustomAttribute(typeof(ReportAttribute))).Order : int.MaxValue)
                                     select d).ToArray();

        foreach (T detail in detailList)
        {
          foreach (PropertyInfo property in properties)
          {
            descriptionAttribute = (DescriptionAttribute)property.GetCustomAttribute(typeof(DescriptionAttribute));
            objectDescription = descriptionAttribute.Description;

            if (objectDescription.StartsWith("@string/"))
            {
              int descriptionResourceId = activity.Resources.GetIdentifier(objectDescription, null, activity.PackageName);
              if (descriptionResourceId > 0)
              {
                objectDescription = activity.GetString(descriptionResourceId);
              }
            }

            // A null value prints as an empty string. Booleans print the localized Yes/No, dates
            // print in short date form, and other values use ToString.
            object value = property.GetValue(detail);
            string valueString = "";

            if (value != null)
            {
              if (property.PropertyType == typeof(bool))
              {
                valueString = (bool)value ? Yes : No;
              }
              else if (property.PropertyType == typeof(DateTime))
              {
                valueString = ((DateTime)value).ToShortDateString();
              }
              else
              {
                valueString = value.ToString();
              }

              // A Usage value gets a percent sign when the row's UsagePercent property is true;
              // for example, 80 prints as "80%".
              if (property.Name == "Usage")
              {
                PropertyInfo usagePercentProperty = typeof(T).GetProperty("UsagePercent");
                if (usagePercentProperty != null && (bool)usagePercentProperty.GetValue(detail))
                {
                  valueString += "%";
                }
              }
              else if (property.Name == "PressureUnit")
              {
                // A pressure unit code is replaced by its description when a matching unit exists;
                // otherwise the code prints as stored.
                PropanePressureUnit pressureUnit = Database.Find<PropanePressureUnit>(d => d.Code == valueString);
                if (pressureUnit != null)
                {
                  valueString = pressureUnit.Description;
                }
              }
            }

            // A Report attribute that names a reference table maps the printed code to that
            // table's description column. The code is kept when the lookup returns a blank
            // description, and the lookup also runs with "" for null values.
            ReportAttribute reportAttr = property.GetCustomAttribute<ReportAttribute>();
            if (reportAttr != null && !String.IsNullOrEmpty(reportAttr.ReferenceTable))
            {
              string description = Database.ExecuteScalar<string>("SELECT description FROM " + reportAttr.ReferenceTable + " WHERE code = ?", valueString);
              if (!String.IsNullOrWhiteSpace(description))
              {
                valueString = description;
              }
            }

            PrintDetail(objectDescription, valueString);
          }

          // A blank line separates consecutive rows.
          printer.NewLine();
        }
      }
    }

    /// <summary>
    /// Resolves the label from a string resource id and delegates to the string overload.
    /// </summary>
    private void PrintDetail(int label, string response)
    {
      PrintDetail(activity.GetString(label), response);
    }

    /// <summary>
    /// Prints the bold label without ending the line, then the value right-aligned on the same line
    /// when both fit with 10 characters to spare; otherwise the value moves to the next line and is
    /// wrapped right-justified. The response must not be null, because its Length is read.
    /// </summary>
    private void PrintDetail(string label, string response)
    {
      printer.Print(Printer.Font.B, Printer.Justification.Left, label, false);

      // Example with 48 characters per line: label "Pressure" (8) and response "12 PSI" (6) give 6
      // + 8 + 10 = 24, which is below 48. The response is padded to 40 characters, so it ends at
      // the last column.
      if (response.Length + label.Length + 10 < printer.GetCharactersPerLine(Printer.Font.A))
      {
        printer.Print(Printer.Font.A, Printer.Justification.Left, response.PadLeft(printer.GetCharactersPerLine(Printer.Font.A) - label.Length));
      }
      else
      {
        printer.NewLine();
        printer.PrintWrap(Printer.Font.A, Printer.Justification.Right, response);
      }

    }

    /// <summary>
    /// What to do when they reprint the report or not
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void reprintDialog_Confirm_Click(object sender, DialogClickEventArgs e)
    {
      // Runs on the UI thread; clearing waitingForAnswer lets the blocked Print loop start another
      // pass.
      logging.Debug(SelviZa.Data.Enum.LoggingType.GeneralInformation, "Print Propane Inspection - REPRINT PROMPT: YES", true);
      continuePrinting = true;
      waitingForAnswer = false;
    }

    /// <summary>
    /// Clearing continuePrinting before waitingForAnswer lets the Print loop exit on its next check
    /// and close the printer.
    /// </summary>
    private void reprintDialog_Negative_Click(object sender, DialogClickEventArgs e)
    {
      logging.Debug(SelviZa.Data.Enum.LoggingType.GeneralInformation, "Print Propane Inspection - REPRINT PROMPT: NO", true);
      continuePrinting = false;
      waitingForAnswer = false;
    }

    /// <summary>
    /// Cancels Printing
    /// </summary>
    public void CancelPrinting()
    {
      // Delegates to the printer when one has been created and does nothing otherwise.
      if (printer != null)
      {
        printer.CancelPrinting();
      }
    }

    /// <summary>
    /// Reloads the printer to pull settings changed since the last call
    /// </summary>
    /// <param name="printingForm">The display form</param>
    public bool LoadPrinter(object printingForm)
    {
      // Returns false when CreatePrinter has not been called; otherwise it returns the printer's
      // reload result.
      bool loadSuccessful = false;
      if (printer != null)
      {
        loadSuccessful = printer.ReloadSettings();
      }

      return loadSuccessful;
    }
  }
}
