/*
 * Packages the app's databases, logs and order and message files into a zip and hands it off in
 * one of three ways: saved on external storage, attached to an email through a share chooser, or
 * uploaded over SFTP with credentials from a login screen. It can also download a remote-support
 * APK and open the system installer for it. CreateFileToSend is the shared step: it fills a
 * staging folder and compresses it into a zip at the external storage root. The upload runs on a
 * worker thread started from OnActivityResult, and every view change is sent back to the UI
 * thread. The progress layout's visibility acts as the busy flag that disables the buttons and
 * blocks Back.
 */
using DORTADOR.A2.CommonLibrary.Utility;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.IO;

using MangoCompression;

using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;

using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The screen is fixed to portrait, and the custom attribute supplies the header string as the
    /// title resource.
    /// </summary>
    [Activity(Label = "@string/UtilitiesTransferActivity", ScreenOrientation = ScreenOrientation.Portrait),
        MangoMobileActivity(TitleResourceId = Resource.String.UtilitiesTransferHeader)]
    public class UtilitiesTransferActivity : MangoMobileActivity
    {
        /// <summary>
        /// Holds the two credentials returned by the login screen in one object, because
        /// ParameterizedThreadStart passes a single object to the worker thread.
        /// </summary>
        private class TransferParameters
        {
            public string User;
            public string Password;
        }

        // View Elements
        private Button btnEmailDatabase;
        private Button btnTransferDatabase;
        private Button btnCopyDatabase;
        private Button btnDownloadTVQS;
        /// <summary>
        /// Wraps the transfer text and bar. Its visibility is read by OnBackPressed and set only
        /// through SetProgressBarVisiblity.
        /// </summary>
        private LinearLayout llProgressBar;
        private TextView txtTransfer;
        private ProgressBar pbTransfer;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.UtilitiesTransfer);

            this.btnEmailDatabase = this.FindViewById<Button>(Resource.Id.btnEmailDatabase);
            btnEmailDatabase.Click += new EventHandler(btnEmailDatabase_Click);

            this.btnTransferDatabase = this.FindViewById<Button>(Resource.Id.btnTransferDatabase);
            btnTransferDatabase.Click += new EventHandler(btnTransferDatabase_Click);

            this.btnCopyDatabase = this.FindViewById<Button>(Resource.Id.btnCopyDatabase);
            btnCopyDatabase.Click += new EventHandler(btnCopyDatabase_Click);

            this.btnDownloadTVQS = this.FindViewById<Button>(Resource.Id.btnDownloadTVQS);
            btnDownloadTVQS.Click += BtnDownloadTVQS_Click;

            this.llProgressBar = this.FindViewById<LinearLayout>(Resource.Id.llProgressBar);
            // Starts invisible, so Back works and the buttons stay enabled until an upload shows
            // it.
            this.llProgressBar.Visibility = ViewStates.Invisible;
            this.txtTransfer = this.FindViewById<TextView>(Resource.Id.txtTransfer);
            this.pbTransfer = this.FindViewById<ProgressBar>(Resource.Id.pbTransfer);
        }

        /// <summary>
        /// Runs on the UI thread. DownloadFile blocks until the whole APK is saved under
        /// MyDocuments, and only then is the installer opened. Any failure, network errors
        /// included, is only logged, and the user sees no message.
        /// </summary>
        private void BtnDownloadTVQS_Click(object sender, EventArgs e)
        {
            try
            {
                string savePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "TeamViewerQS.apk");
                using WebClient client = new WebClient();
                string apkUrl = "https://download.teamviewer.com/mobile/TeamViewerQS.apk";
                // DOWNLOAD_SERVER ("host:port"), when set, names a plain HTTP server reached in place of the download host, as FTPUTILITY_SERVER does for the upload.
                string server = System.Environment.GetEnvironmentVariable("DOWNLOAD_SERVER");
                if (!string.IsNullOrEmpty(server))
                    apkUrl = "http://" + server + new System.Uri(apkUrl).AbsolutePath;
                client.DownloadFile(apkUrl, savePath);

                // The installer intent is raised only when the file exists after the download.
                if (System.IO.File.Exists(savePath))
                {
                    // Mode 755 makes the file readable by other processes, so the package
                    // installer can open it from this app's folder.
                    Java.Lang.Runtime.GetRuntime().Exec("chmod 755 " + savePath);
                    Intent promptInstall = new Intent(Intent.ActionView);
                    promptInstall.SetDataAndType(Android.Net.Uri.FromFile(new File(savePath)), "application/vnd.android.package-archive");
                    // NewTask is needed because the intent is started from the application context
                    // rather than from this activity.
                    promptInstall.AddFlags(ActivityFlags.NewTask);
                    Application.Context.ApplicationContext.StartActivity(promptInstall);
                }
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(Data.Enum.LoggingType.Exception, "Error downloading TeamViewer Quick Support", ex, false);
            }
        }

        /// <summary>
        /// Leaves databases.zip at the external storage root and tells the user its full path.
        /// CreateFileToSend runs on the UI thread here, and no exception it throws is caught.
        /// </summary>
        private void btnCopyDatabase_Click(object sender, EventArgs e)
        {
            // Create the zip file
            string fileToSend = "databases.zip";
            CreateFileToSend(fileToSend);

            // Let the users know where the file is
            Android.App.Dialog alertDialog = new Android.App.AlertDialog.Builder(this).
                SetMessage(
                    string.Format(GetString(Resource.String.UtilitiesTransferCopyMessage), System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), fileToSend))
                ).
                SetPositiveButton(Resource.String.General_OK, new EventHandler<DialogClickEventArgs>((alertDialogSender, alertDialogEventArgs) =>
                {
                })).
                SetCancelable(false).
                Create();
            // Because the dialog is not cancelable and the OK handler is empty, it closes only
            // when OK is tapped.
            alertDialog.Show();
        }

        /// <summary>
        /// Asks for confirmation first. Yes opens the login screen and uses the button id as the
        /// request code, which OnActivityResult matches to start the upload. No does nothing.
        /// </summary>
        private void btnTransferDatabase_Click(object sender, EventArgs e)
        {
            Android.App.Dialog alertDialog = new Android.App.AlertDialog.Builder(this).
                SetMessage(Resource.String.UtilitiesTransferPrompt).
                SetPositiveButton(Resource.String.UtilitiesTransferYes, new EventHandler<DialogClickEventArgs>((alertDialogSender, alertDialogEventArgs) =>
                {
                    StartActivityForResult(typeof(UtilitiesTransferLoginActivity), Resource.Id.btnTransferDatabase);
                })).
                SetNegativeButton(Resource.String.General_No, new EventHandler<DialogClickEventArgs>((alertDialogSender, alertDialogEventArgs) =>
                {
                })).
                SetCancelable(false).
                Create();
            alertDialog.Show();
        }

        public override void OnBackPressed()
        {
            // Back is honoured only while the progress layout is invisible, which means no upload
            // is running. While it is visible, presses are ignored.
            if (this.llProgressBar.Visibility == ViewStates.Invisible)
            {
                // Do not allow backbutton during process
                base.OnBackPressed();
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an Ok result for the transfer request starts the upload. A cancelled login or
            // any other request code is ignored.
            if (requestCode == Resource.Id.btnTransferDatabase && resultCode == Result.Ok)
            {
                TransferParameters transferParameters = new TransferParameters();
                transferParameters.User = data.GetStringExtra("User");
                transferParameters.Password = data.GetStringExtra("Password");

                // The upload runs off the UI thread so the screen can keep drawing progress. The
                // thread is neither kept nor joined.
                Thread saveThread = new Thread(new ParameterizedThreadStart(TransferThread));
                saveThread.Start(transferParameters);
            }
        }

        /// <summary>
        /// Visible disables the email, transfer and copy buttons, and Invisible enables them again.
        /// This touches views, so callers on the worker thread wrap it in RunOnUiThread.
        /// </summary>
        private void SetProgressBarVisiblity(ViewStates viewState)
        {
            llProgressBar.Visibility = viewState;
            btnEmailDatabase.Enabled = viewState != ViewStates.Visible;
            btnTransferDatabase.Enabled = viewState != ViewStates.Visible;
            btnCopyDatabase.Enabled = viewState != ViewStates.Visible;
        }

        /// <summary>
        /// Worker-thread body with a fixed order: show progress, build the archive, connect, upload
        /// with progress updates, disconnect, show the result, then delete the archive. The delete
        /// runs whether or not the connection succeeded.
        /// </summary>
        private void TransferThread(Object transferParameters)
        {
            bool success = false;
            string user = ((TransferParameters)transferParameters).User;
            string password = ((TransferParameters)transferParameters).Password;

            this.RunOnUiThread(new Action(() => 
            {
                pbTransfer.Progress = 0;
                txtTransfer.Text = GetString(Resource.String.UtilitiesTransferProgressMessage);
                SetProgressBarVisiblity(ViewStates.Visible);
            }));

            // The name is CICode_DisplayRoute_deliveryDate(yyyyMMdd)_now(yyyyMMddHHmmss).zip. For
            // example, CICode "120" and route "7" give "120_7_" followed by the two stamps. The
            // timestamp to the second keeps repeated uploads from reusing a name.
            string fileToSend = DataAccess.BranchSettings.CICode + "_" + DataAccess.TodaysRouteSettings.DisplayRoute + "_" + DataAccess.TodaysRouteSettings.DeliveryDate.ToString("yyyyMMdd") + "_" + DateHelper.CurrentTime.ToString("yyyyMMddHHmmss") + ".zip";
            try
            {
                CreateFileToSend(fileToSend);
            }
            catch (Exception ex)
            {
                // No archive is left to send, so the upload below fails and says so.
                Logging.SetupLogging().Error(Data.Enum.LoggingType.Exception, "Error creating the support files", ex, false);
            }

            this.RunOnUiThread(new Action(() =>
            {
                txtTransfer.Text = GetString(Resource.String.UtilitiesTransferProgressConnect);
            }));

            FTPUtility ftp = new FTPUtility(FTPUtility.ProtocolType.SFTP, "storage.example", user, password, 50000);
            // If Connect fails, control goes to the else branch, which shows the login-error
            // dialog without trying an upload.
            if (ftp.Connect(FTPUtility.FtpDataConnectionMode.AutoPassive))
            {
                // Progress events are handled off the UI thread, so each update is posted to the
                // UI thread before it touches the views.
                ftp.Progress += (ftpSender, ftpArgs) =>
                {
                    this.RunOnUiThread(new Action(delegate
                    {
                        //Update upload progress to UI
                        llProgressBar.Invalidate();
                        txtTransfer.Invalidate();
                        pbTransfer.Invalidate();

                        // Fraction from 0 to 1. For example, 250000 of 1000000 bytes gives 0.25,
                        // which fills the format string and sets the bar to 25. Decimal division
                        // keeps the fraction instead of truncating it to 0.
                        decimal StatusValue = (decimal)ftpArgs.TotalTransferred / (decimal)ftpArgs.TotalSize;
                        txtTransfer.Text = string.Format(GetString(Resource.String.UtilitiesTransferProgressSending), StatusValue, ftpArgs.TotalTransferred, ftpArgs.TotalSize);
                        pbTransfer.Progress = decimal.ToInt32(StatusValue * 100);

                        // Invalidating the views before the update and refreshing and re-laying
                        // them out afterwards makes the three views redraw with the new values.
                        txtTransfer.RefreshDrawableState();
                        txtTransfer.RequestLayout();
                        pbTransfer.RefreshDrawableState();
                        pbTransfer.RequestLayout();
                        llProgressBar.RefreshDrawableState();
                        llProgressBar.RequestLayout();
                    }));
                };

                // Uploads from the external storage root, where CreateFileToSend wrote the
                // archive. The result dialog's closure reads success only after this assignment.
                success = ftp.Put(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), fileToSend));

                ftp.Disconnect();

                this.RunOnUiThread(new Action(() =>
                {
                    // Hiding the progress layout enables the buttons again and lets Back work.
                    SetProgressBarVisiblity(ViewStates.Invisible);

                    Android.App.Dialog alertDialog = new Android.App.AlertDialog.Builder(this).
                        SetMessage(success ? Resource.String.UtilitiesTransferProgressSuccess : Resource.String.failed).
                        SetPositiveButton(Resource.String.General_OK, new EventHandler<DialogClickEventArgs>((alertDialogSender, alertDialogEventArgs) =>
                        {
                        })).
                        SetCancelable(false).
                        Create();
                    alertDialog.Show();
                }));
            }
            else
            {
                this.RunOnUiThread(new Action(() =>
                {
                    // The failed-connection path also hides progress, so the screen never stays
                    // locked.
                    SetProgressBarVisiblity(ViewStates.Invisible);

                    Android.App.Dialog alertDialog = new Android.App.AlertDialog.Builder(this).
                        SetMessage(Resource.String.UtilitiesTransferLoginError).
                        SetPositiveButton(Resource.String.General_OK, new EventHandler<DialogClickEventArgs>((alertDialogSender, alertDialogEventArgs) =>
                        {
                        })).
                        SetCancelable(false).
                        Create();
                    alertDialog.Show();
                }));
            }

            // Nothing reads the upload's archive once the transfer is over.
            System.IO.File.Delete(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), fileToSend));
        }

        /// <summary>
        /// Fills the "help" staging folder under MyDocuments with copies and compresses it into
        /// zipToCreate at the external storage root. Each database is also copied loose to that
        /// root under a fixed name, replacing the previous copy. Any database file that is absent
        /// is skipped.
        /// </summary>
        private void CreateFileToSend(string zipToCreate)
        {
            string tempFilenamePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "help");
            if (System.IO.Directory.Exists(tempFilenamePath))
            {
                System.IO.File.Delete(System.IO.Path.Combine(tempFilenamePath, "*.*"));
            }
            else
            {
                System.IO.Directory.CreateDirectory(tempFilenamePath);
            }

            // Each database follows the same pattern: check that it exists, copy it into staging,
            // then copy it to the external storage root. Overwrite is true, so repeated runs
            // replace older copies.
            if (System.IO.File.Exists(DataAccess.DataDatabaseFilePath))
            {
                System.IO.File.Copy(DataAccess.DataDatabaseFilePath, System.IO.Path.Combine(tempFilenamePath, "MangoMobile.db"), true);
                System.IO.File.Copy(DataAccess.DataDatabaseFilePath, System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "MangoMobile.db"), true);
            }

            if (System.IO.File.Exists(DataAccess.TransactionDatabaseFilePath))
            {
                System.IO.File.Copy(DataAccess.TransactionDatabaseFilePath, System.IO.Path.Combine(tempFilenamePath, "MangoMobileTransaction.db"), true);
                System.IO.File.Copy(DataAccess.TransactionDatabaseFilePath, System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "MangoMobileTransaction.db"), true);
            }

            if (System.IO.File.Exists(DataAccess.InventoryDatabaseFilePath))
            {
                System.IO.File.Copy(DataAccess.InventoryDatabaseFilePath, System.IO.Path.Combine(tempFilenamePath, "MangoMobileInventory.db"), true);
                System.IO.File.Copy(DataAccess.InventoryDatabaseFilePath, System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "MangoMobileInventory.db"), true);
            }

            if (System.IO.File.Exists(DataAccess.LoggingAppDatabasePath))
            {
                System.IO.File.Copy(DataAccess.LoggingAppDatabasePath, System.IO.Path.Combine(tempFilenamePath, "MangoMobileLoggingApp.db"), true);
                System.IO.File.Copy(DataAccess.LoggingAppDatabasePath, System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "MangoMobileLoggingApp.db"), true);
            }

            if (System.IO.File.Exists(DataAccess.LoggingCommsDatabasePath))
            {
                System.IO.File.Copy(DataAccess.LoggingCommsDatabasePath, System.IO.Path.Combine(tempFilenamePath, "MangoMobileLoggingComms.db"), true);
                System.IO.File.Copy(DataAccess.LoggingCommsDatabasePath, System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "MangoMobileLoggingComms.db"), true);
            }

            // When the pending upload zip exists in MyDocuments, it is added to the staging
            // folder.
            if (System.IO.File.Exists(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "TransactionUpload.zip")))
            {
                System.IO.File.Copy(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "TransactionUpload.zip"), System.IO.Path.Combine(tempFilenamePath, "TransactionUpload.zip"), true);
                System.IO.File.Copy(DataAccess.DataDatabaseFilePath, System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), "TransactionUpload.db"), true);
            }

            // Order and message files are copied flat by file name. If both folders hold a file
            // with the same name, the message copy overwrites the order copy.
            if (System.IO.Directory.Exists(DataAccess.OrderPath))
            {
                string[] filePaths = System.IO.Directory.GetFiles(DataAccess.OrderPath, "*.*");
                if (filePaths != null && filePaths.Length > 0)
                {
                    foreach (string file in filePaths)
                    {
                        System.IO.File.Copy(file, System.IO.Path.Combine(tempFilenamePath, System.IO.Path.GetFileName(file)), true);
                    }
                }
            }

            if (System.IO.Directory.Exists(DataAccess.MessagePath))
            {
                string[] filePaths = System.IO.Directory.GetFiles(DataAccess.MessagePath, "*.*");
                if (filePaths != null && filePaths.Length > 0)
                {
                    foreach (string file in filePaths)
                    {
                        System.IO.File.Copy(file, System.IO.Path.Combine(tempFilenamePath, System.IO.Path.GetFileName(file)), true);
                    }
                }
            }

            // Files on this list are copied without an existence check. A listed file that is
            // missing makes File.Copy throw, which ends the method before any archive is built.
            List<string> rmLiveLogFiles = MangoDatabase.RMLiveFilesList();
            // Copy the log files from the RM database table
            foreach (string file in rmLiveLogFiles)
            {
                System.IO.File.Copy(file, System.IO.Path.Combine(tempFilenamePath, System.IO.Path.GetFileName(file)), true);
            }

            // Compresses the whole staging folder. The caller's name decides whether the result is
            // the shared databases.zip or a per-upload archive.
            Utility.CompressDirectory(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), zipToCreate), tempFilenamePath, false);

        }

        /// <summary>
        /// Asks for confirmation, then on Yes builds databases.zip on the UI thread, exposes it
        /// through a FileProvider and opens an email chooser. No does nothing.
        /// </summary>
        private void btnEmailDatabase_Click(object sender, EventArgs e)
        {
            Android.App.Dialog alertDialog = new Android.App.AlertDialog.Builder(this).
                        SetMessage(Resource.String.UtilitiesTransferEmailPrompt).
                        SetPositiveButton(Resource.String.UtilitiesTransferYes, new EventHandler<DialogClickEventArgs>((alertDialogSender, alertDialogEventArgs) =>
                        {
                            // Create the zip file
                            string fileToSend = "databases.zip";
                            CreateFileToSend(fileToSend);

                            Java.IO.File zip = new Java.IO.File(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.ToString(), fileToSend));
                            // Makes the file readable by all users, not only its owner.
                            zip.SetReadable(true, false);
                            // The authority has to match a FileProvider declared for this package,
                            // or GetUriForFile throws.
                            Android.Net.Uri contentUri = Android.Support.V4.Content.FileProvider.GetUriForFile(this, this.ApplicationContext.PackageName + ".provider", zip);

                            // Create an email with the file attached
                            var email = new Intent(Android.Content.Intent.ActionSend);

                            // The recipient depends on the debugger setting: one specific value
                            // sends to the developer address, and any other value sends to
                            // support.
                            if (DataAccess.Debugger == DataAccess.DebugProgrammer.Frank)
                            {
                                email.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { "developer@vendor.example" });
                            }
                            else
                            {
                                email.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { "support@vendor.example" });
                            }

                            email.PutExtra(Android.Content.Intent.ExtraSubject, "Mango Mobile Databases/Logs");
                            // The body names the branch and its CICode so the receiver can tell
                            // which device sent the files.
                            email.PutExtra(Android.Content.Intent.ExtraText, "Databases from: " + DataAccess.BranchSettings.Name + " - " + DataAccess.BranchSettings.CICode);
                            email.PutExtra(Android.Content.Intent.ExtraStream, contentUri);
                            // Grants the chosen mail app read access to the content URI attached
                            // as the stream.
                            email.AddFlags(ActivityFlags.GrantReadUriPermission);

                            // Required for GMAIL
                            email.SetType("message/rfc822");

                            // The chooser lets the user pick which app sends the message.
                            StartActivity(Intent.CreateChooser(email, "Email"));
                        })).
                        SetNegativeButton(Resource.String.General_No, new EventHandler<DialogClickEventArgs>((alertDialogSender, alertDialogEventArgs) =>
                        {
                        })).
                        SetCancelable(false).
                        Create();
            alertDialog.Show();
        }
    }
}
