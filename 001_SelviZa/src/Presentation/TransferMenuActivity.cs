/*
 * Shows the transfer menu and starts the transfer screens. Download and upload-and-download each
 * launch TransferActivity with a "TransferType" int extra, using the tapped button's id as the
 * request code. Upload opens a separate menu, and parameters open their own screen.
 * OnActivityResult uses the request code to tell which transfer finished and builds a success
 * message from the returned route and date extras. It then either shows that message and finishes
 * with Result.Ok, or, when IsCurrentProgramVersion is false, starts TransferUpdateActivity under
 * the same request code. EnableButtons disables the combined button whenever the invoice header
 * table is empty or cannot be read.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/TransferMenuActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.TransferMenuActivity)]
    public class TransferMenuActivity : MangoMobileActivity
    {
        /// <summary>
        /// Wires the four image buttons to their handlers and then runs EnableButtons, so the
        /// combined upload-and-download button starts disabled when there are no invoice headers.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the TransferMenu layout resource
            SetContentView(Resource.Layout.TransferMenu);
            // Set the event handlers
            FindViewById<ImageButton>(Resource.Id.btnUploadAndDownload).Click += btnUploadAndDownload_Click;
            FindViewById<ImageButton>(Resource.Id.btnUpload).Click += btnUpload_Click;
            FindViewById<ImageButton>(Resource.Id.btnDownload).Click += btnDownload_Click;
            FindViewById<ImageButton>(Resource.Id.btnTransferParameters).Click += btnTransferParameters_Click;
            EnableButtons();
        }

        private void EnableButtons()
        {
            try
            {
                // A count of zero means there is nothing to upload, so the combined button is
                // switched off; this method only ever clears Enabled and never sets it back to
                // true.
                if (DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Count() == 0)
                    FindViewById<ImageButton>(Resource.Id.btnUploadAndDownload).Enabled = false;
            }
            catch (Exception ex)
            {
                // A failed read is treated like an empty table: the error is logged and the
                // combined button is disabled, so the exception does not escape OnCreate or
                // OnActivityResult.
                DataAccess.Log(LoggingLevel.Error, LoggingType.System, "Error checking invoice header table for data", ex);
                FindViewById<ImageButton>(Resource.Id.btnUploadAndDownload).Enabled = false;
            }
        }

        void btnTransferParameters_Click(Object sender, System.EventArgs e)
        {
            // The button id doubles as the request code; OnActivityResult has no case for it, so
            // returning from the parameters screen only re-runs EnableButtons.
            StartActivityForResult(typeof(TransferParametersActivity), Resource.Id.btnTransferParameters);
        }

        void btnDownload_Click(object sender, System.EventArgs e)
        {
            // A download is refused while any invoice headers exist, so stored transactions must
            // be uploaded first; the dialog's button just closes it.
            if (DataAccess.TransactionDatabase.Table<TransactionInvoiceHeader>().Count() != 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.Invoice_MustUploadBeforeDownload).SetPositiveButton(Resource.String.Button_Continue, delegate { /* do nothing */ }).Create().Show();
                return;
            }

            // Load the progress activity
            var intent = new Intent(this, typeof(TransferActivity));
            // The enum travels as its int value under the "TransferType" key, the same key the
            // upload-and-download path uses.
            intent.PutExtra("TransferType", (int)MobileAdvancedCommunications.TransferType.Download);
            // Request code btnDownload routes the result to the first case in OnActivityResult.
            StartActivityForResult(intent, Resource.Id.btnDownload);
        }

        void btnUpload_Click(object sender, System.EventArgs e)
        {
            // Plain StartActivity, so no result comes back to this menu from the upload menu.
            StartActivity(typeof(UploadTransactionsMenuActivity));
        }

        void btnUploadAndDownload_Click(object sender, System.EventArgs e)
        {
            int messageResource = 0;       // OK, no check has been made.
            if (!IsOkayToUnload(false, ref messageResource))    // Allowing unload, cancel if not.
            {
                // When IsOkayToUnload returns false, the resource id it left in messageResource
                // becomes the dialog text and the transfer is not started.
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage(messageResource).SetPositiveButton(Resource.String.Button_Continue, delegate { });
                Dialog dialog = builder.Create();
                dialog.Show();
                return;
            }

            // Load the progress activity
            var intent = new Intent(this, typeof(TransferActivity));
            intent.PutExtra("TransferType", (int)MobileAdvancedCommunications.TransferType.UploadAndDownload);
            // Request code btnUploadAndDownload selects the second case in OnActivityResult.
            StartActivityForResult(intent, Resource.Id.btnUploadAndDownload);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Close the activity if dependent (confident) activity closes
            switch (requestCode)
            {
                case Resource.Id.btnDownload:
                    // Cancelled or failed transfers show no message, but EnableButtons still runs
                    // after the switch.
                    if (resultCode == Result.Ok)
                    {
                        string message = GetString(Resource.String.Transfer_Download_Success);
                        if (data != null)
                        {
                            string route = data.GetStringExtra("Route");
                            string fromDate = data.GetStringExtra("DateFrom");
                            string toDate = data.GetStringExtra("DateTo");
                            // With no DateTo, or one equal to DateFrom, the third format argument
                            // is empty; otherwise it is Transfer_Download_ToDate filled with
                            // DateTo, so a range reads as route, start date and end date.
                            bool oneDate = string.IsNullOrEmpty(toDate) || toDate.Equals(fromDate);
                            message = message + System.Environment.NewLine + System.Environment.NewLine
                                              + string.Format(GetString(Resource.String.Transfer_UploadDownload_RouteDate),
                                                              route, fromDate,
                                                              !oneDate ? string.Format(GetString(Resource.String.Transfer_Download_ToDate), toDate) : "");
                        }
                        // When the version is not current, TransferUpdateActivity is started under
                        // the same request code, so its Ok result re-enters this case and the
                        // version is checked again.
                        if (MobileAdvancedCommunications.IsCurrentProgramVersion())
                        {
                            // Show the confirmation dialog and the download success information
                            new AlertDialog.Builder(this).SetPositiveButton(Resource.String.Button_Continue, DownloadCloseApplication_Click)
                                                         .SetCancelable(false).SetMessage(message).Create().Show();
                            // Show does not block, so the downloaded APK is deleted while the
                            // non-cancelable dialog is still on screen.
                            MobileAdvancedCommunications.DeleteMangoMobileAPK();
                        }
                        else
                            StartActivityForResult(typeof(TransferUpdateActivity), Resource.Id.btnDownload);
                    }
                    break;

                case Resource.Id.btnUploadAndDownload:
                    if (resultCode == Result.Ok)
                    {
                        string message = GetString(Resource.String.Transfer_UploadDownload_Success);
                        if (data != null)
                        {
                            string route = data.GetStringExtra("Route");
                            // Only a single Date extra is read here, so unlike the download case
                            // the third format argument is always empty.
                            string date = data.GetStringExtra("Date");
                            message = message + System.Environment.NewLine + System.Environment.NewLine
                                              + string.Format(GetString(Resource.String.Transfer_UploadDownload_RouteDate), route, date, "");
                        }
                        if (MobileAdvancedCommunications.IsCurrentProgramVersion())
                        {
                            // Show the confirmation dialog and the download success information
                            new AlertDialog.Builder(this).SetPositiveButton(Resource.String.Button_Continue, UploadAndDownloadCloseApplication_Click)
                                                         .SetCancelable(false).SetMessage(message).Create().Show();
                            MobileAdvancedCommunications.DeleteMangoMobileAPK();
                        }
                        else  // Found new program, get and install it now
                            StartActivityForResult(typeof(TransferUpdateActivity), Resource.Id.btnUploadAndDownload);
                    }
                    break;
            }
            // Runs after every result, cancelled ones included, since a transfer may have emptied
            // or filled the invoice table.
            EnableButtons();
        }

        /// <summary>
        /// Positive-button handler of the non-cancelable success dialog; finishing with Result.Ok
        /// hands the outcome back to whichever activity started this menu for a result.
        /// </summary>
        void UploadAndDownloadCloseApplication_Click(Object sender, DialogClickEventArgs e)
        {
            // Upload and Download Loaded OK, Reload the activities, open the menu after reload
            SetResult(Result.Ok);
            Finish();
        }

        /// <summary>
        /// Same as the upload-and-download handler, but for the download success dialog.
        /// </summary>
        void DownloadCloseApplication_Click(Object sender, DialogClickEventArgs e)
        {
            // Download Loaded OK, Reload the activities, open the menu after reload
            SetResult(Result.Ok);
            Finish();
        }

    }
}
