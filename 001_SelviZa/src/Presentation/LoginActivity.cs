/*
 * Shows a dialog-style launcher screen where an employee picks a name from a spinner and types a
 * handheld password, or where a single password passed in by the caller is checked instead.
 * OnCreate reads intent extras that set the mode: timecard login, driver check, checker check, or
 * master-password check. It sends the user to the transfer-parameters screen on invalid data, a QR
 * link or a missing database, and preselects the last logged-in employee. LoadData fills the list
 * and spinner for the mode and the handheld-class filter, which btnAllFiltered_Click toggles.
 * btnLogin_Click checks the password, writes the chosen employee into today's route settings
 * through UpdateTodaysRoute, then opens the main menu or returns a result. Finish restores
 * temporary transaction files and resumes the live service when OnCreate paused it.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Environment = System.Environment;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Provider;
using Android.Telephony;
using ZXing.Net.Mobile.Android;

using SelviZa.Utilities;
using SelviZa.Common;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Besides being the launcher, the activity opens for browsable https links matching the host
    /// and path prefix below. Such a link arrives in Intent.Data and OnCreate turns its query
    /// parameters into transfer settings.
    /// </summary>
    [Activity(Label = "@string/app_name", Name = "mangomobile.presentation.LoginActivity", Theme = "@style/MangoMobileDialogTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Intent.ActionView },
              Label = "@string/app_name", //The label that appears under the icon
              AutoVerify = true,
              DataPathPrefix = "/rma-mango-mobile-qr-code.php",
              DataHost = "qr-links.example",
              DataScheme = "https",
              Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [MangoMobileActivityAttribute(TitleResourceId = Resource.String.title_login)]
    public class LoginActivity : MangoMobileActivity
    {
        private ILogging logging = Logging.SetupLogging();

        // Spinner positions map one-to-one onto this list's indexes, which both the preselection
        // loop in OnCreate and btnLogin_Click rely on.
        List<Employee> employeeList;
        // A non-empty value from the caller switches to master-password mode: LoadData is skipped,
        // the spinner is hidden and only this text is compared.
        string password = "";
        
        EditText txtPassword;
		protected Spinner spnEmployees;

		// None, the default for a plain launch, means a timecard login. Driver or Checker means a
		// caller wants that role confirmed and gets a result back.
		EmployeeType checkPasswordType;
        // In Driver mode this removes today's driver from the list, and btnLogin_Click then stores
        // the pick in the checker fields.
        bool hideDriver;
        // True only when OnCreate managed to pause the live service, so Finish resumes only a
        // service this activity paused.
        bool pauseSucceeded;
        // True only for a plain timecard launch (type None and no password). OnBackPressed clears
        // it so Back skips the restore in Finish.
        bool transferTempRMLiveFiles;

        Button btnAllFiltered;
        // When true, LoadData keeps only employees whose HandheldClassCode equals the current
        // handheld class code.
        bool sameHHClass;

        // Rebuilt in every OnCreate and held statically so code outside this activity can relaunch
        // it in the InvalidData state.
        public static PendingIntent pendingIntent;
        // Shared by the pending intent and the runtime permission request;
        // OnRequestPermissionsResult routes on it.
        const int PERMISSIONS_REQUEST_CODE = 100;
        // Selects the afternoon checker fields instead of the regular checker fields, both when
        // preselecting and when saving.
        bool afternoonUnload;
        // Set only after a correct employee password; LaunchMainMenu does nothing while it is
        // null.
        Employee selectedEmployee;
        protected override void OnCreate(Bundle bundle)
        {
            DateHelper.GetCurrentOffset();

            Android.Util.Log.Debug("Login Activity", "Login Activity - Login Start");

            base.OnCreate(bundle);

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Android.Util.Log.Debug("Login Activity", "Login Activity - After OnCreate()");
            Preferences.Load();

            // This is the intent to start transfer parameters from when an error occurs
            var intent = new Intent(this.Intent);
            // A copy of the launching intent with InvalidData set. When fired, OnCreate takes the
            // InvalidData branch and goes straight to the transfer-parameters screen.
            intent.PutExtra("InvalidData", true);
            // CancelCurrent drops any earlier pending intent with this request code, so only the
            // copy from the latest OnCreate stays usable.
            pendingIntent = PendingIntent.GetActivity(Application.Context, PERMISSIONS_REQUEST_CODE, intent, PendingIntentFlags.CancelCurrent);

            AppDomain.CurrentDomain.UnhandledException += SelviZa.Utilities.MangoMobileErrorReporting.UnhandledException;
            
            Android.Util.Log.Debug("Login Activity", "Login Activity - After Preferences.Load()");

            ZXing.Mobile.MobileBarcodeScanner.Initialize(Application);

            // New Intent
            password = Intent.GetStringExtra("Password");
            // A missing extra falls back to None, so a bare launch behaves as a timecard login.
            checkPasswordType = (EmployeeType)Intent.GetIntExtra("CheckPasswordType", (int)EmployeeType.None);
            hideDriver = Intent.GetBooleanExtra("HideDriver", false);
            afternoonUnload = Intent.GetBooleanExtra("AfternoonUnload", false);

            Window.SetDimAmount(0.85f);

            // The dialog-like window must not close when the user taps outside it; the user has to
            // log in, quit or press Back.
            this.SetFinishOnTouchOutside(false);
            Android.Util.Log.Debug("Login Activity", "Login Activity - After SetTheme()");

            // Example: a launcher start carries no extras, so the type is None, the password is
            // null and the flag becomes true.
            transferTempRMLiveFiles = checkPasswordType == EmployeeType.None && string.IsNullOrWhiteSpace(password);

            Android.Util.Log.Debug("Login Activity", "Login Activity - Before SetContentView()");
            SetContentView(Resource.Layout.activity_login);
            Android.Util.Log.Debug("Login Activity", "Login Activity - After SetContentView()");

            Android.Util.Log.Debug("Login Activity", "Login Activity - Before Check Database");
            // This branch returns before any view is wired up, so the transfer screen's result is
            // handled only by the default case of OnActivityResult.
            if (Intent.GetBooleanExtra("InvalidData", false))
            {
                Intent i = new Intent(this, typeof(TransferParametersActivity));
                i.PutExtra("NoData", true);
                StartActivityForResult(i, Resource.Id.btnLogin);
                return;
            }
            else if (Intent.Data != null)
            {
                // Get the QR code url parameter data
                string primaryAddress = Intent.Data.GetQueryParameter("primary-address");
                string secondaryAddress = Intent.Data.GetQueryParameter("secondary-address");
                // A missing or non-numeric port leaves port at 0; the ?? "" keeps the parse away
                // from null.
                int.TryParse((Intent.Data.GetQueryParameter("port") ?? ""), out int port);
                string user = Intent.Data.GetQueryParameter("user");
                // This local shadows the password field, so the field stays unchanged and the rest
                // of OnCreate still runs in employee-login mode.
                string password = Intent.Data.GetQueryParameter("password");
                // Only the exact text "1" turns SSL on; a missing value or any other text gives
                // false.
                bool useSsl = Intent.Data.GetQueryParameter("use-ssl") == "1";

                Intent i = new Intent(this, typeof(TransferParametersActivity));
                // Unlike the InvalidData branch, execution continues after this and builds the
                // login form behind the transfer screen.
                i.PutExtra("NoData", DataAccess.Database == null);
                i.PutExtra("PrimaryAddress", primaryAddress);
                i.PutExtra("SecondaryAddress", secondaryAddress);
                i.PutExtra("Port", port);
                i.PutExtra("User", user);
                i.PutExtra("Password", password);
                i.PutExtra("UseSSL", useSsl);
                StartActivityForResult(i, Resource.Id.btnLogin);
            }
            else if (DataAccess.Database == null)
            {
                Android.Util.Log.Debug("Login Activity", "Login Activity - Database is null");
                // Ask to download data
                AlertDialog alertDialog;

                // Not cancelable, so the user must choose Download or Quit; Back cannot leave the
                // app without data.
                alertDialog = new AlertDialog.Builder(this)
                    .SetMessage(Resource.String.message_no_data_download)
                    .SetPositiveButton(Resource.String.action_download, DownloadData_Click)
                    .SetNegativeButton(Resource.String.action_quit, DontDownload_Click)
                    .SetCancelable(false)
                    .Create();
                alertDialog.Show();

                Android.Util.Log.Debug("Login Activity", "Login Activity - After No Data Alert Dialog");
            }

            ImageButton btnLogin = FindViewById<ImageButton>(Resource.Id.btnLogin);
            btnLogin.Click += btnLogin_Click;
            btnLogin.LongClick += btnLogin_LongClick;

            txtPassword = FindViewById<EditText>(Resource.Id.txtPassword);
            txtPassword.SetImeActionLabel(Resources.GetString(Resource.String.action_done), ImeAction.Done);
            // The keyboard's Done action runs the same handler as tapping the login button.
            txtPassword.EditorAction += btnLogin_Click;

            btnAllFiltered = FindViewById<Button>(Resource.Id.btnAllFiltered);

            // With the restriction on, the list starts filtered and the toggle button is shown.
            // The quit button's weight is halved so both buttons fit in the row.
            if (DataAccess.HandheldClassSettings.RestrictLoginToSameHandheldClass)
            {
                sameHHClass = true;

                ImageButton btnQuit = FindViewById<ImageButton>(Resource.Id.btnQuit);
                LinearLayout.LayoutParams btnQuitParams = (LinearLayout.LayoutParams)btnQuit.LayoutParameters;
                btnQuitParams.Weight = 0.5f;

                btnAllFiltered.Visibility = ViewStates.Visible;
                btnAllFiltered.Click += btnAllFiltered_Click;
            }

            spnEmployees = FindViewById<Spinner>(Resource.Id.spnEmployees);

            // An empty password means employee-login mode; otherwise the spinner is hidden and
            // only the master password is checked.
            if (string.IsNullOrEmpty(password))
            {
                LoadData();
                Android.Util.Log.Debug("Login Activity", "Login Activity - LoadData - After");
                // -1 means no preselection: no employee matches it, so the spinner keeps its
                // default position.
                long loginEmployeeId = -1;
                Android.Util.Log.Debug("Login Activity", "Login Activity - Before Check Secial Folder Personal Directory");
                try
                {
                    if(Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
                    {
                        Android.Util.Log.Debug("Login Activity", "Login Activity - Check LoginId.txt Exists - Before");
                        // LoginId.txt wins for timecard and driver modes, while Checker mode
                        // always reads the checker IDs from today's route settings.
                        if(checkPasswordType != EmployeeType.Checker && File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LoginId.txt")))
                        {
                            Android.Util.Log.Debug("Login Activity", "Login Activity - Check LoginId.txt Exists - After - True");
                            try
                            {
                                // Parsed as an int; empty or non-numeric content lands in the
                                // catch and falls back to today's driver.
                                loginEmployeeId = int.Parse(File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LoginId.txt"), System.Text.Encoding.ASCII));
                            }
                            catch
                            {
                                loginEmployeeId = DataAccess.TodaysRouteSettings.DriverEmployeeID;
                            }
                        }
                        else if (DataAccess.TodaysRouteSettings != null)
                        {
                            Android.Util.Log.Debug("Login Activity", "Login Activity - Check LoginId.txt Exists - After - False");
                            if (checkPasswordType == EmployeeType.Checker)
                            {
                                Android.Util.Log.Debug("Login Activity", "Login Activity - Set loginEmployeeId - Before - Checker");
                                // Example: afternoonUnload true picks CheckerAfternoonEmployeeID;
                                // false picks CheckerEmployeeID.
                                loginEmployeeId = afternoonUnload ? DataAccess.TodaysRouteSettings.CheckerAfternoonEmployeeID : DataAccess.TodaysRouteSettings.CheckerEmployeeID;
                            }
                            else
                            {
                                Android.Util.Log.Debug("Login Activity", "Login Activity - Set loginEmployeeId - Before - Driver");
                                loginEmployeeId = DataAccess.TodaysRouteSettings.DriverEmployeeID;
                            }
                            Android.Util.Log.Debug("Login Activity", "Login Activity - Set loginEmployeeId - After");
                        }
                    }
                }
                catch (Exception)
                {
                    // Failures here are only logged; loginEmployeeId keeps whatever value it
                    // reached, possibly -1.
                    Android.Util.Log.Error("Login Activity", "Login Activity - Error Checking Local Directories");
                }
                Android.Util.Log.Debug("Login Activity", "Login Activity - After Check LoginId.txt");

                // Linear search for the first list entry with the wanted ID; its index is the
                // spinner position.
                for (int i = 0; i < employeeList.Count; i++)
                {
                    if (employeeList[i].ID == loginEmployeeId)
                    {
                        spnEmployees.SetSelection(i);
                        break;
                    }
                }
            }
            else
            {
                // Invisible, not Gone, so the dialog keeps its layout while only the password box
                // is used.
                spnEmployees.Visibility = ViewStates.Invisible;
            }
            #region -- Checking to see if Login Activity calls Driver Transfer Activity when not correct version -- 
            Android.Util.Log.Debug("Login Activity", "Login Activity - IsCurrentProgramVersion - Before");
            // On an outdated version the update screen opens, and OnActivityResult reopens it
            // until the version is current. The service is not paused on this path, so
            // pauseSucceeded stays false.
            if (!MobileAdvancedCommunications.IsCurrentProgramVersion())
            {
                Android.Util.Log.Debug("Login Activity", "Login Activity - IsCurrentProgramVersion - After - False");
                base.StartActivityForResult(typeof(TransferUpdateActivity), Resource.Id.menu_check_for_updates);
            }
            else
            {
                Android.Util.Log.Debug("Login Activity", "Login Activity - IsCurrentProgramVersion - After - True");
                // A null service counts as not paused, so Finish will not try to resume it.
                pauseSucceeded = MangoServices.Current.RMLiveService != null ? MangoServices.Current.RMLiveService.Pause() : false;
            }
            #endregion
            Android.Util.Log.Debug("Login Activity", "End OnCreate()");
        }

        private void LoadData()
        {
            Android.Util.Log.Debug("Login Activity", "Login Activity - LoadData - Begin");
            #region -- Loading the Employee Data the Spinners --
            // A fresh list each call means a null database leaves an empty list and an empty
            // spinner, not stale entries.
            employeeList = new List<Employee>();
            switch (checkPasswordType)
            {
                case EmployeeType.None: // Timecard
                    if (DataAccess.Database != null)
                    {
                        // With this setting on, timecard login lists only drivers.
                        if (DataAccess.HandheldClassSettings.BlockCheckersFromDriverLogin)
                        {
                            if (sameHHClass)
                            {
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == true && find.HandheldClassCode == DataAccess.HandheldClassSettings.Code).ToList();
                            }
                            else
                            {
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == true).ToList();
                            }
                        }
                        else
                        {
                            if (sameHHClass)
                            {
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.HandheldClassCode == DataAccess.HandheldClassSettings.Code).ToList();
                            }
                            else
                            {
                                employeeList = DataAccess.Database.Table<Employee>().ToList();
                            }
                        }
                    }
                    break;
                case EmployeeType.Driver:
                    if (DataAccess.Database != null)
                    {
                        if (hideDriver)
                        {
                            // Today's driver is read once and excluded so a second, different
                            // driver can be confirmed.
                            long driverID = DataAccess.TodaysRouteSettings.DriverEmployeeID;
                            if (sameHHClass)
                            {
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == true && find.ID != driverID && find.HandheldClassCode == DataAccess.HandheldClassSettings.Code).ToList();
                            }
                            else
                            {
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == true && find.ID != driverID).ToList();
                            }
                        }
                        else
                        {
                            if (sameHHClass)
                            {
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == true && find.HandheldClassCode == DataAccess.HandheldClassSettings.Code).ToList();
                            }
                            else
                            {
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == true).ToList();
                            }
                        }
                    }
                    break;
                case EmployeeType.Checker:
                    if (DataAccess.Database != null)
                    {
                        if (sameHHClass)
                        {
                            // If the class filter leaves no checkers, the filter is dropped and
                            // its toggle hidden, and every checker is listed instead.
                            employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == false && find.HandheldClassCode == DataAccess.HandheldClassSettings.Code).ToList();
                            if (employeeList.Count == 0)
                            {
                                sameHHClass = false;
                                btnAllFiltered.Visibility = ViewStates.Invisible;
                                employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == false).ToList();
                            }
                        }
                        else
                        {
                            employeeList = DataAccess.Database.Table<Employee>().Where(find => find.Driver == false).ToList();
                        }
                    }
                    // With no checkers at all, the check counts as passed: Ok is returned with no
                    // initials extra and the activity closes during OnCreate.
                    if (employeeList.Count == 0)
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }
                    break;
            }
            // A new adapter on every call resets the spinner selection to its first item.
            spnEmployees.Adapter = new EmployeeAdapter(this, employeeList);
            #endregion
            Android.Util.Log.Debug("Login Activity", "Login Activity - LoadData - End");
        }

        private void btnAllFiltered_Click(object sender, EventArgs e)
        {
            // The text is chosen from the state before the flip. For example, while filtered
            // (true) the button_all_rooms string is set and the list reloads unfiltered.
            btnAllFiltered.Text = GetString(sameHHClass ? Resource.String.button_all_rooms : Resource.String.button_filtered);
            sameHHClass = !sameHHClass;
            LoadData();
        }

        private void btnLogin_LongClick(object sender, View.LongClickEventArgs e)
        {
        }

        // Every path that closes this activity through Finish runs this cleanup, including
        // quitting and moving on to the main menu.
        public override void Finish()
        {
            if (transferTempRMLiveFiles)
            {
                // Runs only for a plain timecard launch that was not left with Back.
                DataAccess.RestoreTempTransactionFiles();
            }
            if(pauseSucceeded)
            {
                if (MangoServices.Current.RMLiveService != null)
                {
                    logging.Debug(Data.Enum.LoggingType.Singular, "LoginActivity - Inside - Finish()");
                    MangoServices.Current.RMLiveService.Resume();
                }
                else if (DataAccess.HandheldClassSettings.RMLiveModule)
                {
                    // The service is missing although the module is enabled, so there is nothing
                    // to resume; this is only logged.
                    logging.Debug(Data.Enum.LoggingType.Singular, "LoginActivity - ***POTENTIAL ISSUE*** - Finish()");
                }
            }

            base.Finish();
        }

        void DontDownload_Click(object sender, DialogClickEventArgs e)
        {
            var intent = new Intent();
            // The caller reads QuitApplication to close the app. OnActivityResult here checks the
            // same extra when a child screen returns it.
            intent.PutExtra("QuitApplication", true);

            SetResult(Result.Ok, intent);
            Finish();
        }

        void DownloadData_Click(object sender, DialogClickEventArgs e)
        {
            // Same request as the InvalidData path, so the result lands in the default case of
            // OnActivityResult.
            Intent i = new Intent(this, typeof(TransferParametersActivity));
            i.PutExtra("NoData", true);
            StartActivityForResult(i, Resource.Id.btnLogin);
        }

        protected override void OnResume()
        {
            base.OnResume();

            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

            #region Request Permissions to access Camera, Save, and Write
            if (PermissionsHandler.NeedsPermissionRequest(this))
            {
                PermissionsHandler.RequestPermissionsAsync(this);
            }
            Android.Util.Log.Debug("Login Activity", "Login Activity - OnResume() - SdkInt: " + Build.VERSION.SdkInt);
            List<string> permissionsNeeded = new List<string>();

            // Each TodaysRoute property marked with PermissionAttribuite names one Android
            // permission, and its bool value records whether that permission is granted.
            IEnumerable<PropertyInfo> propList = typeof(TodaysRoute).GetProperties().Where(d => d.CustomAttributes.Any(a => a.AttributeType == typeof(Common.DataLayer.Data.PermissionAttribuite)));

            foreach (PropertyInfo p in propList)
            {
                Permission permission = Permission.Denied;
                // API 23 and above use the runtime self-check; older versions check against this
                // process's own pid and uid.
                if ((int)Build.VERSION.SdkInt >= 23)
                {
                    permission = this.CheckSelfPermission(p.GetCustomAttribute<PermissionAttribuite>().Permission);
                }
                else
                {
                    permission = this.CheckPermission(p.GetCustomAttribute<PermissionAttribuite>().Permission, Android.OS.Process.MyPid(), Android.OS.Process.MyUid());
                }

                if (permission == Permission.Denied)
                {
                    permissionsNeeded.Add(p.GetCustomAttribute<PermissionAttribuite>().Permission);
                }
                // Only Granted stores true. The value is written to the in-memory settings and
                // saved later when UpdateTodaysRoute runs.
                p.SetValue(DataAccess.TodaysRouteSettings, permission == Permission.Granted);
            }
            if(permissionsNeeded.Any())
            {
                // Only denied permissions are requested. This runs on every resume, so a refused
                // permission is asked for again each time the screen returns.
                RequestPermissions(permissionsNeeded.ToArray(), PERMISSIONS_REQUEST_CODE);
            }
            #endregion
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Results for this activity's own request code go to the base class, and all other
            // codes go to PermissionsHandler.
            if (requestCode == PERMISSIONS_REQUEST_CODE)
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
            else
            {
                PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        void btnLogin_Click(object sender, EventArgs e)
        {
            // Employee mode needs a spinner position inside the list. With an empty spinner the
            // position is -1 and tapping login does nothing.
            if ((password == "" || password == null) && spnEmployees.SelectedItemPosition > -1 && spnEmployees.SelectedItemPosition < employeeList.Count)
            {
                #region -- Check Password for the Different Timeclock Actions --
                selectedEmployee = employeeList.ElementAt(spnEmployees.SelectedItemPosition);

                // Exact, case-sensitive string comparison; a mismatch shows a toast, clears the
                // field and keeps the dialog open.
                if (selectedEmployee.HandheldPassword != txtPassword.Text)
                {
                    Toast t = Toast.MakeText(this, Resources.GetString(Resource.String.message_password_incorrect), ToastLength.Long);
                    t.SetGravity(GravityFlags.Center, 0, 0);
                    t.Show();
                    txtPassword.Text = "";
                    return;
                }

                // The device ID starts as the Android ID, and the telephony device ID is appended
                // after " / " when readable. A SecurityException is ignored, leaving only the
                // Android ID.
                string DeviceID = Android.Provider.Settings.Secure.GetString(ApplicationContext.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                TelephonyManager tm = (TelephonyManager)GetSystemService(Context.TelephonyService);
                try
                {
                    if (!string.IsNullOrWhiteSpace(tm.DeviceId))
                    {
                        DeviceID += " / " + tm.DeviceId;
                    }
                }
                catch (Java.Lang.SecurityException)
                {
                }
                #region -- Login Driver or Checker Check Logic to set Today's Route Task --
                // A timecard login records the driver and device details on today's route, saves
                // them, then continues to the main menu.
                if (checkPasswordType == EmployeeType.None)
                {
                    DataAccess.TodaysRouteSettings.DriverEmployeeInitials = selectedEmployee.Initials;
                    DataAccess.TodaysRouteSettings.DriverEmployeeID = selectedEmployee.ID;

                    string device = Build.Model;
                    // Example: Manufacturer "Acme" and Model "X1" give "Acme X1". A model that
                    // already starts with the manufacturer, case-sensitively, is kept as is.
                    if(!device.StartsWith(Build.Manufacturer))
                    {
                        device = Build.Manufacturer + " " + device;
                    }
                    DataAccess.TodaysRouteSettings.DeviceID = DeviceID;
                    DataAccess.TodaysRouteSettings.DeviceType = device;
                    DataAccess.TodaysRouteSettings.DeviceAndroidAPI = (int)Build.VERSION.SdkInt;

                    // On a failed save nothing more happens here; UpdateTodaysRoute may already
                    // have shown the data-error dialog.
                    if (!UpdateTodaysRoute())
                    {
                        // Error occurred saving today's route settings.
                    }
                    else
                    {
                        WriteLoginUserFile(selectedEmployee.ID);

                        logging.Debug(Data.Enum.LoggingType.Diagnostic, "LoginActivity - Successful Login - " + selectedEmployee.Initials);
                        // A required post-receipt signature that is not yet captured comes first.
                        // An Ok from that screen calls LaunchMainMenu(false), which skips route
                        // messages.
                        if (DataAccess.HandheldClassSettings.PostReceiptSignatureRequired && DataAccess.TodaysRouteSettings.SignaturePostReceipt == null)
                        {
                            Intent intent = new Intent(this, typeof(DriverSignatureCaptureActivity));
                            intent.PutExtra("PostReceipt", true);
                            StartActivityForResult(intent, Resource.Id.menu_signature);
                        }
                        else
                        {
                            // true lets route messages be shown before the main menu.
                            LaunchMainMenu(true);
                        }
                    }
                }
                else
                {
                    Intent intent = new Intent();

                    // Only Driver mode without hideDriver stores a driver. Checker mode, and
                    // Driver mode with hideDriver, fill the checker fields.
                    if (checkPasswordType == EmployeeType.Driver && !hideDriver)
                    {
                        DataAccess.TodaysRouteSettings.DriverEmployeeID = selectedEmployee.ID;
                        DataAccess.TodaysRouteSettings.DriverEmployeeInitials = selectedEmployee.Initials;
                        intent.PutExtra("DriverEmployeeInitials", selectedEmployee.Initials);
                    }
                    else
                    {
                        if (afternoonUnload)
                        {
                            DataAccess.TodaysRouteSettings.CheckerAfternoonEmployeeID = selectedEmployee.ID;
                            DataAccess.TodaysRouteSettings.CheckerAfternoonEmployeeInitials = selectedEmployee.Initials;
                        }
                        else
                        {
                            DataAccess.TodaysRouteSettings.CheckerEmployeeID = selectedEmployee.ID;
                            DataAccess.TodaysRouteSettings.CheckerEmployeeInitials = selectedEmployee.Initials;
                        }
                        intent.PutExtra("CheckerEmployeeInitials", selectedEmployee.Initials);
                    }

                    // Confirmation modes update only DeviceID, not DeviceType or DeviceAndroidAPI.
                    DataAccess.TodaysRouteSettings.DeviceID = DeviceID;

                    if (!UpdateTodaysRoute())
                    {
                        // Error occurred saving today's route settings.
                    }
                    else
                    {
                        WriteLoginUserFile(selectedEmployee.ID);

                        // The caller gets Ok plus either DriverEmployeeInitials or
                        // CheckerEmployeeInitials.
                        SetResult(Result.Ok, intent);
                        Finish();
                    }
                }
                #endregion
                #endregion
            }
            else if (!string.IsNullOrEmpty(password))
            {
                #region -- Master Password Check --
                // Master-password mode compares the typed text with the caller's password and
                // returns Ok with no extras on a match.
                if (txtPassword.Text != password)
                {
                    Toast t = Toast.MakeText(this, Resources.GetString(Resource.String.message_password_incorrect), ToastLength.Long);
                    t.SetGravity(GravityFlags.Center, 0, 0);
                    t.Show();
                    txtPassword.Text = "";
                    return;
                }

                SetResult(Result.Ok);
                Finish();
                #endregion
            }
        }

        private void WriteLoginUserFile(long iD)
        {
            // The value written is TodaysRouteSettings.DriverEmployeeID as ASCII text. OnCreate
            // parses this file back to preselect the spinner on the next launch.
            File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LoginId.txt"), DataAccess.TodaysRouteSettings.DriverEmployeeID.ToString(), System.Text.Encoding.ASCII);
        }

        private void LaunchMainMenu(bool viewRouteMessages = false)
        {
            if (selectedEmployee != null)
            {
                // FirstLogin is stamped only once per route; if saving it fails, the main menu is
                // not opened.
                if (!DataAccess.TodaysRouteSettings.FirstLogin.HasValue)
                {
                    DataAccess.TodaysRouteSettings.FirstLogin = DateHelper.CurrentTime;
                    if (!UpdateTodaysRoute())
                    {
                        return;
                    }
                }

                // If any route message exists, the message screen opens first, and its Ok result
                // calls LaunchMainMenu(false).
                if (viewRouteMessages && DataAccess.Database.Table<RouteMessage>().Any())
                {
                    base.StartActivityForResult(typeof(ViewRouteMessageActivity), Resource.Id.menu_route_messages);
                }
                else
                {
                    Intent i = new Intent(this, typeof(MainMenuActivity));
                    i.PutExtra("DriverID", selectedEmployee.ID);
                    StartActivity(i);
                    // Login closes once the main menu starts, so Back does not return here; the
                    // Finish override still runs its cleanup.
                    Finish();
                }
            }
        }

        private bool UpdateTodaysRoute()
        {
            bool success = false;
            try
            {
                // Updates the existing TodaysRoute row in the database; any exception leaves
                // success false.
                DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
                success = true;
            }
            catch (Exception ex)
            {
                // Only an exact SQLiteException whose message contains "no such column" shows the
                // re-download dialog; other failures return false silently.
                if (ex.GetType() == typeof(SQLite.SQLiteException) && ex.Message.ToLower().Contains("no such column"))
                {
                    new AlertDialog.Builder(this).SetCancelable(false).SetTitle(Resource.String.heading_data_error).SetMessage(Resource.String.message_app_update_request_data)
                        .SetNeutralButton(Resource.String.action_ok, (sender, e) =>
                        {
                            // The dialog's button opens the transfer-parameters screen with
                            // NoData, reusing the btnLogin request code.
                            RunOnUiThread(() =>
                            {
                                Intent i = new Intent(this, typeof(TransferParametersActivity));
                                i.PutExtra("NoData", true);
                                StartActivityForResult(i, Resource.Id.btnLogin);
                            });
                        }).Create().Show();
                }
            }
            return success;
        }

        public override void OnBackPressed()
        {
            // Back skips the temp-file restore in Finish and returns Canceled to the caller.
            transferTempRMLiveFiles = false;
            base.SetResult(Result.Canceled);
            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                case Resource.Id.menu_signature:
                    if (resultCode == Result.Ok)
                    {
                        LaunchMainMenu(false);
                    }
                    break;
                case Resource.Id.menu_check_for_updates:
                    // Checked again whatever the result code, so the update screen keeps reopening
                    // until the version is current.
                    if(!MobileAdvancedCommunications.IsCurrentProgramVersion())
                       base.StartActivityForResult(typeof(TransferUpdateActivity), Resource.Id.menu_check_for_updates);
                    break;
                case Resource.Id.menu_route_messages:
                    if (resultCode == Result.Ok)
                    {
                        LaunchMainMenu(false);
                    }
                    break;
                // Covers the transfer-parameters requests made with the btnLogin request code, and
                // any other code.
                default:
                    if (resultCode == Result.Ok)
                    {
                        if (data != null && data.GetBooleanExtra("CloseApplication", false))
                        {
                            // The reload takes every employee with no mode or class filter and
                            // rebinds a newly looked-up spinner.
                            employeeList = DataAccess.Database.GetItems<Employee>().ToList();

                            spnEmployees = FindViewById<Spinner>(Resource.Id.spnEmployees);
                            spnEmployees.Adapter = new EmployeeAdapter(this, employeeList);
                        }
                        if (data != null && data.GetBooleanExtra("QuitApplication", false))
                        {
                            // A child screen's QuitApplication request closes this activity too.
                            this.Finish();
                        }
                    }
                    break;
            }
        }
    }
}
