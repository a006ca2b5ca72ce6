/*
 * Runs the reload menu for one truck reload, either at the warehouse (no truck number passed) or
 * truck to truck, working on a single TruckInventoryReload record whose ID arrives in the starting
 * intent. Driver and checker buttons send the user through LoginActivity. OnActivityResult then
 * stamps initials and times on the record, optionally asks for a warehouse, and opens the bay
 * screen where quantities are counted. The verify buttons compare checker and driver counts line
 * by line, reopening the error screen until every line matches, then collect two signatures or go
 * straight to MarkAsComplete, which flags the record as verified in or out and offers a printed
 * report. Finished verification also hands inventory data to RMLive through a database file that a
 * background thread prepares, while truckLoadType, employeeType and truckInventoryReloadID carry
 * state between the chained activity results.
 */
namespace SelviZa.Presentation
{
    using System;
    using System.Linq;
    using System.Threading;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Widget;
    using Common.BusinessLayer;
    using Common.BusinessLayer.Interface;
    using Common.DataLayer.Data;
    using Common.DataLayer.Utility;
    using static Common.DataLayer.Utility.DataAccess;
    using Common.Utilities;
    using Data.Enum;
    using Utilities;

    /// <summary>
    /// Each step ends by starting another activity and resumes in OnActivityResult, so nothing
    /// survives on the call stack between steps; the fields below hold what the next step needs.
    /// </summary>
    [Activity(Label = "@string/TruckReloadWarehouseMenu", ScreenOrientation = ScreenOrientation.Landscape)]
    public class TruckReloadWarehouseMenu : MangoMobileActivity
    {
        /// <summary>
        /// Request codes for the first and second signature captures, handled in OnActivityResult
        /// next to the Resource.Id values that the other steps use as request codes.
        /// </summary>
        private const int ResourceIdGetSignature = 1001;
        private const int ResourceIdSignatureDone = 1002;

        /// <summary>
        /// Used only by TransferRMLiveData to log its progress.
        /// </summary>
        private ILogging logging = Common.BusinessLayer.Interface.Logging.SetupLogging();
        /// <summary>
        /// Read from the intent with 0 as the default, which the verify and complete paths treat as
        /// not set. The driver check-in result and SetWarehouseAndGetBay overwrite it after saving
        /// the record.
        /// </summary>
        private long truckInventoryReloadID;
        /// <summary>
        /// Null or empty means a warehouse reload (see IsWarehouse); otherwise it is the truck
        /// number shown on the button labels.
        /// </summary>
        private string truckNumber = "";
        /// <summary>
        /// Role of whoever last logged in through a check-in or check-out button; GetBay passes it
        /// on to the bay screen.
        /// </summary>
        private EmployeeType employeeType;
        /// <summary>
        /// Direction of the current step. Login results set it, and CaptureSignatures sets it
        /// before the signature activities. SetWarehouseAndGetBay, GetBay and the final signature
        /// result read it, so it must be set before any of those run.
        /// </summary>
        private TruckLoadType truckLoadType = TruckLoadType.CheckIn;
        private bool newReload;
        /// <summary>
        /// Written by a background thread once the RMLive database exists and empty while none is
        /// ready; TransferRMLiveData polls it and clears it after each transfer.
        /// </summary>
        private string rmliveDbName = string.Empty;

        public override void OnBackPressed()
        {
            // Leaving needs confirmation only when reload verification is required and this reload
            // is not yet verified both in and out; in every other case the back press goes through
            // at once.
            if (HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.ReloadVerificationNotRequired)
            {
                // If the load verification is not complete
                var truckInventoryReload = DataAccess.Database.Table<TruckInventoryReload>().FirstOrDefault(d => d.ID == truckInventoryReloadID && (d.VerifiedIn == false || d.VerifiedOut == false));
                // A record is found when either flag is still false, so a reload verified in but
                // not out still triggers the prompt; a zero or unknown ID finds nothing and lets
                // the user leave. The message names the in-to-truck step unless morning
                // verification is switched off, in which case it names the out-of-truck step.
                if (truckInventoryReload != null)
                {
                    // Check to see if the user wants to exit without completing the verification
                    new AlertDialog.Builder(this).SetMessage(GetString(Resource.String.VerificationNotComplete, GetString(HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.MorningLoadVerificationNotRequired ? Resource.String.InToTruckVerification : Resource.String.OutOfTruckVerification))).SetPositiveButton(Resource.String.Exit, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        // Exit returns Canceled to the caller before closing. Cancel keeps the
                        // screen open, and SetCancelable(false) rules out dismissing the dialog
                        // any other way.
                        SetResult(Result.Canceled);
                        base.OnBackPressed();
                    }).SetNegativeButton(Resource.String.Cancel, (alertDialogSender, alertDialogEventArgs) => { }).SetCancelable(false).Create().Show();
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Need to create a separate database for RMLive when module is turned on and we are transferring data
            if (HandheldClassSettings.RMLiveModule && HandheldClassSettings.RMLiveTransferOfInventory)
            {
                // The database is created off the UI thread. The thread only assigns rmliveDbName
                // when it is done, and TransferRMLiveData waits on that field rather than joining
                // the thread.
                var thread = new Thread(new ThreadStart(() => rmliveDbName = RMLive.CreateDatabase(RMLiveDatabaseType.Inventory)));
                thread.Start();
            }
            SetContentView(Resource.Layout.TruckReloadMenu);

            // 0 when the extra is missing; the verify buttons and MarkAsComplete then show
            // ReloadIDNotSet instead of working.
            truckInventoryReloadID = Intent.GetLongExtra("TruckInventoryReloadID", 0);
            // Null when the extra is absent, which IsWarehouse treats the same as empty.
            truckNumber = Intent.GetStringExtra("TruckNumber");

            var btnDriverCheckIn = FindViewById<Button>(Resource.Id.btnDriverCheckIn);
            btnDriverCheckIn.Click += btnDriverCheckIn_Click;

            var btnDriverCheckOut = FindViewById<Button>(Resource.Id.btnDriverCheckOut);
            btnDriverCheckOut.Click += btnDriverCheckOut_Click;

            // Set labels
            if (!IsWarehouse())
            {
                this.Title = GetString(Resource.String.TruckToTruckReloadWarehouseMenu);
                // Truck-to-truck labels fill in today's driver initials and the truck number;
                // warehouse reloads keep the layout's texts except where the branch below changes
                // them.
                FindViewById<Button>(Resource.Id.btnDriverCheckIn).Text = string.Format(GetString(Resource.String.DriverInitialsInToTruckNumber), TodaysRouteSettings.DriverEmployeeInitials, truckNumber);
                FindViewById<Button>(Resource.Id.btnCheckerCheckIn).Text = string.Format(GetString(Resource.String.CheckerInToTruckNumber), truckNumber);
                FindViewById<Button>(Resource.Id.btnVerifyCheckIn).Text = string.Format(GetString(Resource.String.VerifyInToTruckNumber), truckNumber);
                FindViewById<Button>(Resource.Id.btnDriverCheckOut).Text = string.Format(GetString(Resource.String.DriverInitialsOutOfTruckNumber), TodaysRouteSettings.DriverEmployeeInitials, truckNumber);
                FindViewById<Button>(Resource.Id.btnCheckerCheckOut).Text = string.Format(GetString(Resource.String.CheckerOutOfTruckNumber), truckNumber);
                FindViewById<Button>(Resource.Id.btnVerifyCheckOut).Text = string.Format(GetString(Resource.String.VerifyOutOfTruckNumber), truckNumber);
            }
            else
            {
                this.Title = GetString(Resource.String.WarehouseTruckReloadWarehouseMenu);
            }


            var btnCheckerCheckIn = FindViewById<Button>(Resource.Id.btnCheckerCheckIn);
            btnCheckerCheckIn.Click += btnCheckerCheckIn_Click;

            var btnCheckerCheckOut = FindViewById<Button>(Resource.Id.btnCheckerCheckOut);
            btnCheckerCheckOut.Click += btnCheckerCheckOut_Click;

            // There are three setups for the verify pair. A warehouse reload with reload
            // verification keeps the verify handlers and layout texts. A warehouse reload without
            // it hides the checker buttons and turns the verify buttons into confirm buttons.
            // Truck to truck always wires verification, whatever the settings.
            if (IsWarehouse() && HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.ReloadVerificationNotRequired)
            {
                var btnVerifyCheckIn = FindViewById<Button>(Resource.Id.btnVerifyCheckIn);
                btnVerifyCheckIn.Click += btnVerifyCheckIn_Click;

                var btnVerifyCheckOut = FindViewById<Button>(Resource.Id.btnVerifyCheckOut);
                btnVerifyCheckOut.Click += btnVerifyCheckOut_Click;

            }
            else if (IsWarehouse())
            {
                // Without verification there is no checker count to compare, so only the driver
                // buttons remain, and confirm marks the step done without comparing quantities.
                FindViewById<Button>(Resource.Id.btnCheckerCheckIn).Visibility = Android.Views.ViewStates.Gone;
                FindViewById<Button>(Resource.Id.btnCheckerCheckOut).Visibility = Android.Views.ViewStates.Gone;

                var btnConfirmCheckIn = FindViewById<Button>(Resource.Id.btnVerifyCheckIn);
                btnConfirmCheckIn.Click += btnConfirmCheckIn_Click;

                var btnConfirmCheckOut = FindViewById<Button>(Resource.Id.btnVerifyCheckOut);
                btnConfirmCheckOut.Click += btnConfirmCheckOut_Click;

                FindViewById<Button>(Resource.Id.btnVerifyCheckIn).Text = GetString(Resource.String.ConfirmInTruck);
                FindViewById<Button>(Resource.Id.btnVerifyCheckOut).Text = GetString(Resource.String.ConfirmOutOfTruck);
            }
            else
            {
                var btnVerifyCheckIn = FindViewById<Button>(Resource.Id.btnVerifyCheckIn);
                btnVerifyCheckIn.Click += btnVerifyCheckIn_Click;

                var btnVerifyCheckOut = FindViewById<Button>(Resource.Id.btnVerifyCheckOut);
                btnVerifyCheckOut.Click += btnVerifyCheckOut_Click;

                FindViewById<Button>(Resource.Id.btnVerifyCheckIn).Text = string.Format(GetString(Resource.String.VerifyInToTruckNumber), truckNumber);
                FindViewById<Button>(Resource.Id.btnVerifyCheckOut).Text = string.Format(GetString(Resource.String.VerifyOutOfTruckNumber), truckNumber);
            }
        }

        public bool IsWarehouse()
        {
            // Example: when no TruckNumber extra is passed, truckNumber is null and this returns
            // true; "12" returns false, which selects the truck-to-truck path.
            return truckNumber == null || truckNumber.Length == 0;
        }

        private void btnDriverCheckOut_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LoginActivity));
            intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Driver));
            // The result comes back under this button's ID, which is how OnActivityResult knows to
            // set Driver and CheckOut.
            this.StartActivityForResult(intent, Resource.Id.btnDriverCheckOut);
        }

        private void btnCheckerCheckOut_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LoginActivity));
            // At the warehouse a checker password is requested. Truck to truck, the checker role
            // is filled by a driver login. HideDriver is passed in both cases.
            intent.PutExtra("CheckPasswordType", IsWarehouse() ? Convert.ToInt32(EmployeeType.Checker) : Convert.ToInt32(EmployeeType.Driver));
            intent.PutExtra("HideDriver", true);
            this.StartActivityForResult(intent, Resource.Id.btnCheckerCheckOut);
        }

        private void btnConfirmCheckOut_Click(object sender, EventArgs e)
        {
            // Confirm Check Out
            this.MarkAsComplete(TruckLoadType.CheckOut);
            // TransferRMLiveData runs once MarkAsComplete returns, however it returned, including
            // after the ID check or the equipment prompt.
            TransferRMLiveData();
        }

        /// <summary>
        /// OnActivityResult calls this again after the error screen closes, so each pass rechecks
        /// every check-out line until none differs.
        /// </summary>
        private void btnVerifyCheckOut_Click(object sender, EventArgs e)
        {
            // Make sure we have a valid reload id.  We better, but just in case.
            if (this.truckInventoryReloadID == 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.ReloadIDNotSet).SetPositiveButton(Resource.String.Close, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
                return;
            }

            // See if the load verification has already been completed
            var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(this.truckInventoryReloadID);
            // This is already verified out, so MarkAsComplete is called with CheckOut to show the
            // check-out completion prompt and report.
            if (truckInventoryReload.VerifiedOut)
            {
                // We are done here - users cant verify twice.
                this.MarkAsComplete(TruckLoadType.CheckOut);
                return;
            }

            var load = new Load();
            // Only the check-out lines of this reload are compared. VerifyValues receives the
            // checker and driver counts for both good and broken stock.
            var truckInventoryList = DataAccess.Database.Query<TruckInventory>("SELECT * FROM TruckInventory WHERE LoadType == ? AND TruckInventoryReloadID == ?", Convert.ToInt32(TruckLoadType.CheckOut), this.truckInventoryReloadID);
            foreach (TruckInventory truckInventory in truckInventoryList)
            {
                if (!load.VerifyValues(truckInventory.QuantityChecker, truckInventory.QuantityDriver, truckInventory.BrokenQuantityChecker, truckInventory.BrokenQuantityDriver))
                {
                    // The first mismatching line opens the error screen for that product and bay
                    // and stops the method. Example: with three lines where the second differs,
                    // the second is shown, and after it returns the scan restarts from the first
                    // line.
                    Intent intent = new Intent(this, typeof(TruckLoadVerificationErrorActivity));
                    intent.PutExtra("ProductID", truckInventory.ProductID);
                    intent.PutExtra("BayNumber", truckInventory.Bay);
                    intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.CheckOut));
                    intent.PutExtra("TruckInventoryReloadID", this.truckInventoryReloadID);
                    intent.PutExtra("TruckToTruck", !IsWarehouse());
                    this.StartActivityForResult(intent, Resource.Id.btnVerifyCheckOut);
                    return;
                }
            }

            // Any EquipmentLoad row with Checker false blocks completion. The count runs over the
            // whole table, not only rows tied to this reload.
            if (HandheldClassSettings.EquipmentVerificationRequired)
            {
                // See if there are any Equip Checker Verifies left
                int count = DataAccess.Database.Table<EquipmentLoad>().Where(row => row.Checker == false).Count();
                if (count > 0)
                {
                    // Display Pop Up Dialog and exit the method.
                    new AlertDialog.Builder(this).SetMessage(Resource.String.EquipmentVerificationNeedsToBePerformed).SetPositiveButton(Resource.String.Close, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        // Closing the prompt asks for a login, whose result opens the equipment
                        // checker screen; verification has to be started again afterwards.
                        Intent intent = new Intent(this, typeof(LoginActivity));
                        intent.PutExtra("CheckPasswordType", IsWarehouse() ? Convert.ToInt32(EmployeeType.Checker) : Convert.ToInt32(EmployeeType.Driver));
                        intent.PutExtra("HideDriver", true);
                        this.StartActivityForResult(intent, Resource.Id.EquipmentVerificationTruckReloadWarehouseMenu);
                    }).Create().Show();
                    return;
                }

            }
            // Signatures are taken only for warehouse reloads with reload verification on;
            // otherwise the step completes at once.
            if (IsWarehouse() && HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.ReloadVerificationNotRequired)
            {
                this.CaptureSignatures(TruckLoadType.CheckOut);
            }
            else
            {
                this.MarkAsComplete(TruckLoadType.CheckOut);
            }
            // This runs right after CaptureSignatures has started the signature activity, so on
            // that path the RMLive data is prepared before any signature returns and before
            // VerifiedOut is saved.
            TransferRMLiveData();
        }

        private void btnVerifyCheckIn_Click(object sender, EventArgs e)
        {
            // Make sure we have a valid reload id.  We better, but just in case.
            if (this.truckInventoryReloadID == 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.ReloadIDNotSet).SetPositiveButton(Resource.String.Close, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
                return;
            }


            // Stays true when the query returns no lines, so a check-in with no lines completes
            // straight away. Unlike check-out, check-in has no equipment check.
            bool passedVerification = true;
            var load = new Load();
            var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(this.truckInventoryReloadID);
            // Already verified: only the completion prompt and report are offered again, and no
            // RMLive transfer happens.
            if (truckInventoryReload.VerifiedIn)
            {
                // We are done here - users cant verify twice.
                this.MarkAsComplete(TruckLoadType.CheckIn);
                return;
            }

            var truckInventoryList = DataAccess.Database.Query<TruckInventory>("SELECT * FROM TruckInventory WHERE LoadType == ? AND TruckInventoryReloadID == ?", Convert.ToInt32(TruckLoadType.CheckIn), this.truckInventoryReloadID);

            // Do ONLY for CHECK IN
            foreach (TruckInventory truckInventory in truckInventoryList)
            {
                if (!load.VerifyValues(truckInventory.QuantityChecker, truckInventory.QuantityDriver, truckInventory.BrokenQuantityChecker, truckInventory.BrokenQuantityDriver))
                {
                    passedVerification = false;
                    Intent intent = new Intent(this, typeof(TruckLoadVerificationErrorActivity));
                    intent.PutExtra("ProductID", truckInventory.ProductID);
                    intent.PutExtra("BayNumber", truckInventory.Bay);
                    intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.CheckIn));
                    intent.PutExtra("TruckInventoryReloadID", this.truckInventoryReloadID);
                    intent.PutExtra("TruckToTruck", !IsWarehouse());
                    this.StartActivityForResult(intent, Resource.Id.btnVerifyCheckIn);
                    // Leaving the loop with the flag false skips both completion and transfer; the
                    // error screen's result re-enters this method.
                    break;
                }
            }

            if (passedVerification)
            {
                if (IsWarehouse() && HandheldClassSettings.LoadVerificationRequired && !HandheldClassSettings.ReloadVerificationNotRequired)
                {
                    this.CaptureSignatures(TruckLoadType.CheckIn);
                }
                else
                {
                    this.MarkAsComplete(TruckLoadType.CheckIn);
                }
                TransferRMLiveData();
            }
        }

        private void CaptureSignatures(TruckLoadType truckLoadType)
        {
            // The direction is stored because the second signature and the final MarkAsComplete
            // run later from OnActivityResult and read it from this field.
            this.truckLoadType = truckLoadType;
            // The setting only picks who signs first; OnActivityResult picks the second signer
            // from the same setting, so the two always differ.
            if (HandheldClassSettings.SwapOrderOfSignaturesOnLoadVerification)
            {
                // Checker, then Driver (Reverse of the below)
                GetSignature(EmployeeType.Checker, truckLoadType, ResourceIdGetSignature);
            }
            else
            {
                // Driver, then Checker (regular order)
                GetSignature(EmployeeType.Driver, truckLoadType, ResourceIdGetSignature);
            }
        }

        private void GetSignature(EmployeeType employeeType, TruckLoadType truckLoadType, int resourceID)
        {
            // Use one activity to get either driver or checker signature
            var intent = new Intent(this, typeof(DriverCheckerSignatureCaptureActivity));
            intent.PutExtra("EmployeeType", Convert.ToInt32(employeeType));
            intent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
            this.StartActivityForResult(intent, resourceID);
        }

        private void btnConfirmCheckIn_Click(object sender, EventArgs e)
        {
            // Warehouse reloads without verification mark check-in done and transfer data without
            // any count comparison or signatures.
            this.MarkAsComplete(TruckLoadType.CheckIn);
            TransferRMLiveData();
        }

        /// <summary>
        /// Sets VerifiedIn or VerifiedOut on the reload record, saves it, then offers a printed
        /// report. For check-out, pending equipment checks stop it before anything is saved, and
        /// equipment rows are moved to OnTruck status.
        /// </summary>
        private void MarkAsComplete(TruckLoadType truckLoadType)
        {
            // Make sure we have a valid reload id.  We better, but just in case.
            if (this.truckInventoryReloadID == 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.ReloadIDNotSet).SetPositiveButton(Resource.String.Close, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
                return;
            }

            // Update DB
            var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(this.truckInventoryReloadID);
            // If no record matches the ID nothing is saved, but the completed message and print
            // option still follow.
            if (truckInventoryReload != null)
            {
                if (truckLoadType == TruckLoadType.CheckIn)
                {
                    truckInventoryReload.VerifiedIn = true;
                }
                else
                {
                    if (HandheldClassSettings.EquipmentVerificationRequired)
                    {
                        // See if there are any Equip Checker Verifies left
                        bool equipmentVerify = DataAccess.Database.Table<EquipmentLoad>().Any(row => row.Checker == false);
                        // When true, VerifiedOut stays false and the same
                        // login-then-equipment-checker route as in btnVerifyCheckOut is offered.
                        if (equipmentVerify)
                        {
                            // Display Pop Up Dialog and exit the method.
                            new AlertDialog.Builder(this).SetMessage(Resource.String.EquipmentVerificationNeedsToBePerformed).SetPositiveButton(Resource.String.Close, (alertDialogSender, alertDialogEventArgs) =>
                            {
                                Intent intent = new Intent(this, typeof(LoginActivity));
                                intent.PutExtra("CheckPasswordType", IsWarehouse() ? Convert.ToInt32(EmployeeType.Checker) : Convert.ToInt32(EmployeeType.Driver));
                                intent.PutExtra("HideDriver", true);
                                this.StartActivityForResult(intent, Resource.Id.EquipmentVerificationTruckReloadWarehouseMenu);
                            }).Create().Show();
                            return;
                        }
                    }

                    // The status update that follows moves every EquipmentLoad row in New or
                    // Verified status to OnTruck, not only rows of this reload.
                    truckInventoryReload.VerifiedOut = true;
                    // The load is complete, so the equipment loaded for it is on the truck.
                    DataAccess.Database.Execute("UPDATE EquipmentLoad SET Status = ? WHERE Status = ? OR Status = ?", (int)EquipmentLoadStatus.OnTruck, (int)EquipmentLoadStatus.New, (int)EquipmentLoadStatus.Verified);
                }

                // Both directions reach this save unless the equipment prompt returned earlier.
                DataAccess.Database.SaveItem(truckInventoryReload);
            }

            // Show message and give option to print
            new AlertDialog.Builder(this).SetMessage(Resource.String.TruckLoadVerificationCompleted).SetPositiveButton(Resource.String.Exit, (alertDialogSender, alertDialogEventArgs) =>
            {
                // The positive button, labelled Exit, prints the report with the configured number
                // of copies; Cancel closes the prompt without printing. CheckIn selects
                // LoadVerificationCheckIn, any other direction LoadVerificationCheckOut.
                var printLoadReport = new PrintLoadReport
                {
                    ReportingType = truckLoadType == TruckLoadType.CheckIn ? PrintLoadReport.ReportType.LoadVerificationCheckIn : PrintLoadReport.ReportType.LoadVerificationCheckOut,
                    TruckLoadType = truckLoadType,
                    TruckInventoryReloadID = this.truckInventoryReloadID,
                    PrintCopies = HandheldClassSettings.CopiesOfVerificationReport,
                };
                printLoadReport.InitializePrint(this);
            }).SetNegativeButton(Resource.String.Cancel, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
        }

        private void btnCheckerCheckIn_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LoginActivity));
            intent.PutExtra("CheckPasswordType", IsWarehouse() ? Convert.ToInt32(EmployeeType.Checker) : Convert.ToInt32(EmployeeType.Driver));
            intent.PutExtra("HideDriver", true);
            // Same login request as the checker check-out button; the different request code is
            // what makes OnActivityResult set CheckIn.
            this.StartActivityForResult(intent, Resource.Id.btnCheckerCheckIn);
        }

        private void btnDriverCheckIn_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LoginActivity));
            intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Driver));
            // Driver login for check-in; unlike the checker buttons it does not pass HideDriver.
            this.StartActivityForResult(intent, Resource.Id.btnDriverCheckIn);
        }

        /// <summary>
        /// Continues every flow started from this screen, keyed by the request code. Login results
        /// record initials and times, then move on to the warehouse picker or the bay screen.
        /// Error-screen results re-run verification, and signature results chain to the second
        /// signature and then MarkAsComplete.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Intent intent;
            switch (requestCode)
            {
                case Resource.Id.btnDriverCheckIn:
                    if (resultCode == Result.Ok)
                    {
                        // employeeType and truckLoadType are set first because
                        // SetWarehouseAndGetBay and GetBay read them, possibly after a further
                        // ChooseWarehouseActivity round trip.
                        this.employeeType = EmployeeType.Driver;
                        this.truckLoadType = TruckLoadType.CheckIn;

                        var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(this.truckInventoryReloadID);
                        if (truckInventoryReload != null)
                        {
                            // Initials come from the login result, or are empty if no intent came
                            // back. InTime is set only while still unset, so repeated check-ins
                            // keep the first time.
                            truckInventoryReload.DriverEmployeeInitials = data == null ? "" : data.GetStringExtra("DriverEmployeeInitials");
                            if (truckInventoryReload.InTime == DateTime.MinValue)
                            {
                                truckInventoryReload.InTime = DateHelper.CurrentTime;
                            }
                            // Only this case stores SaveItem's return value as the reload ID; the
                            // other login cases keep the current ID.
                            this.truckInventoryReloadID = DataAccess.Database.SaveItem(truckInventoryReload);
                        }

                        if (this.IsWarehouse())
                        {
                            // At the warehouse, branches that choose a warehouse for loads open
                            // the picker first; otherwise an empty warehouse code is stored. Truck
                            // to truck goes straight to the bays.
                            if (DataAccess.BranchSettings.SelectWarehouseForLoads)
                            {
                                Intent intentWarehouse = new Intent(this, typeof(ChooseWarehouseActivity));
                                this.StartActivityForResult(intentWarehouse, Resource.Id.ChooseWarehouseForLoad);
                            }
                            else
                            {
                                SetWarehouseAndGetBay("");
                            }
                        }
                        else
                        {
                            this.GetBay();
                        }

                    }
                    break;
                case Resource.Id.btnCheckerCheckIn:
                    if (resultCode == Result.Ok)
                    {
                        employeeType = EmployeeType.Checker;
                        truckLoadType = TruckLoadType.CheckIn;

                        var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(this.truckInventoryReloadID);
                        if (truckInventoryReload != null)
                        {
                            truckInventoryReload.CheckerEmployeeInitials = data == null ? "" : data.GetStringExtra("CheckerEmployeeInitials");
                            DataAccess.Database.SaveItem(truckInventoryReload);
                        }

                        if (this.IsWarehouse())
                        {
                            if (DataAccess.BranchSettings.SelectWarehouseForLoads)
                            {
                                Intent intentWarehouse = new Intent(this, typeof(ChooseWarehouseActivity));
                                this.StartActivityForResult(intentWarehouse, Resource.Id.ChooseWarehouseForLoad);
                            }
                            else
                            {
                                SetWarehouseAndGetBay("");
                            }
                        }
                        else
                        {
                            this.GetBay();
                        }
                    }
                    break;
                case Resource.Id.btnVerifyCheckIn:
                    // Runs whatever the error screen returned, restarting the comparison from the
                    // first check-in line.
                    btnVerifyCheckIn_Click(null, null);
                    break;
                case Resource.Id.btnDriverCheckOut:
                    if (resultCode == Result.Ok)
                    {
                        this.employeeType = EmployeeType.Driver;
                        this.truckLoadType = TruckLoadType.CheckOut;

                        var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(this.truckInventoryReloadID);
                        if (truckInventoryReload != null)
                        {
                            truckInventoryReload.DriverEmployeeInitials = data == null ? "" : data.GetStringExtra("DriverEmployeeInitials");
                            // OutTime is recorded only once, in the same way check-in records
                            // InTime.
                            if (truckInventoryReload.OutTime == DateTime.MinValue)
                            {
                                truckInventoryReload.OutTime = DateHelper.CurrentTime;
                            }
                            DataAccess.Database.SaveItem(truckInventoryReload);
                        }

                        if (this.IsWarehouse())
                        {
                            if (DataAccess.BranchSettings.SelectWarehouseForLoads)
                            {
                                Intent intentWarehouse = new Intent(this, typeof(ChooseWarehouseActivity));
                                this.StartActivityForResult(intentWarehouse, Resource.Id.ChooseWarehouseForLoad);
                            }
                            else
                            {
                                SetWarehouseAndGetBay("");
                            }
                        }
                        else
                        {
                            this.GetBay();
                        }
                    }
                    break;
                case Resource.Id.btnCheckerCheckOut:
                    if (resultCode == Result.Ok)
                    {
                        this.employeeType = EmployeeType.Checker;
                        this.truckLoadType = TruckLoadType.CheckOut;

                        var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(this.truckInventoryReloadID);
                        if (truckInventoryReload != null)
                        {
                            truckInventoryReload.CheckerEmployeeInitials = data == null ? "" : data.GetStringExtra("CheckerEmployeeInitials");
                            DataAccess.Database.SaveItem(truckInventoryReload);
                        }

                        if (this.IsWarehouse())
                        {
                            if (DataAccess.BranchSettings.SelectWarehouseForLoads)
                            {
                                Intent intentWarehouse = new Intent(this, typeof(ChooseWarehouseActivity));
                                this.StartActivityForResult(intentWarehouse, Resource.Id.ChooseWarehouseForLoad);
                            }
                            else
                            {
                                SetWarehouseAndGetBay("");
                            }
                        }
                        else
                        {
                            this.GetBay();
                        }
                    }
                    break;
                case Resource.Id.btnVerifyCheckOut:
                    btnVerifyCheckOut_Click(null, null);
                    break;

                // The second signature is requested only when the first one was saved.
                case ResourceIdGetSignature:
                    // A cancelled first signature ends the flow, and nothing is marked complete.
                    if (resultCode != Result.Ok)
                    {
                        break;
                    }
                    if (HandheldClassSettings.SwapOrderOfSignaturesOnLoadVerification)
                    {
                        // Driver (Reverse of the above)
                        GetSignature(EmployeeType.Driver, truckLoadType, ResourceIdSignatureDone);
                    }
                    else
                    {
                        // Checker, then Driver (regular order)
                        GetSignature(EmployeeType.Checker, truckLoadType, ResourceIdSignatureDone);
                    }
                    break;
                case ResourceIdSignatureDone:
                    if (resultCode == Result.Ok)
                    {
                        // Uses the direction that CaptureSignatures stored in truckLoadType.
                        this.MarkAsComplete(this.truckLoadType);
                    }
                    break;
                case Resource.Id.EquipmentVerificationTruckReloadWarehouseMenu:
                    // A successful login opens the equipment checker for check-out. The reload is
                    // not marked complete here, so verification has to be run again.
                    if (resultCode == Result.Ok)
                    {
                        intent = new Intent(this, typeof(EquipmentLoadCheckerActivity));
                        intent.PutExtra("TruckLoadType", Convert.ToInt32(TruckLoadType.CheckOut));
                        this.StartActivity(intent);
                    }
                    break;
                case Resource.Id.ChooseWarehouseForLoad:
                    if (resultCode == Result.Ok && data != null)
                    {
                        // WarehouseID defaults to 0. If no Warehouse row matches, the flow stops
                        // without opening the bay screen. The row's WarehouseId code, not its
                        // numeric key, is what gets stored.
                        long warehouseID = data.GetLongExtra("WarehouseID", 0);
                        var warehouse = DataAccess.Database.Find<Warehouse>(warehouseID);
                        if (warehouse != null)
                        {
                            SetWarehouseAndGetBay(warehouse.WarehouseId);
                        }
                    }
                    break;
            }
        }

        // Transfer data over RMLive for Load/Reload and Confirm/Verify
        public void TransferRMLiveData()
        {
            // Does nothing unless inventory transfer over RMLive is on. Starting inventory is
            // recalculated first, even when the service is missing.
            if (HandheldClassSettings.RMLiveTransferOfInventory)
            {
                TransactionTruckInventoryStatus.CalculateStartingInventory();
                if (MangoServices.Current.RMLiveService != null)
                {
                    logging.Debug(LoggingType.Error, "TruckReloadWarehouseMenu - Inside - TransferRMLiveData()");
                    // Waits for the background thread: 500 tries of 20 ms each is at most 10
                    // seconds, blocking the calling thread meanwhile.
                    for (int count = 0; rmliveDbName.Length == 0 && count < 500; count++)
                    {
                        Thread.Sleep(20);  // Just in case the thread didn't finish opening the DB - should wait about 10 seconds
                    }

                    // If the name is still empty after the wait, nothing is prepared and no new
                    // database thread is started.
                    if (rmliveDbName.Length > 0)
                    {
                        bool success = false;
                        // The four PrepareDataForTransfer calls write into the RMLive file. It is
                        // closed before RenameRMLiveDatabase, whose result decides whether the
                        // service is asked to process it.
                        using (var database = new MangoDatabase(rmliveDbName, MangoDatabase.DatabaseType.RMLive, false))
                        {
                            TransactionTruckInventoryStatus.PrepareDataForTransfer(database);   // Equipment and Inventory Status
                            TransactionTruckEquipmentStatus.PrepareDataForTransfer(database);   // Equipment and Inventory Details (quantity)
                            TransactionTruckInventory.PrepareDataForTransfer(database);         // Trucks inventory on hand
                            LoadOrderDetail.PrepareDataForTransfer(database);                   // Load Order sent on the way to loading
                            database.Close();

                            success = MangoDatabase.RenameRMLiveDatabase(database);
                        }
                        // We always want to create an RMLive Database so the Payment Activity can add in data if we are set up to transfer key events.
                        rmliveDbName = string.Empty;
                        // Clearing the name before starting the thread makes any later transfer
                        // wait for this new database instead of reusing the renamed one.
                        var thread = new Thread(new ThreadStart(() => rmliveDbName = RMLive.CreateDatabase(RMLiveDatabaseType.Inventory)));
                        thread.Start();
                        if (success)
                        {
                            // Process is called only after a successful rename.
                            MangoServices.Current.RMLiveService.Process(true, false);  //  Can attempt to process only if the service is running (target) 
                        }

                    };

                }
                else
                {
                    // With the service missing, the module setting decides only whether a warning
                    // is logged; no data is prepared.
                    if (HandheldClassSettings.RMLiveModule)
                    {
                        logging.Debug(LoggingType.Error, "TruckReloadWarehouseMenu - ***POTENTIAL ISSUE*** - TransferRMLiveData()");
                    }
                }
            }
        }


        /// <summary>
        /// Records the warehouse code and times for the current direction on the reload record,
        /// updates today's route times and opens the bay screen. An empty code is passed when the
        /// branch does not choose warehouses.
        /// </summary>
        private void SetWarehouseAndGetBay(string warehouseCode)
        {
            var truckInventoryReload = DataAccess.Database.Find<TruckInventoryReload>(truckInventoryReloadID);
            // A missing record is replaced by a new one, and its ID is read back after saving so
            // that GetBay and later steps use it.
            if (truckInventoryReload == null)
            {
                // Should never happen
                truckInventoryReload = new TruckInventoryReload();
            }

            // Save trucks Load time
            if (truckLoadType == TruckLoadType.CheckIn)
            {
                truckInventoryReload.WarehouseIn = warehouseCode;

                // Today's route reload time is overwritten on every call, while the record's
                // InTime is kept once set; check-out does the same with ReloadOutTime and OutTime.
                TodaysRouteSettings.ReloadInTime = DateHelper.CurrentTime;
                DataAccess.Database.Update(TodaysRouteSettings);

                if (truckInventoryReload.InTime == DateTime.MinValue)
                {
                    truckInventoryReload.InTime = DateHelper.CurrentTime;
                }
            }
            else
            {
                truckInventoryReload.WarehouseOut = warehouseCode;

                TodaysRouteSettings.ReloadOutTime = DateHelper.CurrentTime;
                DataAccess.Database.Update(TodaysRouteSettings);

                if (truckInventoryReload.OutTime == DateTime.MinValue)
                {
                    truckInventoryReload.OutTime = DateHelper.CurrentTime;
                }
            }
            truckInventoryReload.LastModification = DateHelper.CurrentTime;
            DataAccess.Database.SaveItem(truckInventoryReload);
            truckInventoryReloadID = truckInventoryReload.ID;

            this.GetBay();
        }

        private void GetBay()
        {
            // Start bay screen
            Intent intent = new Intent(this, typeof(TruckBaysActivity));
            // Hands the reload ID, role and direction to the bay screen. Truck to truck sets both
            // ForceVerification and TruckToTruck to true; at the warehouse both are false.
            intent.PutExtra("TruckInventoryReloadID", this.truckInventoryReloadID);
            intent.PutExtra("EmployeeType", Convert.ToInt32(this.employeeType));
            intent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
            intent.PutExtra("ForceVerification", !IsWarehouse());

            intent.PutExtra("TruckToTruck", !IsWarehouse());
            this.StartActivity(intent);
        }
    }

}
