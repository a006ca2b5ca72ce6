/*
 * Runs the afternoon and end-of-day menu, where each button's availability and handler depend on
 * handheld and route settings, and most actions do nothing once the route is uploaded. Load entry,
 * verification and signatures form a chain of child activities. Each one is started with a request
 * code, and OnActivityResult uses that code to pick the next step, ending in MarkAsComplete. The
 * verifyUnload field, set in OnCreate, decides whether verification needs signatures. The
 * rmliveDbName field is filled by a background thread started in OnCreate and is consumed and
 * refilled by TransferRMLiveData. Closeout reports, invoice reconciliation, inspection and
 * skipping the remaining stops each open their own screens or prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using ReportType = SelviZa.Presentation.PreviewReport;
using SelviZa.Data.Enum;
using SelviZa.Utilities;
using SelviZa.Common.Utilities;
using System.Threading;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/AfternoonMenuActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivityAttribute(TitleResourceId = Resource.String.AfternoonMenuActivity)]
    public class AfternoonMenuActivity : SelviZaActivity
    {
        /// <summary>
        /// Logger used by VerifyUnload to record a crash report and by TransferRMLiveData for debug
        /// traces.
        /// </summary>
        ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Request codes for the two-step signature chain: the first signature returns with 1001,
        /// which starts the second signature, and the second returns with 1002, which calls
        /// MarkAsComplete.
        /// </summary>
        private const int ResourceIdGetSignature = 1001;
        private const int ResourceIdSignatureDone = 1002;

        /// <summary>
        /// Stays true unless OnCreate finds afternoon verification is not required. When false, a
        /// confirmed verification skips signatures and completes directly, and the confirmation
        /// text says Complete instead of load verification.
        /// </summary>
        private bool verifyUnload = true;
        /// <summary>
        /// Empty means no RMLive inventory database is ready yet. A background thread stores the
        /// created name here, and TransferRMLiveData polls it, uses it, clears it and starts
        /// creating the next one.
        /// </summary>
        private string rmliveDbName = "";

        /// <summary>
        /// Blocks a silent exit while a required afternoon verification is still unfinished, and
        /// asks the user whether to abandon it.
        /// </summary>
        public override void OnBackPressed()
        {
            // The dialog appears only when load verification is required, afternoon verification
            // is not waived, and check-in has not been verified yet; in every other case the back
            // press goes through normally.
            if (HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.AfternoonVerificationNotRequired && !TodaysRouteSettings.CheckInVerified)
            {
                // The last format argument names the morning settings when morning verification is
                // also required, and the general verification settings otherwise.
                AlertDialog.Builder alert = new AlertDialog.Builder(this)
                .SetMessage(GetString(Resource.String.ErrorOnlyPartiallyLoaded,
                    GetString(Resource.String.AfternoonLoadSettings),
                    GetString(HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.MorningLoadVerificationNotRequired ? Resource.String.MorningSettings : Resource.String.VerificationSettings)))
                .SetCancelable(true)
                .SetPositiveButton(Resource.String.Yes, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                {
                    // User has cancelled the afternoon route
                    SetResult(Result.Canceled);
                    // Calling the base back handler from the Yes button closes the activity with
                    // the Canceled result set on the line before.
                    base.OnBackPressed();
                }).SetNegativeButton(Resource.String.No, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) { })
                .SetCancelable(false);
                alert.Create().Show();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Sets up the button handlers and enabled states from the settings. Buttons that are
        /// disabled here never get a handler.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Creating the RMLive database early on a background thread gives it time to finish
            // before TransferRMLiveData needs it. That method waits at most about ten seconds for
            // the name.
            if (HandheldClassSettings.RMLiveModule && HandheldClassSettings.RMLiveTransferOfInventory)
            {
                new Thread(() =>
                {
                    rmliveDbName = RMLive.CreateDatabase(RMLiveDatabaseType.Inventory);
                }).Start();
            }

            SetContentView(Resource.Layout.AfternoonMenu);

            ImageButton driverBtn = FindViewById<ImageButton>(Resource.Id.afternoonDriverLoadBtn);
            driverBtn.Click += new EventHandler(btnDriverUnload_Click);

            ImageButton checkerBtn = FindViewById<ImageButton>(Resource.Id.afternoonCheckerLoadBtn);
            checkerBtn.Click += new EventHandler(btnCheckerUnload_Click);

            ImageButton verifyBtn = FindViewById<ImageButton>(Resource.Id.afternoonVerifyLoadBtn);
            verifyBtn.Click += new EventHandler(btnVerifyUnload_Click);

            // Invisible keeps the buttons' layout space, so the menu does not reflow when load
            // input is hidden.
            if (HandheldClassSettings.HideLoadInput)
            {
                driverBtn.Visibility = ViewStates.Invisible;
                checkerBtn.Visibility = ViewStates.Invisible;
                verifyBtn.Visibility = ViewStates.Invisible;
            }

            // After verification, only the driver and checker entry are locked. The verify button
            // stays usable, and VerifyUnload sends an already verified route straight to
            // MarkAsComplete.
            if (HandheldClassSettings.LockAfternoonLoadAfterVerification && TodaysRouteSettings.CheckInVerified)
            {
                driverBtn.Enabled = false;
                checkerBtn.Enabled = false;
            }

            ImageButton skipRemainingBtn = FindViewById<ImageButton>(Resource.Id.btnSkipRemainingStops);
            // No click handler is attached on a completed route, so the skip button stays inert.
            if (TodaysRouteSettings.Completed)
            {
                skipRemainingBtn.Enabled = false;
            }
            else
            {
                skipRemainingBtn.Click += new EventHandler(btnSkipRemainingStops_Click);
            }

            // The condition reduces to "verification not required, or afternoon verification
            // waived". In that case the checker button is removed from the layout (Gone overrides
            // any Invisible set above), and verification completes without signatures.
            if (!HandheldClassSettings.LoadVerificationRequired || (HandheldClassSettings.LoadVerificationRequired && HandheldClassSettings.AfternoonVerificationNotRequired))
            {
                // Uncheck the verifyUnload check if the afternoon load verification isn't required
                checkerBtn.Visibility = ViewStates.Gone;
                verifyUnload = false;
            }

            ImageButton driverCloseOutReports = FindViewById<ImageButton>(Resource.Id.afternoonDriverCloseoutReportsBtn);
            // The button is disabled only when both closeout reports are suppressed. If either one
            // is allowed, the click handler decides which one to show.
            if (HandheldClassSettings.DontPrintDayEndPayments && HandheldClassSettings.DontPrintStockSummary)
            {
                driverCloseOutReports.Enabled = false;
            }
            else
            {
                driverCloseOutReports.Click += btnDriverCloseoutReports_Click;
            }

            ImageButton vehicleInspection = FindViewById<ImageButton>(Resource.Id.afternoonVehicleInspectionBtn);
            vehicleInspection.Click += btnVehicleInspection_Click;

            ImageButton invoiceReconciliation = FindViewById<ImageButton>(Resource.Id.invoiceReconciliationBtn);
            if (HandheldClassSettings.DontPrintInvoiceReconciliation)
            {
                invoiceReconciliation.Enabled = false;
            }
            else
            {
                invoiceReconciliation.Click += btnInvoiceReconciliation_Click;
            }

            ImageButton salesDetailBtn = FindViewById<ImageButton>(Resource.Id.afternoonSalesDetailBtn);
            if (HandheldClassSettings.BlockSalesDetailReport)
            {
                salesDetailBtn.Enabled = false;
            }
            else
            {
                salesDetailBtn.Click += btnSalesDetail_Click;
            }

            Button viewRemainingStopsBtn = FindViewById<Button>(Resource.Id.afternoonViewRemainingStopsBtn);
            viewRemainingStopsBtn.Click += btnViewRemainingStops_Click;

            Button exitMenuBtn = FindViewById<Button>(Resource.Id.exitMenuBtn);
            // The exit button is disabled here and never gets a click handler in this class.
            exitMenuBtn.Enabled = false;
        }

        /// <summary>
        /// Asks for confirmation before opening the sales detail criteria. Yes marks the day-end
        /// reports as printed on the in-memory route settings.
        /// </summary>
        private void btnSalesDetail_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this)
            .SetMessage(Resource.String.SelectCriteriaForSalesDetailReport)
            .SetPositiveButton(Resource.String.Yes, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
            {
                TodaysRouteSettings.DayEndReportsPrinted = true;
                StartActivity(typeof(SalesDetailReportCriteriaActivity));
            }).SetNegativeButton(Resource.String.No, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) { });

            Dialog alertDialog = alert.Create();
            alertDialog.Show();
        }

        /// <summary>
        /// Opens the remaining-stops list only while the route has not been uploaded.
        /// </summary>
        private void btnViewRemainingStops_Click(object sender, EventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                StartActivity(typeof(ViewRemainingStopsActivity));
            }
        }

        /// <summary>
        /// Chooses whether the reconciliation includes future orders, based on which invoice types
        /// exist in the transaction database.
        /// </summary>
        private void btnInvoiceReconciliation_Click(object sender, EventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                // Decision table: future orders and sales both present means the user is asked;
                // only future orders means they are included; no future orders means they are
                // excluded. For example, one FutureOrder header and no Sales headers opens the
                // reconciliation with future orders on.
                if (TransactionDatabase.Table<TransactionInvoiceHeader>().Any(d => d.SaleType == TransactionType.FutureOrder))
                {
                    if (TransactionDatabase.Table<TransactionInvoiceHeader>().Any(d => d.SaleType == TransactionType.Sales))
                    {
                        AlertDialog.Builder alertDialogBuilder = new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.InvoiceReconciliationErrorMessage)
                        .SetPositiveButton(Resource.String.IncludeFutureOrders, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                        {
                            InvoiceReconciliation(true);
                        })
                        .SetNeutralButton(Resource.String.ExcludeFutureOrders, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                        {
                            InvoiceReconciliation(false);
                        })
                        .SetNegativeButton(Resource.String.Cancel, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) { });
                        // Cancel closes the dialog and does not open the reconciliation.
                        alertDialogBuilder.Create().Show();
                    }
                    else
                    {
                        InvoiceReconciliation(true);
                    }
                }
                else
                {
                    InvoiceReconciliation(false);
                }
            }
        }

        /// <summary>
        /// The FutureOrders extra is added only when true. The reconciliation screen therefore
        /// receives no extra at all for the exclude case.
        /// </summary>
        private void InvoiceReconciliation(bool showFutureOrders)
        {
            Intent intent = new Intent(this, typeof(InvoiceReconciliationActivity));
            if (showFutureOrders)
            {
                intent.PutExtra("FutureOrders", true);
            }
            StartActivity(intent);
        }

        /// <summary>
        /// Opens the end-of-day inspection. The inspection type is passed as its integer value
        /// because the intent extra holds an int.
        /// </summary>
        private void btnVehicleInspection_Click(object sender, EventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                Intent intent = new Intent(this, typeof(VehicleInspectionActivity));
                // The enum is converted to an int because the inspection screen reads the type
                // back as an int extra.
                intent.PutExtra("InspectionType", Convert.ToInt32(VehicleInspectionType.EndOfDay));
                StartActivity(intent);
            }
        }

        /// <summary>
        /// The unload and halfway-unload checks run first, and any error dialog they produce
        /// appears before the uploaded check is made. The report path then depends on which of the
        /// two report types is allowed.
        /// </summary>
        private void btnDriverCloseoutReports_Click(object sender, EventArgs e)
        {
            if (IsOkayToPrintClosoutReports())
            {
                if (!TodaysRouteSettings.Uploaded)
                {
                    // Only day-end payments allowed: the payments report opens in preview.
                    if (!HandheldClassSettings.DontPrintDayEndPayments && HandheldClassSettings.DontPrintStockSummary)
                    {
                        Intent paymentsIntent = new Intent(this, typeof(ReportPreviewActivity));
                        paymentsIntent.PutExtra("PreviewReport", ((int)ReportType.DayEndPayments));
                        StartActivity(paymentsIntent);
                    }
                    else if (HandheldClassSettings.DontPrintDayEndPayments && !HandheldClassSettings.DontPrintStockSummary)
                    {
                        // Go to LCRII reconciliation then continue with closing out the day...
                        if (HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect)
                        {
                            StartActivity(typeof(LCRIIReconciliationActivity));
                        }
                        else
                        {
                            Intent varianceIntent = new Intent(this, typeof(ReportPreviewActivity));
                            varianceIntent.PutExtra("PreviewReport", ((HandheldClassSettings.PerpetualInventoryModule ? (int)ReportType.PerpetualInventory : (int)ReportType.StockSummary)));
                            StartActivity(varianceIntent);
                        }
                    }
                    else
                    {
                        // Both reports allowed (OnCreate disables the button when neither is): a
                        // three-way dialog lets the user print both, view the variance-style
                        // report, or view payments.
                        AlertDialog.Builder alertDialogBuilder =  new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.SelectReportToPrint)
                        .SetCancelable(true)
                        .SetPositiveButton(Resource.String.DriverCloseoutReportDayEndPayments, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                        {
                            // The first choice prints the payments report directly instead of
                            // previewing it. It then either moves to LCRII reconciliation or
                            // prints the variance report, and it marks the day-end reports as
                            // printed.
                            TodaysRouteSettings.DayEndReportsPrinted = true;

                            PrintDayEndPaymentReport printDayEndPaymentReport = new PrintDayEndPaymentReport();
                            printDayEndPaymentReport.InitializePrint(this);

                            if (HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect)
                            {
                                // Go to LCRII reconciliation then continue with closing out the day...
                                StartActivity(typeof(LCRIIReconciliationActivity));
                            }
                            else
                            {
                                PrintVarianceReport printVarianceReport = new PrintVarianceReport();
                                printVarianceReport.InitializePrint(this);
                            }
                        })
                        .SetNeutralButton((HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect && !HandheldClassSettings.UseLCRIIDirectPrinter ? Resource.String.DriverCloseoutReportLCRIIDirect : (HandheldClassSettings.PerpetualInventoryModule ? Resource.String.DriverCloseoutReportPerpetualInventory : Resource.String.DriverCloseoutReportVariance)), delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                        {
                            if (HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect)
                            {
                                // Go to LCRII reconciliation then continue with closing out the day...
                                StartActivity(typeof(LCRIIReconciliationActivity));
                            }
                            else
                            {
                                Intent intent = new Intent(this, typeof(ReportPreviewActivity));
                                intent.PutExtra("PreviewReport", ((HandheldClassSettings.PerpetualInventoryModule ? (int)ReportType.PerpetualInventory : (int)ReportType.StockSummary)));
                                StartActivity(intent);
                            }
                        })
                        .SetNegativeButton(Resource.String.DriverCloseoutReportDayEnd, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                        {
                            // The negative button opens a day-end payments preview only. Unlike
                            // the first choice, it does not set the printed flag.
                            Intent intent = new Intent(this, typeof(ReportPreviewActivity));
                            intent.PutExtra("PreviewReport", ((int)ReportType.DayEndPayments));
                            StartActivity(intent);
                        });

                        Dialog alertDialog = alertDialogBuilder.Create();
                        alertDialog.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the general unload check passes and, if a halfway unload is
        /// forced before closeout, the checker unload has been done. Each failure shows its own
        /// dialog, and the method then returns false.
        /// </summary>
        private bool IsOkayToPrintClosoutReports()
        {
            bool okayToPrint = false;

            // The parameterless overload runs the mileage checks, so closeout reports require them
            // to pass.
            if (IsOkayToUnload())
            {
                if (HandheldClassSettings.ForceUnloadBeforePrintingVarianceReport && !TodaysRouteSettings.CheckerUnload)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.MustPerformHalfwayUnloadPriorToClosout)
                        .SetPositiveButton(Resource.String.Ok, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) {   });

                    alert.Create().Show();
                }
                else
                {
                    okayToPrint = true;
                }
            }

            return okayToPrint;
        }

        /// <summary>
        /// Asks for a skip reason in end-of-day mode. The result comes back to OnActivityResult
        /// under this button's id, and the chosen ProductID is passed on to SkipRemainingStops.
        /// </summary>
        private void btnSkipRemainingStops_Click(object sender, EventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                Intent intent = new Intent(this, typeof(ChooseSkipReasonActivity));
                intent.PutExtra("EndOfDay", true);
                StartActivityForResult(intent, Resource.Id.btnSkipRemainingStops);
            }
        }

        /// <summary>
        /// Opens truck bay entry for the given employee and load type, passing both enums as int
        /// extras. OnActivityResult calls this after a login or warehouse step.
        /// </summary>
        public void InputLoad(EmployeeType employeeType, TruckLoadType truckLoadType)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                Intent intent = new Intent(this, typeof(TruckBaysActivity));
                intent.PutExtra("EmployeeType", Convert.ToInt32(employeeType));
                intent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
                StartActivity(intent);
            }
        }

        /// <summary>
        /// The chosen warehouse returns under the selectWarehouse request code, where it is saved
        /// before driver load entry starts.
        /// </summary>
        private void SelectWarehouse(TruckLoadType truckLoadType)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                Intent intent = new Intent(this, typeof(ChooseWarehouseActivity));
                intent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
                StartActivityForResult(intent, Resource.Id.selectWarehouse);
            }
        }

        /// <summary>
        /// Only Ok results move the chain forward, so cancelling any step (login, warehouse, error
        /// screen, signature) stops the flow at that point.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    // A successful driver login leads to warehouse selection first when the branch
                    // requires it, and otherwise straight to driver load entry.
                    case Resource.Id.afternoonDriverLoadBtn:
                        if (BranchSettings.SelectWarehouseForLoads)
                        {
                            SelectWarehouse(TruckLoadType.Afternoon);
                        }
                        else
                        {
                            InputLoad(EmployeeType.Driver, TruckLoadType.Afternoon);
                        }
                        break;
                    case Resource.Id.afternoonCheckerLoadBtn:
                        InputLoad(EmployeeType.Checker, TruckLoadType.Afternoon);
                        break;
                    // A return from either verification error screen runs VerifyUnload again,
                    // which rescans every row from the beginning.
                    case Resource.Id.afternoonVerifyLoadBtn:
                        VerifyUnload();
                        break;
                    // The second signer is always the opposite of the first one chosen in
                    // CaptureSignatures: with the swap setting it is checker then driver, and
                    // without it driver then checker.
                    case ResourceIdGetSignature:
                        if (HandheldClassSettings.SwapOrderOfSignaturesOnLoadVerification)
                        {
                            GetSignature(EmployeeType.Driver, ResourceIdSignatureDone);
                        }
                        else
                        {
                            GetSignature(EmployeeType.Checker, ResourceIdSignatureDone);
                        }
                        break;
                    case ResourceIdSignatureDone:
                        MarkAsComplete();
                        break;
                    case Resource.Id.btnSkipRemainingStops:
                        // The reason's ProductID falls back to 0 when the extra is missing.
                        SkipRemainingStops(data.GetLongExtra("ProductID", 0));
                        break;
                    case Resource.Id.selectWarehouse:
                        // A missing result or an unknown warehouse id ends the flow here, without
                        // saving anything and without load entry.
                        if (data != null)
                        {
                            long warehouseID = data.GetLongExtra("WarehouseID", 0);
                            Warehouse warehouse = DataAccess.Database.Find<Warehouse>(warehouseID);
                            if (warehouse != null)
                            {
                                TodaysRouteSettings.AfternoonWarehouse = warehouse.WarehouseId;
                                // The route settings are saved before load entry, so the chosen
                                // afternoon warehouse is already stored when the truck bay screen
                                // opens.
                                DataAccess.Database.Update(TodaysRouteSettings);

                                InputLoad(EmployeeType.Driver, TruckLoadType.Afternoon);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the stop skipping on a worker thread and shows its progress in a horizontal dialog
        /// updated on the UI thread.
        /// </summary>
        private void SkipRemainingStops(long skipReasonProductID)
        {
            // Show a progress dialog...
            ProgressDialog dialog = new ProgressDialog(this);
            dialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
            dialog.SetCancelable(false);
            dialog.Indeterminate = false;
            // A Max of 0 marks that no total is known yet. The dialog is shown only once the first
            // callback value arrives.
            dialog.Max = 0;
            dialog.SetTitle(Resource.String.SkipRemainingStops);
            dialog.SetMessage(GetString(Resource.String.PleaseWait));

            new Thread(() =>
            {
                Invoice.SkipRemainingStops(this, skipReasonProductID,
                    value =>
                    {
                        this.RunOnUiThread(() =>
                        {
                            // The first reported value is taken as the total and later values as
                            // progress. For example, callbacks of 12, 1, 2 give a maximum of 12
                            // and then progress 1 and 2. A first value of 0 leaves Max at 0, so
                            // the next value is treated as the total instead.
                            if (dialog.Max == 0)
                            {
                                dialog.Max = value;
                                dialog.Show();
                            }
                            else
                            {
                                dialog.Progress = value;
                            }
                        });
                    });

                // Hiding is posted after SkipRemainingStops returns, so it runs after every
                // progress update already queued by that call.
                RunOnUiThread(() =>
                {
                    // Hide the progress dialog...
                    dialog.Hide();
                });
            }).Start();
        }

        /// <summary>
        /// Records the afternoon verification as done, saves the route, locks load entry if
        /// configured, and offers a load report.
        /// </summary>
        private void MarkAsComplete()
        {
            // Because we are using afternoon to end of the day, the verification must be completed prior to closing out the day,
            // thus, we'll mark this as the afternoons verification is completed
            TodaysRouteSettings.CheckInVerified = true;
            TodaysRouteSettings.CheckInTime = DateHelper.CurrentTime;
            // The check-in flag and time are saved at once, so a later VerifyUnload or back press
            // sees the verification as finished.
            DataAccess.Database.SaveItem<TodaysRoute>(TodaysRouteSettings);

            if (HandheldClassSettings.LockAfternoonLoadAfterVerification)
            {
                FindViewById<ImageButton>(Resource.Id.afternoonDriverLoadBtn).Enabled = false;   // <-- Disable the ability to perform an afternoon load once the load verification process is complete
                FindViewById<ImageButton>(Resource.Id.afternoonCheckerLoadBtn).Enabled = false;   // <-- Disable the ability to perform an afternoon load once the load verification process is complete
            }

            AlertDialog.Builder alert = new AlertDialog.Builder(this)
                .SetMessage(Resource.String.VerificationCompleteWouldYouLikeToPrintALoadReport)
                .SetPositiveButton(Resource.String.Yes, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
                {
                    // Print off a load report...
                    PrintLoadReport printLoadReport = new PrintLoadReport();
                    printLoadReport.ReportingType = PrintLoadReport.ReportType.AfternoonVerify;
                    printLoadReport.TruckLoadType = TruckLoadType.Afternoon;
                    // The number of printed copies comes from the verification report copies
                    // setting.
                    printLoadReport.PrintCopies = HandheldClassSettings.CopiesOfVerificationReport;
                    printLoadReport.InitializePrint(this);
                }).SetNegativeButton(Resource.String.No, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) { });
            Dialog alertDialog = alert.Create();
            alertDialog.Show();
        }

        /// <summary>
        /// Starts the signature chain with request code 1001. The first signer depends on the swap
        /// setting, and OnActivityResult picks the second.
        /// </summary>
        private void CaptureSignatures()
        {
            if (HandheldClassSettings.SwapOrderOfSignaturesOnLoadVerification)
            {
                GetSignature(EmployeeType.Checker, ResourceIdGetSignature);
            }
            else
            {
                GetSignature(EmployeeType.Driver, ResourceIdGetSignature);
            }
        }

        /// <summary>
        /// The request code passed in decides what OnActivityResult does when this signature
        /// returns: 1001 starts the next signature, and 1002 completes.
        /// </summary>
        private void GetSignature(EmployeeType employeeType, int resourceID)
        {
            Intent intent = new Intent(this, typeof(DriverCheckerSignatureCaptureActivity));
            intent.PutExtra("EmployeeType", Convert.ToInt32(employeeType));
            intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.Afternoon));
            StartActivityForResult(intent, resourceID);
        }

        /// <summary>
        /// The parameterless form does not ignore mileage checks. Only the driver unload button
        /// skips them.
        /// </summary>
        private bool IsOkayToUnload()
        {
            return IsOkayToUnload(false);
        }

        /// <summary>
        /// The ref check returns a string resource id in errorMessage. On failure that message is
        /// shown in an OK-only dialog, and the method returns false.
        /// </summary>
        private bool IsOkayToUnload(bool ignoreMileageChecks)
        {
            int errorMessage = 0;

            bool okayToUnload = IsOkayToUnload(ignoreMileageChecks, ref errorMessage);
            if (!okayToUnload)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this)
                                    .SetMessage(errorMessage)
                                    .SetPositiveButton(Resource.String.Ok, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) { });
                Dialog alertDialog = alert.Create();
                alertDialog.Show();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The driver path skips mileage checks, then requires a driver password. A successful
        /// login returns under this button's id.
        /// </summary>
        private void btnDriverUnload_Click(object sender, EventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                if (IsOkayToUnload(true))
                {
                    Intent intent = new Intent(this, typeof(LoginActivity));
                    intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Driver));
                    StartActivityForResult(intent, Resource.Id.afternoonDriverLoadBtn);
                }
            }
        }

        /// <summary>
        /// The checker path enforces the mileage checks and tells the login screen this is an
        /// afternoon unload.
        /// </summary>
        private void btnCheckerUnload_Click(object sender, EventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                if (IsOkayToUnload())
                {
                    Intent intent = new Intent(this, typeof(LoginActivity));
                    intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Checker));
                    intent.PutExtra("AfternoonUnload", true);
                    StartActivityForResult(intent, Resource.Id.afternoonCheckerLoadBtn);
                }
            }
        }

        /// <summary>
        /// When driver and checker entry is required first, both unload flags must be set.
        /// Otherwise an explanatory dialog is shown instead.
        /// </summary>
        private void btnVerifyUnload_Click(object sender, EventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                // The condition reduces to "entry not required, or both DriverUnload and
                // CheckerUnload set".
                if (!HandheldClassSettings.RequireEntryToDriverAndCheckerUnloadPriorToVerification ||
                    (HandheldClassSettings.RequireEntryToDriverAndCheckerUnloadPriorToVerification && TodaysRouteSettings.DriverUnload && TodaysRouteSettings.CheckerUnload))
                {
                    if (IsOkayToUnload())
                    {
                        // Yes and No both route to btnVerifyUnload_Confirm_Click, which acts only
                        // on the positive button.
                        AlertDialog.Builder alert = new AlertDialog.Builder(this)
                            .SetMessage(GetString(Resource.String.VerificationButtonClickedConfirmation, GetString(verifyUnload ? Resource.String.LoadVerificationSettings : Resource.String.Complete), GetString(Resource.String.AfternoonLoadSettings)))
                            .SetPositiveButton(Resource.String.Yes, btnVerifyUnload_Confirm_Click)
                            .SetNegativeButton(Resource.String.No, btnVerifyUnload_Confirm_Click);

                        Dialog alertDialog = alert.Create();
                        alertDialog.Show();
                    }
                }
                else
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this)
                        .SetMessage(GetString(Resource.String.YouMustEnterDriverAndCheckerPriorToVerification, GetString(Resource.String.AfternoonLoadSettings)))
                        .SetPositiveButton(Resource.String.Ok, (EventHandler<DialogClickEventArgs>)null);
                        
                    Dialog alertDialog = alert.Create();
                    alertDialog.Show();
                }
            }
        }

        /// <summary>
        /// The uploaded state is checked again, since the route could have been uploaded while the
        /// dialog was open.
        /// </summary>
        private void btnVerifyUnload_Confirm_Click(object sender, DialogClickEventArgs e)
        {
            if (!TodaysRouteSettings.Uploaded)
            {
                if (e.Which == (int)DialogButtonType.Positive)
                {
                    // When signatures will be needed, the unload check runs a second time and can
                    // show its error dialog. When verifyUnload is false, that second check is
                    // skipped.
                    if (!verifyUnload || IsOkayToUnload())
                    {
                        VerifyUnload();
                    }
                }
            }
        }
        
        /// <summary>
        /// Compares driver and checker counts for each afternoon truck inventory row. The first
        /// mismatch opens an error screen, whose Ok result reruns this method, and a full pass
        /// moves on to signatures or completion.
        /// </summary>
        private void VerifyUnload()
        {
            bool okayToComplete = true;

            Load load = new Load();
            try
            {
                // A route that is already verified only runs MarkAsComplete again, which re-offers
                // the load report and skips the count checks.
                if (TodaysRouteSettings.CheckInVerified)
                {
                    // If the load was verified, but the user got this far, simply skip
                    MarkAsComplete();
                }
                else
                {
                    List<TruckInventory> truckInventoryList = DataAccess.Database.Query<TruckInventory>("SELECT * FROM TruckInventory WHERE LoadType == ?", Convert.ToInt32(TruckLoadType.Afternoon));
                    foreach (var row in truckInventoryList)
                    {
                        // A row fails when the values Load.VerifyValues compares (checker and
                        // driver quantities plus broken quantities) do not agree. Only the first
                        // failing row is handled per pass.
                        if (!load.VerifyValues(row.QuantityChecker, row.QuantityDriver, row.BrokenQuantityChecker, row.BrokenQuantityDriver))
                        {
                            okayToComplete = false;
                            // The checker count does not equal the driver count, take the user to the load verification error page to edit the count
                            Intent intent = new Intent(this, typeof(TruckLoadVerificationErrorActivity));
                            intent.PutExtra("ProductID", row.ProductID);
                            intent.PutExtra("BayNumber", row.Bay);
                            intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.Afternoon));
                            StartActivityForResult(intent, Resource.Id.afternoonVerifyLoadBtn);
                            break;
                        }
                        else if (row.Product.RequireBatchNumber)
                        {
                            TransactionInventoryBatchCode batchCodeItem = DataAccess.TransactionDatabase.Table<TransactionInventoryBatchCode>()
                                .Where(d => (int)d.LoadType == (int)TruckLoadType.Afternoon &&
                                            d.ProductID == row.ProductID &&
                                            d.Bay == row.Bay &&
                                            d.Quantity != d.CheckerConfirmed).FirstOrDefault();
                            if (batchCodeItem != null)
                            {
                                okayToComplete = false;
                                // The checker count does not equal the driver count, take the user to the load verification error page to edit the count
                                Intent intent = new Intent(this, typeof(TruckLoadVerificationBatchErrorActivity));
                                intent.PutExtra("ProductID", row.ProductID);
                                // The quantity sent includes broken units. For example, 10 checked
                                // plus 2 broken gives 12.0.
                                intent.PutExtra("Quantity", Convert.ToDouble(row.QuantityChecker + row.BrokenQuantityChecker));
                                intent.PutExtra("TruckLoadType", (int)TruckLoadType.Afternoon);
                                intent.PutExtra("BayNumber", row.Bay);
                                intent.PutExtra("StartingQuantity", (double)row.QuantityStarting);
                                StartActivityForResult(intent, Resource.Id.afternoonVerifyLoadBtn);
                                break;
                            }
                        }
                    }
                    // Reached only if no row opened an error screen during the loop.
                    if (okayToComplete)
                    {
                        if (verifyUnload)
                        {
                            // Signature capture runs as separate activities, so the flag and the
                            // transfer below are done immediately, without waiting for the
                            // signatures.
                            CaptureSignatures();
                        }
                        else
                        {
                            MarkAsComplete();
                        }
                        TodaysRouteSettings.DriverUnload = true;

                        TransferRMLiveData();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception only gets logged as a crash report, and the verification flow
                // stops wherever it was.
                logging.Error(LoggingType.CrashReport, "Error in Verify Unload", ex, true);
            }
        }

        /// <summary>
        /// Used to transfer RMLive data from this device to RMLive
        /// </summary>
        public void TransferRMLiveData()
        {
            // Starting inventory is recalculated whenever inventory transfer is enabled, even if
            // no RMLive service is running.
            if (HandheldClassSettings.RMLiveTransferOfInventory)
            {
                // Calculate truck starting inventory
                TransactionTruckInventoryStatus.CalculateStartingInventory();

                if (MangoServices.Current.RMLiveService != null)
                {
                    logging.Debug(LoggingType.FullDebug, "AfternoonMenuActivity - Inside - TransferRMLiveData()");

                    // Blocks the calling thread in 20 ms steps, at most 500 times (about 10 s),
                    // until the background thread has set the database name. If the name is still
                    // empty after that, nothing is transferred.
                    for (int i = 0; this.rmliveDbName.Length == 0 && i < 500; i++)
                    {
                        Thread.Sleep(20);
                    }

                    if (rmliveDbName.Length > 0)
                    {
                        bool copied = false;
                        using (MangoDatabase rmliveDb = new MangoDatabase(rmliveDbName, MangoDatabase.DatabaseType.RMLive))
                        {
                            // Four kinds of data are written into the RMLive database before it is
                            // closed and renamed.
                            TransactionTruckInventoryStatus.PrepareDataForTransfer(rmliveDb);
                            TransactionTruckEquipmentStatus.PrepareDataForTransfer(rmliveDb);
                            TransactionTruckInventory.PrepareDataForTransfer(rmliveDb);
                            LoadOrderDetail.PrepareDataForTransfer(rmliveDb);

                            rmliveDb.Close();
                            // The rename result decides below whether the service is asked to
                            // process the database.
                            copied = MangoDatabase.RenameRMLiveDatabase(rmliveDb);
                        }

                        // The name is cleared before a fresh database is created in the
                        // background, so the next call waits for the new one and does not reuse
                        // the renamed one.
                        rmliveDbName = "";
                        new Thread(() =>
                        {
                            rmliveDbName = RMLive.CreateDatabase(RMLiveDatabaseType.Inventory);
                        }).Start();

                        // Database info copied to rmlive database, allow rmlive service to process database.
                        if (copied)
                        {
                            MangoServices.Current.RMLiveService.Process(true, false);
                        }
                    }
                }
                else if (HandheldClassSettings.RMLiveModule)
                {
                    // With the module on but no service instance, no transfer happens and only a
                    // debug line is logged.
                    logging.Debug(LoggingType.FullDebug, "AfternoonMenuActivity - ***POTENTIAL ISSUE*** - TransferRMLiveData()");
                }
            }
        }
    }
}
