/*
 * Shows a screen from which the user installs an already downloaded program update, downloads it
 * again, or opens transfer parameters. Installer status comes back as new intents to this same
 * instance and is handled in OnNewIntent. There, a successful uninstall starts the mapping
 * install, and a successful install flagged with MappingInstall starts the program install again.
 * Install failures are appended to an error log file and shown as toasts. The back button only
 * leaves the screen once the running program version is current.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.Utilities;
using SelviZa.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// SingleTop means that, while this activity is on top of the stack, an intent that launches it
    /// again goes to OnNewIntent on this instance instead of creating a new one.
    /// </summary>
    [Activity(Label = "@string/TransferUpdateActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    [SelviZaActivityAttribute(TitleResourceId = Resource.String.transfer_update_title)]
    public class TransferUpdateActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.transfer_update);

            FindViewById<Button>(Resource.Id.btnInstallUpdate).Click += new EventHandler(btnInstallUpdate_Click);
            FindViewById<Button>(Resource.Id.btnRedownloadUpdate).Click += new EventHandler(btnRedownloadUpdate_Click);
            FindViewById<ImageButton>(Resource.Id.btnTransferParameters).Click += new EventHandler(btnTransferParameters_Click);
            // The install button is enabled only if the update file exists when the screen is
            // created. Nothing in this class re-checks the file later, for example after a
            // redownload.
            FindViewById<Button>(Resource.Id.btnInstallUpdate).Enabled = System.IO.File.Exists(MobileAdvancedCommunications.ProgramUpdateFilename);
        }

        private void btnRedownloadUpdate_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TransferActivity));
            // The enum is stored as its int value under the "TransferType" key.
            intent.PutExtra("TransferType", (int)TransferType.UpdateDownload);
            // The button id doubles as the request code, so OnActivityResult can tell this
            // transfer's result apart.
            StartActivityForResult(intent, Resource.Id.btnRedownloadUpdate);
        }

        private void btnInstallUpdate_Click(object sender, EventArgs e)
        {
            MobileAdvancedCommunications.InstallUpdate(this);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            var extras = intent.Extras;
            // The action picks which status switch runs. Intents with any other action are
            // ignored.
            if (MobileAdvancedCommunications.PACKAGE_INSTALLED_ACTION.Equals(intent.Action))
            {
                int status = extras.GetInt(MobileAdvancedCommunications.EXTRAS_STATUS);
                string message = extras.GetString(MobileAdvancedCommunications.EXTRAS_STATUS_MESSAGE);
                switch (status)
                {
                    // For a pending user action, the status intent carries another intent under
                    // ExtraIntent, and that intent is started as is.
                    case MobileAdvancedCommunications.STATUS_PENDING_USER_ACTION:
                        {
                            Intent intentTemp = (Intent)extras.Get(Intent.ExtraIntent);
                            this.StartActivity(intentTemp);

                            break;
                        }
                    case MobileAdvancedCommunications.STATUS_SUCCESS:
                        {
                            Toast.MakeText(this, Resource.String.MsgUpdateSuccessful, ToastLength.Long).Show();
                            // The mapping add-on the program needs is in: the program follows.
                            if (intent.GetBooleanExtra("MappingInstall", false))
                                MobileAdvancedCommunications.InstallUpdate(this);
                            break;
                        }
                    // Every failure status takes one path: the status and its message are
                    // formatted into a text that is both logged and shown.
                    case MobileAdvancedCommunications.STATUS_FAILURE:
                    case MobileAdvancedCommunications.STATUS_FAILURE_ABORTED:
                    case MobileAdvancedCommunications.STATUS_FAILURE_BLOCKED:
                    case MobileAdvancedCommunications.STATUS_FAILURE_CONFLICT:
                    case MobileAdvancedCommunications.STATUS_FAILURE_INCOMPATIBLE:
                    case MobileAdvancedCommunications.STATUS_FAILURE_INVALID:
                    case MobileAdvancedCommunications.STATUS_FAILURE_STORAGE:
                        {
                            string log = string.Format(GetString(Resource.String.MsgUpdateNotSuccessfulRedownload), status, message);
                            // Create plus Dispose makes sure the file exists and releases the
                            // handle before the appends below open it.
                            if (!System.IO.File.Exists(MobileAdvancedCommunications.InstallErrorLogFilename))
                            {
                                System.IO.File.Create(MobileAdvancedCommunications.InstallErrorLogFilename).Dispose();
                            }

                            System.IO.File.AppendAllText(MobileAdvancedCommunications.InstallErrorLogFilename, System.Environment.NewLine);
                            // Each entry is framed by line breaks, for example a blank line, then
                            // "time - text", then a line break.
                            System.IO.File.AppendAllText(MobileAdvancedCommunications.InstallErrorLogFilename, System.Environment.NewLine + DateHelper.CurrentTime.ToString() + " - " + log);
                            System.IO.File.AppendAllText(MobileAdvancedCommunications.InstallErrorLogFilename, System.Environment.NewLine);

                            Toast.MakeText(this, log, ToastLength.Long).Show();
                            break;
                        }
                    // Any other status only shows the generic message with its number.
                    default:
                        {
                            Toast.MakeText(this, string.Format(GetString(Resource.String.MsgUpdateNotSuccessful), status), ToastLength.Long).Show();
                            break;
                        }

                }
            }
            else if (MobileAdvancedCommunications.PACKAGE_UNINSTALLED_ACTION.Equals(intent.Action))
            {
                int status = extras.GetInt(MobileAdvancedCommunications.EXTRAS_STATUS);
                string message = extras.GetString(MobileAdvancedCommunications.EXTRAS_STATUS_MESSAGE);
                switch (status)
                {
                    case MobileAdvancedCommunications.STATUS_PENDING_USER_ACTION:
                        {
                            Intent intentTemp = (Intent)extras.Get(Intent.ExtraIntent);
                            this.StartActivity(intentTemp);

                            break;
                        }
                    // A successful uninstall starts the mapping install. If that install's success
                    // intent carries MappingInstall set to true, the success branch above then
                    // runs InstallUpdate. This switch has no default, so failed uninstalls produce
                    // no message.
                    case MobileAdvancedCommunications.STATUS_SUCCESS:
                        {
                            MappingInstall.InstallMapping(this);
                            break;
                        }
                }
            }
        }

        private void btnTransferParameters_Click(object sender, EventArgs e)
        {
            // The request code is the btnTransferOptions id, which neither branch of
            // OnActivityResult matches, so this activity takes no action on its result.
            StartActivityForResult(typeof(TransferParametersActivity), Resource.Id.btnTransferOptions);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // For either matched request code, only Result.Ok makes this screen return Ok and
            // close. Any other result leaves it open.
            if (requestCode == Resource.Id.btnInstallUpdate)
            {
                if (resultCode == Result.Ok)
                {
                    SetResult(Result.Ok);
                    this.Finish();
                }
            }
            else if (requestCode == Resource.Id.btnRedownloadUpdate)
            {
                if (resultCode == Result.Ok)
                {
                    SetResult(Result.Ok);
                    this.Finish();
                }
            }
        }

        public override void OnBackPressed()
        {
            // When the installed version is not current, the back press is swallowed and the user
            // stays on this screen.
            if (MobileAdvancedCommunications.IsCurrentProgramVersion())
            {
                base.OnBackPressed();
            }
        }

    }
}
