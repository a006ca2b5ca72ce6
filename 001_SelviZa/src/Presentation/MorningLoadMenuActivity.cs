/*
 * Runs the morning truck-load screen. A driver or checker signs in and enters the load, and the
 * screen then checks entered quantities, batch scans, truck weight, deposit capacity and
 * equipment, collects two signatures, marks the route as checked out and offers to print the load
 * report. Button clicks start other activities with request codes, and OnActivityResult sends each
 * successful result to the next step, so verification is a chain of activities rather than one
 * call. The verifyLoad flags, set once in OnCreate, decide which checks run and whether the
 * checker button is shown. When RMLive inventory transfer is enabled, a background thread creates
 * a backup database and stores its name in rmliveDbName; TransferRMLiveData waits for that name,
 * copies pending transactions into the database and hands it to the RMLive service.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Utilities;
using SelviZa.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using Syncfusion.CalculateEngine;
using Android.Content;
using System.Linq.Expressions;
using Android.Runtime;
using System.Threading;
using Environment = System.Environment;

namespace SelviZa.Presentation
{
    /**
     * <summary>
     * Activity that manages morning load input and verification.
     * </summary>
     */
    [Activity(Label = "@string/MorningLoadMenuActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivityAttribute(TitleResourceId = Resource.String.MorningLoadMenuActivity)]
    public class MorningLoadMenuActivity : MangoMobileActivity
    {
        /// <summary>
        /// Different types of verification that can be performed.
        /// </summary>
        public enum VerificationType
        {
            /**
             * No verification required
             */
            None = 0,
            /**
             * Only product verification is required.
             */
            Products = 1,
            /**
             * Product and Equipment verification is required.
             */
            Equipment = 2,
        }
        #region Constants
        /// <summary>
        /// Shared logger for database and transaction errors in HasMorningLoadQuantity, VerifyLoad
        /// and TransferRMLiveData.
        /// </summary>
        private ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// Empty means no backup database is ready yet. A background thread writes this from
        /// OnCreate, and again after each transfer, and TransferRMLiveData polls it until it is
        /// non-empty.
        /// </summary>
        private String rmliveDbName = "";
        /// <summary>
        /// Request code for the first of the two signature captures; OnActivityResult answers it by
        /// starting the second capture.
        /// </summary>
        private const int ResourceIdGetSignature = 1001;                        //this only gets the initial request
        /// <summary>
        /// Request code for the second signature capture; a successful result leads to
        /// MarkAsComplete.
        /// </summary>
        private const int ResourceIdSignatureDone = 1002;                       //when done with signature it comes to this
        #endregion

        #region Properties
        /// <summary>
        /// Set only for the span of VerifyLoad and cleared in its finally block; while set,
        /// OnBackPressed shows a message instead of leaving.
        /// </summary>
        private bool inVerifyLoad;
        /// <summary>
        /// Set for the span of TransferRMLiveData and cleared in its finally block; while set,
        /// OnBackPressed shows a transfer-in-progress message.
        /// </summary>
        private bool loadTransferInProgress;
        ImageButton btnDriverLoad;
        ImageButton btnCheckerLoad;
        ImageButton btnVerifyLoad;
        ImageButton btnVehicleInspection;
        #endregion

        #region Events
        /// <summary>
        /// Bit flags built in OnCreate: 1 for product checks, 2 for equipment checks, 3 for both.
        /// VerifyLoad tests each bit separately, and a value of None means no checks and no
        /// signatures.
        /// </summary>
        VerificationType verifyLoad = VerificationType.None;
        /**
         * <summary>
         * Runs when activity is initially created.
         * </summary>
         */
        protected override void OnCreate(Bundle bundle)
        {
            // The base class runs first, before the layout is set and the buttons are looked up.
            base.OnCreate(bundle);

            // The backup database is created ahead of time so that TransferRMLiveData usually
            // finds rmliveDbName filled and does not have to wait.
            if (HandheldClassSettings.RMLiveModule && HandheldClassSettings.RMLiveTransferOfInventory)
            {
                // Runs off the UI thread; its only output is the rmliveDbName field, which is
                // assigned when CreateDatabase returns.
                new Thread(() =>
                {
                    // Generate RMLive inventory transaction backup database.
                    rmliveDbName = RMLive.CreateDatabase(RMLiveDatabaseType.Inventory);
                }).Start();
            }

            // SetContentView must come before every FindViewById call below, or the lookups find
            // no views.
            SetContentView(Resource.Layout.MorningLoadMenu);

            // Driver Load
            this.btnDriverLoad = FindViewById<ImageButton>(Resource.Id.imageButtonDriverLoad);
            // The driver and checker buttons only open a login check; the actual load entry starts
            // from OnActivityResult.
            this.btnDriverLoad.Click += btnDriverLoad_Click;

            // Checker Load
            this.btnCheckerLoad = FindViewById<ImageButton>(Resource.Id.imageButtonCheckerLoad);
            this.btnCheckerLoad.Click += btnCheckerLoad_Click;

            // Verify Load
            this.btnVerifyLoad = FindViewById<ImageButton>(Resource.Id.imageButtonVerifyLoad);
            this.btnVerifyLoad.Click += btnVerifyLoad_Click;

            // Hides the three load buttons but keeps their space in the layout. The checker button
            // can still be set to Gone further down, which also removes its space.
            if (HandheldClassSettings.HideLoadInput)
            {
                btnDriverLoad.Visibility = ViewStates.Invisible;
                btnCheckerLoad.Visibility = ViewStates.Invisible;
                btnVerifyLoad.Visibility = ViewStates.Invisible;
            }

            // Vehicle Inspection
            this.btnVehicleInspection = FindViewById<ImageButton>(Resource.Id.imageButtonVehicleInspection);
            // The inspection button is left visible even when load input is hidden.
            this.btnVehicleInspection.Click += btnVehicleInspection_Click;

            // These three status buttons are never enabled or handled anywhere in this activity.
            FindViewById<Button>(Resource.Id.buttonSavingChanges).Enabled = false;
            FindViewById<Button>(Resource.Id.buttonSentToCloud).Enabled = false;
            FindViewById<Button>(Resource.Id.buttonSavedChangesError).Enabled = false;

            //Set value of verifyLoad
            if (HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.MorningLoadVerificationNotRequired)
            {
                // Product checks are added only when verification is required and the morning
                // exemption is off. For example, required with no exemption gives 1, and adding
                // equipment then gives 3.
                verifyLoad = verifyLoad | VerificationType.Products;
            }

            if (HandheldClassSettings.EquipmentVerificationRequired)
            {
                // Equipment is ORed in on its own, so equipment-only routes get the value 2
                // without product checks.
                verifyLoad = verifyLoad | VerificationType.Equipment;
            }

            // With no verification of any kind there is no checker step, so the button is removed
            // from the layout entirely.
            if (VerificationType.None == verifyLoad)
            {
                btnCheckerLoad.Visibility = ViewStates.Gone;
            }

            // Lock morning loading if required
            CheckLockAfterVerification();
        }

        /// <summary>
        /// Call the ability to allow driver to complete the truck inspection report.
        /// </summary>
        private void btnVehicleInspection_Click(object sender, EventArgs e)
        {
            Intent inspectionIntent = new Intent(this, typeof(VehicleInspectionActivity));
            // The inspection type is passed as its integer value; the started activity returns no
            // result here.
            inspectionIntent.PutExtra("InspectionType", Convert.ToInt32(SelviZa.Data.Enum.VehicleInspectionType.FullPre));
            this.StartActivity(inspectionIntent);
        }
        /**
         * <summary>
         * Runs when the back button is pressed.
         * </summary>
         */
        public override void OnBackPressed()
        {
            // Leaving while a verification step or an inventory transfer is running is refused.
            // The dialog only informs the user and has no action.
            if (inVerifyLoad == true)
            {
                new AlertDialog.Builder(this)
                    .SetPositiveButton(Resource.String.Okay, (EventHandler<DialogClickEventArgs>)null)
                    .SetMessage(Resource.String.GettingReadyToAssignOrders)
                    .Create()
                    .Show();
            }
            else if (loadTransferInProgress == true)
            {
                new AlertDialog.Builder(this)
                    .SetPositiveButton(Resource.String.Okay, (EventHandler<DialogClickEventArgs>)null)
                    .SetMessage(Resource.String.TransferProcessing)
                    .Create()
                    .Show();
            }
            else if (TodaysRouteSettings.CheckOutVerified == false)
            {
                // The message is filled with the Load text and with Verify when product
                // verification applies, otherwise Close. The later SetCancelable(false) is the one
                // the dialog keeps, so the user must answer Yes or No.
                new AlertDialog.Builder(this)
                    .SetMessage(
                        GetString(
                            Resource.String.IfTheTruckLoadIsNotVerified,
                            GetString(Resource.String.Load),
                            GetString(HandheldClassSettings.LoadVerificationRequired == true && HandheldClassSettings.MorningLoadVerificationNotRequired == false ? Resource.String.Verify : Resource.String.Close)))
                    .SetCancelable(true)
                    .SetPositiveButton(
                        Resource.String.Yes,
                        (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) =>
                        {
                            // The result is set to Canceled before the base call finishes the
                            // activity, so the caller can tell that the load was left unverified.
                            SetResult(Result.Canceled);
                            base.OnBackPressed();
                        })
                    .SetNegativeButton(
                        Resource.String.No,
                        (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) => { })
                    .SetCancelable(false)
                    .Create()
                    .Show();
            }
            else
            {
                // Reached only when the load is already verified and nothing is running.
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// If LockMorningLoadAfterVerification is true and morning verification has been
        ///     completed then you can only verify and may not enter another load.
        /// </summary>
        private void CheckLockAfterVerification()
        {
            // Called from OnCreate and again from MarkAsComplete, so the lock takes effect as soon
            // as verification completes, without reopening the screen.
            if (HandheldClassSettings.LockMorningLoadAfterVerification == true &&
                TodaysRouteSettings.CheckOutVerified == true)
            {
                btnDriverLoad.Enabled = false;
                btnCheckerLoad.Enabled = false;
                btnVerifyLoad.SetImageResource(Resource.Drawable.btn_verify_print);
                // Replaces the verify handler with one that only offers a reprint. From now on the
                // button prints a single copy of the morning report and never repeats
                // verification.
                btnVerifyLoad.Click -= btnVerifyLoad_Click;
                btnVerifyLoad.Click += ((object sender, EventArgs args) => PrintLoad(true));
            }
        }

        /// <summary>
        /// Load user interface for inputing the load.
        /// </summary>
        public void InputLoad(EmployeeType employeeType, TruckLoadType truckLoadType)
        {
            // Both enums travel as integers; the truck bays screen is started without waiting for
            // a result.
            Intent inputLoadActivityIntent = new Intent(this, typeof(TruckBaysActivity));
            inputLoadActivityIntent.PutExtra("EmployeeType", Convert.ToInt32(employeeType));
            inputLoadActivityIntent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));

            StartActivity(inputLoadActivityIntent);
        }

        /// <summary>
        /// Used only for the driver when the branch requires a warehouse choice; the chosen
        /// warehouse comes back in OnActivityResult under the ChooseWarehouseActivity request code.
        /// </summary>
        private void SelectWarehouse(TruckLoadType truckLoadType)
        {
            Intent selectWarehouseActivityIntent = new Intent(this, typeof(ChooseWarehouseActivity));
            selectWarehouseActivityIntent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));

            this.StartActivityForResult(selectWarehouseActivityIntent, Resource.Id.ChooseWarehouseActivity);
        }

        /**
         * <summary>
         * Runs when an activity started with StartActivityForResult() completes.
         * </summary>
         * 
         * <param name='requestCode'>
         * Request code originally supplied to StartActivityForResult().
         * </param>
         * 
         * <param name='resultCode'>
         * Result of executing the activity.
         * </param>
         * 
         * <param name='data'>
         * Any additional data from the sub-activity.
         * </param>
         */
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Any result other than Ok, for example a cancelled login or signature, falls through
            // with no action, so the flow stops at that step.
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    // A successful driver login either opens warehouse selection or goes straight
                    // to driver load entry.
                    case Resource.Id.imageButtonDriverLoad:
                        if (BranchSettings.SelectWarehouseForLoads)
                        {
                            SelectWarehouse(TruckLoadType.Morning);
                        }
                        else
                        {
                            InputLoad(EmployeeType.Driver, TruckLoadType.Morning);
                        }
                        break;

                    case Resource.Id.imageButtonCheckerLoad:
                        // A successful checker login opens load entry as the checker.
                        InputLoad(EmployeeType.Checker, TruckLoadType.Morning);
                        break;

                    case Resource.Id.imageButtonEquipmentEntry:
                        // Reached after the equipment checker logs in from the prompt in
                        // VerifyLoad.
                        Intent equipmentLoadActivityIntent = new Intent(this, typeof(EquipmentLoadCheckerActivity));
                        equipmentLoadActivityIntent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.Morning));
                        StartActivity(equipmentLoadActivityIntent);
                        break;

                    case Resource.Id.imageButtonVerifyLoad:
                        // The load verification error screens use this request code too, so
                        // closing one with Ok runs the whole verification again.
                        VerifyLoad();
                        break;

                    case ResourceIdGetSignature:
                        // This second capture signs for whoever did not sign first: with the swap
                        // setting, the checker signed first and the driver signs now; without it,
                        // the driver signed first and the checker signs now.
                        if (HandheldClassSettings.SwapOrderOfSignaturesOnLoadVerification == true)
                        {
                            GetSignature(EmployeeType.Driver, ResourceIdSignatureDone);
                        }
                        else
                        {
                            GetSignature(EmployeeType.Checker, ResourceIdSignatureDone);
                        }
                        break;

                    case ResourceIdSignatureDone:
                        // Both signatures have been captured successfully, so the load is recorded
                        // as checked out.
                        MarkAsComplete();
                        break;

                    case Resource.Id.ChooseWarehouseActivity:
                        if (data != null)
                        {
                            // A missing extra gives 0; if no warehouse matches the ID, nothing is
                            // saved and load entry does not start.
                            long warehouseID = data.GetLongExtra("WarehouseID", 0);
                            Warehouse warehouse = DataAccess.Database.Find<Warehouse>(warehouseID);
                            if (warehouse != null)
                            {
                                // The chosen warehouse is stored on today's route before driver
                                // load entry begins.
                                TodaysRouteSettings.MorningWarehouse = warehouse.WarehouseId;
                                DataAccess.Database.Update(TodaysRouteSettings);

                                InputLoad(EmployeeType.Driver, TruckLoadType.Morning);
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Records the verified checkout and then locks the buttons and offers printing. The
        /// checkout time is saved before the print prompt so that the report includes it.
        /// </summary>
        private void MarkAsComplete()
        {
            //Load is verified
            //update morning load time before printing so it's included in print.
            TodaysRouteSettings.CheckOutVerified = true;
            // Overwrites any earlier checkout time; VerifyLoad calls this again for an already
            // verified load.
            TodaysRouteSettings.CheckOutTime = DateHelper.CurrentTime;
            DataAccess.Database.SaveItem(TodaysRouteSettings);
            // The load is complete, so the equipment loaded for it is on the truck.
            DataAccess.Database.Execute("UPDATE EquipmentLoad SET Status = ? WHERE Status = ? OR Status = ?", (int)EquipmentLoadStatus.OnTruck, (int)EquipmentLoadStatus.New, (int)EquipmentLoadStatus.Verified);

            // Reapplies the lock so that, when the lock setting is on, the verify button becomes a
            // reprint button right away.
            CheckLockAfterVerification();

            // The first print after verification uses the configured copy count, not the single
            // reprint copy.
            PrintLoad(false);
        }

        /// <summary>
        /// Asks before printing. Only after the user says Yes and the load report starts is the
        /// second question about printing the orders asked.
        /// </summary>
        private void PrintLoad(Boolean reprint)
        {
            String message = GetString(reprint ? Resource.String.OKToReprintMorningLoad : Resource.String.OKToPrintMorningLoad);

            var alertDialogBuilder = new AlertDialog.Builder(this)
                .SetMessage(message)
                .SetPositiveButton(
                    Resource.String.Yes,
                    (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) =>
                    {
                        PrintLoadReport printLoadDriverCheckerVerify = new PrintLoadReport();

                        printLoadDriverCheckerVerify.ReportingType = PrintLoadReport.ReportType.MorningVerify;
                        printLoadDriverCheckerVerify.TruckLoadType = TruckLoadType.Morning;
                        // A reprint prints one copy; a first print uses the number of copies set
                        // in the handheld settings.
                        printLoadDriverCheckerVerify.PrintCopies = reprint
                            ? 1
                            : HandheldClassSettings.CopiesOfLoadVerificationReport;

                        // The print is started before the order-sheet dialog is built and shown.
                        printLoadDriverCheckerVerify.InitializePrint(this);


                        // This nested prompt exists only inside the Yes branch, so declining the
                        // load report also skips the orders question.
                        AlertDialog.Builder orderSheetPrompt = new AlertDialog.Builder(this);
                        orderSheetPrompt
                            .SetMessage(Resource.String.DoYouWantToPrintOrders)
                            .SetPositiveButton(Resource.String.Yes,
                            (object alertDialogSender2, DialogClickEventArgs alertDialogEventArgs2) =>
                            {
                                var printCompleteLoadOrders = new PrintLoadOrdersReport();
                                printCompleteLoadOrders.InitializePrint(this);
                            })
                            .SetNegativeButton(Resource.String.No,
                            (object alertDialogSender2, DialogClickEventArgs alertDialogEventArgs2) => { });

                        Dialog okToPrintOrderSheet = orderSheetPrompt.Create();
                        okToPrintOrderSheet.Show();
                    })
                .SetNegativeButton(
                    Resource.String.No,
                    (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) => { });

            Dialog okToPrint = alertDialogBuilder.Create();
            okToPrint.Show();
        }
        /// <summary>
        /// Verify signature.
        /// </summary>
        private void CaptureSignatures()
        {
            // The swap setting reverses the order: the checker signs first instead of the driver.
            // OnActivityResult then asks for the other person's signature.
            if (HandheldClassSettings.SwapOrderOfSignaturesOnLoadVerification == true)
            {
                GetSignature(EmployeeType.Checker, ResourceIdGetSignature);
            }
            else
            {
                GetSignature(EmployeeType.Driver, ResourceIdGetSignature);
            }
        }
        /// <summary>
        /// Get signature.
        /// </summary>
        private void GetSignature(EmployeeType employeeType, int resourceID)
        {
            // Both signature steps use the same capture screen; only the employee type and the
            // request code differ.
            Intent driverSignatureIntent = new Intent(this, typeof(DriverCheckerSignatureCaptureActivity));
            driverSignatureIntent.PutExtra("EmployeeType", Convert.ToInt32(employeeType));
            driverSignatureIntent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.Morning));
            StartActivityForResult(driverSignatureIntent, resourceID);
        }

        /**
         * <summary>
         * Handles the click event of the Driver Load button on the user interface.
         * </summary>
         * 
         * <param name='sender'>
         * The object that generated the event.
         * </param>
         * 
         * <param name='e'>
         * The event that was generated.
         * </param>
         */
        private void btnDriverLoad_Click(object sender, EventArgs e)
        {
            // A driver password check comes first; a successful result under this request code
            // leads to driver load entry.
            Intent passwordCheckIntent = new Intent(this, typeof(LoginActivity));
            passwordCheckIntent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Driver));
            StartActivityForResult(passwordCheckIntent, Resource.Id.imageButtonDriverLoad);
        }

        /**
         * <summary>
         * Handles the click event of the Checker Load button on the user interface.
         * </summary>
         * 
         * <param name='sender'>
         * The object that generated the event.
         * </param>
         * 
         * <param name='e'>
         * The event that was generated.
         * </param>
         */
        private void btnCheckerLoad_Click(object sender, EventArgs e)
        {
            // A checker password check comes first; a successful result leads to checker load
            // entry.
            Intent passwordCheckIntent = new Intent(this, typeof(LoginActivity));
            passwordCheckIntent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Checker));
            StartActivityForResult(passwordCheckIntent, Resource.Id.imageButtonCheckerLoad);
        }

        /**
         * <summary>
         * Handles the click event of the Verify Load button on the user interface.
         * </summary>
         * 
         * <param name='sender'>
         * The object that generated the event.
         * </param>
         * 
         * <param name='e'>
         * The event that was generated.
         * </param>
         */
        private void btnVerifyLoad_Click(object sender, EventArgs e)
        {
            // Three gates run in order: morning driver quantities must exist when required; both
            // driver and checker entry must be done when required; then IsOkayToLoad must pass.
            // Each failed gate shows its own message and stops.
            if (HandheldClassSettings.RequireMorningLoadQuantity == false ||
                HasMorningLoadQuantity() == true)
            {
                // For example, a driver who has entered the load while the checker has not fails
                // this gate when the prior-entry setting is on.
                if (HandheldClassSettings.RequireEntryToDriverAndCheckerUnloadPriorToVerification == false ||
                    (TodaysRouteSettings.DriverLoad == true && TodaysRouteSettings.CheckerLoad == true))
                {
                    // IsOkayToLoad has already shown its own error dialog when it returns false.
                    if (IsOkayToLoad() == false)
                    {
                        return;
                    }

                    new AlertDialog.Builder(this)
                        .SetMessage(
                            GetString(
                                Resource.String.VerifyTruckLoad,
                                GetString(verifyLoad == VerificationType.None
                                    ? Resource.String.Product
                                    : Resource.String.Equipment),
                                GetString(Resource.String.Load)))
                        .SetPositiveButton(Resource.String.Yes, btnVerifyLoad_Confirm_Click)
                        .SetNegativeButton(Resource.String.No, btnVerifyLoad_Confirm_Click)
                        .Create()
                        .Show();
                }
                else
                {
                    new AlertDialog.Builder(this)
                        .SetMessage(GetString(Resource.String.DriverAndCheckerDidNotAccurately, GetString(Resource.String.Load)))
                        .SetPositiveButton(Resource.String.Okay, (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) => { })
                        .Create()
                        .Show();
                }
            }
            else
            {
                new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.MorningLoadIsRequiredToVerify)
                    .SetPositiveButton(Resource.String.Okay, (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) => { })
                    .Create()
                    .Show();
            }
        }

        /// <summary>
        /// True only when at least one morning TruckInventory row has a nonzero driver quantity. A
        /// database error is logged and counts as false, so the verify button then shows the
        /// load-required message.
        /// </summary>
        private Boolean HasMorningLoadQuantity()
        {
            Boolean hasMorningLoadQuantities = false;

            try
            {
                hasMorningLoadQuantities = DataAccess.Database.Table<TruckInventory>().Count(
                      d => (int)d.LoadType == (int)TruckLoadType.Morning &&
                      d.QuantityDriver != (decimal)0.0) > 0;

            }
            catch (Exception ex)
            {
                logging.Error(LoggingType.Database, "error determining load quantities", ex, true);
            }

            return hasMorningLoadQuantities;
        }

        private Boolean IsOkayToLoad()
        {
            var errorMessage = string.Empty;

            // The check is made for the morning load form; when it fails, the text left in
            // errorMessage is shown and verification does not start.
            if (!IsOkayToStartRoute(ref errorMessage, MangoMobileForm.MorningLoad))
            {
                var alertDialogBuilder = new AlertDialog.Builder(this)
                    .SetMessage(errorMessage)
                    .SetPositiveButton(Resource.String.Okay, (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) => { });

                var dupDialog = alertDialogBuilder.Create();
                dupDialog.Show();

                return false;
            }

            return true;
        }

        /**
         * <summary>
         * Current load can be verified.
         * </summary>
         * 
         * <param name='sender'>
         * The object that generated the event.
         * </param>
         * 
         * <param name='e'>
         * The event that was generated.
         * </param>
         */
        private void btnVerifyLoad_Confirm_Click(object sender, DialogClickEventArgs e)
        {
            // The No button reaches this handler too and is ignored.
            if (e.Which == (int)DialogButtonType.Positive)
            {
                VerifyLoad();
            }
        }

        /**
         * <summary>
         * Actually verifies the load and related steps like collecting signatures.
         * </summary>
         */
        private void VerifyLoad()
        {
            // Cleared in finally on every path, including exceptions.
            inVerifyLoad = true;
            var isOverLoaded = false;
            // Stays true unless the overload check runs. That check sets it false and sets it back
            // to true only when the route's truck record is found, so a missing truck leads to the
            // generic invalid-load message.
            var loadOverageInvalid = true;
            var hasTareWeightInvalid = true;
            var overageMessage = "";

            try
            {
                // An already verified load skips every check and goes straight to completion,
                // which saves a new checkout time and offers printing again.
                if (TodaysRouteSettings.CheckOutVerified)
                    MarkAsComplete();
                else
                {
                    // Any failed step sets this to false. Later steps test it, so the first
                    // failure stops the remaining checks and the signatures.
                    bool loadIsVerified = true;

                    // Have all quantities been entered and the load is verified correctly according to the checker.
                    if ((verifyLoad & VerificationType.Products) == VerificationType.Products)
                    {
                        Load ldVerify = new Load();
                        // All morning rows are loaded once and reused for the batch total and
                        // weight calculations below.
                        List<TruckInventory> truckInventoryList = DataAccess.Database.Query<TruckInventory>(
                            $"SELECT * FROM {nameof(TruckInventory)} WHERE LoadType == ?", (int)TruckLoadType.Morning);
                        foreach (TruckInventory row in truckInventoryList)
                        {
                            // Stops at the first row whose driver and checker counts fail
                            // VerifyValues. The error screen for that product and bay returns
                            // under the verify request code, so an Ok result reruns VerifyLoad
                            // from the start.
                            if (!ldVerify.VerifyValues(row.QuantityChecker, row.QuantityDriver, row.BrokenQuantityChecker, row.BrokenQuantityDriver))
                            {
                                Intent errorIntent = new Intent(this, typeof(TruckLoadVerificationErrorActivity));

                                errorIntent.PutExtra("ProductID", row.ProductID);
                                errorIntent.PutExtra("BayNumber", row.Bay);
                                errorIntent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.Morning));

                                StartActivityForResult(errorIntent, Resource.Id.imageButtonVerifyLoad);
                                loadIsVerified = false;
                                break;
                            }

                            // If this item requires a batch code, verify required scans in each bay is equal to driver total bay quantity.
                            if (row.Product.RequireBatchNumber)
                            {
                                // True when any morning batch record for this product and bay has
                                // a quantity that differs from the checker-confirmed amount; for
                                // example, 12 scanned but 10 confirmed.
                                bool showCheckerError =
                                    DataAccess.TransactionDatabase.Table<TransactionInventoryBatchCode>()
                                        .Any(d => 
                                                  d.LoadType == TruckLoadType.Morning &&
                                                  d.ProductID == row.ProductID &&
                                                  d.Bay == row.Bay &&
                                                  d.Quantity != d.CheckerConfirmed
                                        );

                                if (showCheckerError)
                                {
                                    Intent errorIntent = new Intent(this, typeof(TruckLoadVerificationBatchErrorActivity));

                                    errorIntent.PutExtra("ProductID", row.ProductID);
                                    errorIntent.PutExtra("Quantity", Convert.ToDouble(row.QuantityChecker));
                                    errorIntent.PutExtra(nameof(TruckLoadType), (int) TruckLoadType.Morning);
                                    errorIntent.PutExtra(nameof(LoadOrderDetail.BayNumber), row.Bay);
                                    errorIntent.PutExtra(nameof(Equipment.StartingQuantity), (double) row.QuantityStarting);

                                    // Like the count error, this screen returns under the verify
                                    // request code, so verification restarts after an Ok result.
                                    StartActivityForResult(errorIntent, Resource.Id.imageButtonVerifyLoad);
                                    loadIsVerified = false;
                                    break;
                                }
                            }
                        }

                        // Make sure driver and checker scans match.
                        if (loadIsVerified)
                        {
                            // When batch numbers are kept per truck rather than per product, the
                            // scan totals are not compared here.
                            if (HandheldClassSettings.TruckLevelBatchNumbers == false)
                            {
                                var truckBatchProducts = truckInventoryList
                                .Where(d => d.Product.RequireBatchNumber)
                                .Select(d => d.ProductID)
                                .Distinct()
                                .ToList();

                                // Every batch product is checked before the flag is tested, and
                                // any number of mismatches leads to a single
                                // ProductionBatchActivity start.
                                truckBatchProducts.ForEach(productID =>
                                {
                                    var batchedProductQuantity = DataAccess.TransactionDatabase
                                        .Table<TransactionInventoryBatchCode>()
                                        .Where(d => d.ProductID == productID
                                            && d.LoadType == TruckLoadType.Morning

                                        )
                                        .ToList()
                                        .Sum(d => d.Quantity);

                                    // Starting plus driver quantity, summed over all bays. For
                                    // example, starting 5 with driver 20 in bay 1 and driver 10 in
                                    // bay 2 gives 35, so batch records that add up to 30 mark the
                                    // load unverified.
                                    var truckProductQuantity = truckInventoryList
                                        .Where(d => d.ProductID == productID)
                                        .Sum(d => d.QuantityStarting + d.QuantityDriver);

                                    if (batchedProductQuantity != truckProductQuantity)
                                    {
                                        loadIsVerified = false;
                                    }
                                    
                                });
                            

                                if (loadIsVerified == false)
                                {
                                    // Started without a result code, so returning from it does not
                                    // rerun verification; the user taps verify again.
                                    Intent intentForProduc = new Intent(this, typeof(ProductionBatchActivity));
                                    intentForProduc.PutExtra("LoadType", ((int)TruckLoadType.Morning));
                                    StartActivity(intentForProduc);
                                }
                            }
                        }

                        // Compare truck capacity and load quantity.
                        if (loadIsVerified && HandheldClassSettings.OverloadWarning)
                        {
                            // Reset to false so that only a truck record found for the route
                            // counts as a completed overload check.
                            loadOverageInvalid = false;

                            if (TodaysRouteSettings.TruckID.HasValue)
                            {
                                var truck = DataAccess.Database.Table<Truck>().Where(d => d.ID == TodaysRouteSettings.TruckID.Value).FirstOrDefault();
                                if (truck != null)
                                {
                                    loadOverageInvalid = true;

                                    var truckClass = DataAccess.Database.Table<TruckClass>().Where(d => d.ID == truck.TruckClassID).FirstOrDefault();
                                    if (truckClass != null)
                                    {
                                        // Driver quantity times unit weight, summed. For example,
                                        // 40 units at 25 lb plus 100 units at 2 lb gives 1,200 lb,
                                        // which exceeds a class useful load of 1,000 and adds the
                                        // weight line.
                                        var usefulLoad = truckInventoryList
                                            .Sum(d => d.Product.WeightPerUnit * d.QuantityDriver);

                                        // Counts driver units of products that have a positive
                                        // deposit type; this count is compared with the truck's
                                        // Capacity.
                                        var depositInventory = truckInventoryList
                                            .Where(d => d.Product.DepositTypeID != null && d.Product.DepositTypeID > 0)
                                            .Sum(d => d.QuantityDriver);

                                        // Usefull Load weight/quantities are in pounds
                                        // TruckClass "useful_load" in pounds.
                                        isOverLoaded = (truckClass.UsefulLoad > 0 && usefulLoad > truckClass.UsefulLoad);
    

                                        // A limit of zero or less turns the weight check off. The
                                        // header text is added only once, before the first
                                        // overload line.
                                        if (truckClass.UsefulLoad > 0 && usefulLoad > truckClass.UsefulLoad)
                                        {
                                            if (overageMessage.Length == 0)
                                            {
                                                isOverLoaded = true;
                                                overageMessage = GetString(Resource.String.TheFollowingOverloadConditionsExist);
                                            }

                                            overageMessage = overageMessage + Environment.NewLine + String.Format(GetString(Resource.String.TruckClassWeightOverload), truckClass.UsefulLoad, usefulLoad);
                                        }
    
                                        // For example, a capacity of 300 with 350 deposit units
                                        // adds the deposit line, either after the weight line or
                                        // as the first line after the header.
                                        if (truck.Capacity > 0 && depositInventory > truck.Capacity)
                                        {
                                            if (overageMessage.Length == 0)
                                            {
                                                isOverLoaded = true;
                                                overageMessage = GetString(Resource.String.TheFollowingOverloadConditionsExist);
                                            }

                                            overageMessage = overageMessage + Environment.NewLine + String.Format(GetString(Resource.String.TruckClassBottleDepositOverload), truck.Capacity, depositInventory);
                                        }
                                    }
                                }
                            }

                            // Truck found and within limits gives true; over a limit gives false
                            // with overageMessage filled; no truck found gives false, and the else
                            // branch below shows LoadIsInvalid. A missing truck class skips the
                            // limits and counts as within them.
                            loadIsVerified = loadOverageInvalid ? !isOverLoaded : false;

                        }

                    }

                    // All quantities generated and verfied, move onto other validation steps.
                    if (loadOverageInvalid == true && isOverLoaded == false)
                    {
                        // Make sure equipment checker has been verified, if applicable.
                        if (loadIsVerified && (verifyLoad & VerificationType.Equipment) == VerificationType.Equipment)
                        {
                            // Check that the equipment checker has validated the quantities.
                            if (DataAccess.Database.Table<EquipmentLoad>().Where(row => row.Checker == false).Count() > 0)
                            {
                                // The load cannot be completed until every equipment row has been
                                // checked; the Okay button starts a checker login, which
                                // OnActivityResult follows with equipment entry.
                                new AlertDialog.Builder(this)
                                    .SetMessage(Resource.String.EquipmentCheckerMustVerifyEquipmentLoad)
                                    .SetPositiveButton(Resource.String.Okay, (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs) =>
                                    {
                                        // Switch to equipment checker account to verify.
                                        Intent passwordCheckIntent = new Intent(this, typeof(LoginActivity));
                                        passwordCheckIntent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Checker));
                                        StartActivityForResult(passwordCheckIntent, Resource.Id.imageButtonEquipmentEntry);
                                    })
                                    .Create()
                                    .Show();

                                // Blocks completion and signatures; verification has to be run
                                // again after the equipment check.
                                loadIsVerified = false;
                            }
                        }

                        if (loadIsVerified == true)
                        {
                            // With no verification configured there are no signatures, so
                            // completion and printing happen at once.
                            if (verifyLoad == VerificationType.None)    // no LoadVerificationRequired & no EquipmentVerificationRequired
                            {
                                MarkAsComplete();
                            }
                            else
                            {
                                // Starts the first of two signature screens; MarkAsComplete runs
                                // only after both return Ok.
                                CaptureSignatures();
                            }

                            // Transfer inventory adjustment data to RMLive.
                            if (HandheldClassSettings.RMLiveModule && HandheldClassSettings.RMLiveTransferOfInventory)
                            {
                                // Runs right after the signature screen or print prompt has been
                                // started, without waiting for it to finish. The wait for the
                                // backup name can hold this thread for about ten seconds.
                                TransferRMLiveData(false, 0);
                            }
                        }
                    }
                    else
                    {
                        // loadOverageInvalid is false only when the overload check ran without
                        // finding a truck, which gives the generic text; otherwise the collected
                        // overload lines are shown.
                        var message = loadOverageInvalid ? overageMessage : GetString(Resource.String.LoadIsInvalid);

                        new AlertDialog.Builder(this)
                            .SetMessage(message)
                            .SetPositiveButton(Resource.String.Okay, (EventHandler<DialogClickEventArgs>)null)
                            .Create()
                            .Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not shown, and the finally block still clears
                // inVerifyLoad.
                logging.Error(LoggingType.Transaction, "MorningLoadMenuActivity - ***VERIFY ISSUE***", ex, true);
            }
            finally
            {
                inVerifyLoad = false;
            }
        }

        /// <summary>
        /// Copies pending morning inventory, equipment and order-detail transactions into the
        /// prepared RMLive backup database. If the backup holds any rows it is renamed and sent for
        /// processing; otherwise it is deleted. A new backup is then started for the next call.
        /// hadError and counter are used only by its own retry.
        /// </summary>
        public void TransferRMLiveData(Boolean hadError = false, int counter = 0)
        {
            // Every call, including each retry, clears this flag again in its own finally block.
            loadTransferInProgress = true;

            // Start transfer.
            try
            {
                if (!hadError)
                {
                    // Retries skip this so that starting inventory is calculated only once per
                    // transfer.
                    TransactionTruckInventoryStatus.CalculateStartingInventory();
                }

                // With no RMLive service nothing is transferred, and the backup name is kept for a
                // later call.
                if (MangoServices.Current.RMLiveService != null)
                {
                    logging.Debug(LoggingType.Database, "MorningLoadMenuActivity - Inside - TransferRMLiveData()", true);

                    // Wait for backup to be created.
                    for (var timer = 0; rmliveDbName.Length == 0 && timer < 500; timer++)
                    {
                        // Polls every 20 ms for at most 500 rounds, about ten seconds. If the name
                        // is still empty, the transfer is skipped.
                        Thread.Sleep(20);
                    }

                    // Transfer inventory adjustments to backup database.
                    if (rmliveDbName.Length > 0)
                    {
                        Boolean loadTransactionsAvailable = false;

                        // Open data for RMLive transaction data.
                        using (MangoDatabase transactionDatabase = new MangoDatabase(rmliveDbName, MangoDatabase.DatabaseType.RMLive))
                        {
                            try
                            {
                                // A read used only as a probe to see whether the backup database
                                // can be used yet; the rows are not used.
                                List<TransactionTruckEquipmentStatus> data = transactionDatabase.Table<TransactionTruckEquipmentStatus>().ToList();
                            }
                            catch (Exception)
                            {
                                Thread.Sleep(500);
                                // Up to ten retries, each after a 500 ms pause. Returning here
                                // disposes this connection before the retry opens a new one. After
                                // the tenth failure, execution continues into the preparation
                                // below.
                                if (counter < 10)
                                {
                                    logging.Debug(LoggingType.Database, "TransferRMLiveData - *** HERE'S AN ISSUE 1 *** ", true);
                                    counter++;
                                    TransferRMLiveData(true, counter);
                                    return;
                                }
                            }

                            try
                            {
                                // Save inventory transactions in RMLive backup.
                                if (HandheldClassSettings.RMLiveTransferOfInventory)
                                {
                                    // Each table is copied into the backup in this order; a
                                    // failure in any of them ends the transfer.
                                    TransactionTruckInventoryStatus.PrepareDataForTransfer(transactionDatabase);
                                    TransactionTruckEquipmentStatus.PrepareDataForTransfer(transactionDatabase);
                                    TransactionTruckInventory.PrepareDataForTransfer(transactionDatabase);
                                    LoadOrderDetail.PrepareDataForTransfer(transactionDatabase);
                                }
                            }
                            catch (Exception)
                            {
                                logging.Debug(LoggingType.Database, "TransferRMLiveData - *** HERE'S AN ISSUE 2 *** ", true);
                                // Returning here skips creating a new backup, so rmliveDbName
                                // keeps this database's name for the next transfer.
                                return;
                            }

                            // Save equipment verification transaction in RMLive backup.
                            List<TransactionEquipmentLoad> equipmentLoads =
                                DataAccess.Database.Query<TransactionEquipmentLoad>("SELECT * FROM EquipmentLoad WHERE NOT Transferred");
                            // Only untransferred equipment rows with Verified status are copied.
                            equipmentLoads.RemoveAll(find => !find.Status.Equals(EquipmentLoadStatus.Verified));
                            transactionDatabase.InsertAll(equipmentLoads);

                            // Commit any changes.
                            if (transactionDatabase.Table<TransactionTruckInventory>().Count() > 0 ||
                                transactionDatabase.Table<TransactionTruckEquipmentStatus>().Count() > 0 ||
                                transactionDatabase.Table<TransactionTruckInventoryStatus>().Count() > 0 ||
                                transactionDatabase.Table<TransactionEquipmentLoad>().Count() > 0 ||
                                transactionDatabase.Table<LoadOrderDetail>().Count() > 0)
                            {
                                // The database is closed before it is renamed. The rename's result
                                // decides both the Transferred marking and the request to process
                                // the backup.
                                transactionDatabase.Close();
                                loadTransactionsAvailable = MangoDatabase.RenameRMLiveDatabase(transactionDatabase);

                                if (loadTransactionsAvailable)
                                {
                                    // Marks the same Verified, untransferred rows as transferred,
                                    // so the next transfer's NOT Transferred query skips them.
                                    List<EquipmentLoad> equipmentLoadsTransferred = DataAccess.Database.Table<EquipmentLoad>().Where(find =>
                                        find.Status.Equals(EquipmentLoadStatus.Verified) &&
                                        find.Transferred.Equals(false)).ToList();
                                    equipmentLoadsTransferred.ForEach(d => d.Transferred = true);
                                    DataAccess.Database.UpdateAll(equipmentLoadsTransferred);
                                }
                            }
                            else
                            {
                                // Nothing transferred, delete the backup.
                                transactionDatabase.Close();
                                // A backup with no rows in any of the five tables is not kept.
                                MangoDatabase.DeleteRMLiveDatabase(transactionDatabase);
                            }
                        }

                        // Create another backup of transactions.
                        rmliveDbName = "";
                        // The name is cleared first so the next transfer waits until this new
                        // backup has been created.
                        new Thread(() =>
                        {
                            rmliveDbName = RMLive.CreateDatabase(RMLiveDatabaseType.Inventory);
                        }).Start();

                        // Process backups.
                        if (loadTransactionsAvailable)
                        {
                            // Processing is requested only when the renamed backup holds data.
                            MangoServices.Current.RMLiveService.Process(true);
                        }
                    }
                }
                else if (HandheldClassSettings.RMLiveModule)
                {
                    // The module is on but no service is available, so only a debug line records
                    // that no transfer took place.
                    logging.Debug(LoggingType.Database, "MorningLoadMenuActivity - ***POTENTIAL ISSUE*** - TransferRMLiveData()", true);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged; the finally block still clears the in-progress
                // flag.
                logging.Error(LoggingType.Database, "MorningLoadMenuActivity - ***XFER ISSUE*** - TransferRMLiveData()", ex, true);
            }
            finally
            {
                loadTransferInProgress = false;
            }
        }

        #endregion
    }
}
