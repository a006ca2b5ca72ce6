/*
 * Runs one transfer off the UI thread and reports its progress on screen. OnCreate reads the
 * transfer type and optional archive tag, then starts a BackgroundWorker whose work is Transfer.
 * Transfer picks the MobileAdvancedCommunications calls by type and posts status lines through
 * ReportProgress, which Worker_ProgressChanged applies to the labels and progress bar. Download
 * paths fill the shared result intent through RouteResult, and Worker_RunWorkerCompleted returns
 * it with Ok only when the work succeeded without error or cancellation. The single button cancels
 * while the worker is busy and closes the screen afterwards.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Data;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The transfer screen: runs the transfer named by the "TransferType" extra (an archive upload
    /// also gets its "ArchiveTag") on a BackgroundWorker and shows the progress it reports. Returns
    /// Ok with Route and DateFrom/DateTo (download) or Date (upload and download); Canceled when
    /// cancelled, or closed after a failure.
    /// </summary>
    [Activity(Label = "@string/TransferActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.TransferActivity)]
    public class TransferActivity : SelviZaActivity
    {
        private BackgroundWorker worker;
        private TransferType transferType;
        private UploadArchiveTag archiveTag;
        /// <summary>
        /// Filled on the worker's thread by RouteResult and returned on success; it stays empty for
        /// the transfer types that never call RouteResult.
        /// </summary>
        private readonly Intent result = new Intent();
        private TextView lblStatus;
        private ProgressBar pbrTransfer;
        private Button btnTransferAction;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TransferStatus);

            lblStatus = FindViewById<TextView>(Resource.Id.lblStatus);
            pbrTransfer = FindViewById<ProgressBar>(Resource.Id.pbrTransfer);
            btnTransferAction = FindViewById<Button>(Resource.Id.btnTransferAction);
            btnTransferAction.Text = GetString(Resource.String.Cancel);
            btnTransferAction.Click += btnTransferAction_Click;

            // Read before the worker starts, since Transfer uses these fields from the worker's
            // thread.
            transferType = (TransferType)Intent.GetIntExtra("TransferType", -1);
            archiveTag = Intent.GetSerializableExtra("ArchiveTag") as UploadArchiveTag;

            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // The bool that Transfer returns becomes e.Result, which Worker_RunWorkerCompleted
            // reads.
            worker.DoWork += (sender, e) => e.Result = Transfer(new MobileAdvancedCommunications(worker, this));
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker's thread.
        /// </summary>
        private bool Transfer(MobileAdvancedCommunications mac)
        {
            // Each case except DownloadMap posts a status line before running its calls; a type
            // with no case returns false.
            switch (transferType)
            {
                case TransferType.Download:
                    ShowStatusFromWorker(Resource.String.TransferStatus_Download);
                    // The && chain stops at the first failure, so the route extras are written
                    // only after a successful download; RouteResult always returns true so that it
                    // can sit in the chain.
                    return mac.DownloadRouteData(false) && RouteResult("DateFrom", "DateTo");
                case TransferType.RequestCompany:
                    ShowStatusFromWorker(Resource.String.TransferStatus_Download);
                    return mac.DownloadRouteData(true);
                case TransferType.UploadToday:
                    ShowStatusFromWorker(Resource.String.TransferStatus_UploadToday);
                    return Upload(mac, archiveTag == null ? 0 : archiveTag.ArchiveNumber);
                case TransferType.UploadArchive1:
                case TransferType.UploadArchive2:
                case TransferType.UploadArchive3:
                case TransferType.UploadArchive4:
                case TransferType.UploadArchive5:
                    ShowStatusFromWorker(Resource.String.TransferStatus_UploadArchive);
                    // The archive number is the type's distance from UploadArchive1 plus one, so a
                    // type two places after UploadArchive1 gives archive 3.
                    return Upload(mac, transferType - TransferType.UploadArchive1 + 1);
                case TransferType.UploadAndDownload:
                case TransferType.Normal:
                    ShowStatusFromWorker(Resource.String.TransferStatus_UploadAndDownload);
                    // Upload runs first, then download; a cancel requested during the upload stops
                    // the chain before the download starts. This path writes Date rather than
                    // DateFrom and DateTo.
                    return Upload(mac, 0) && !worker.CancellationPending && mac.DownloadRouteData(false) && RouteResult("Date");
                case TransferType.SyncPublish:
                case TransferType.UpdateDownload:
                    ShowStatusFromWorker(Resource.String.TransferStatus_UpdateOnly);
                    return mac.DownloadProgramUpdate();
                case TransferType.DownloadMap:
                    return mac.DownloadMap();
            }
            return false;
        }

        /// <summary>
        /// An archive carries its route and date in its tag; today's come from today's route.
        /// </summary>
        private bool Upload(MobileAdvancedCommunications mac, int archiveNumber)
        {
            // Archive 0 is today's data, so it always takes today's route and date, even when a
            // tag was passed.
            bool fromTag = archiveTag != null && archiveNumber != 0;
            return mac.UploadTransactions(archiveNumber, fromTag ? archiveTag.Route : DataAccess.TodaysRouteSettings.RouteCode,
                                          fromTag ? archiveTag.RouteDate : DataAccess.TodaysRouteSettings.DeliveryDate);
        }

        /// <summary>
        /// The route and delivery date of the data just downloaded, under the given date extras.
        /// </summary>
        private bool RouteResult(params string[] dateExtras)
        {
            result.PutExtra("Route", DataAccess.TodaysRouteSettings.RouteCode);
            foreach (string extra in dateExtras)
                result.PutExtra(extra, DataAccess.TodaysRouteSettings.DeliveryDate.ToShortDateString());
            return true;
        }

        private void ShowStatusFromWorker(int resourceId)
        {
            worker.ReportProgress(0, new StatusData(GetString(resourceId), true));
        }

        private void ShowStatus(string text)
        {
            // Appends the text as a new line: with A showing, B makes it A, newline, B; an empty
            // label just takes the text.
            lblStatus.Text = string.IsNullOrEmpty(lblStatus.Text) ? text : lblStatus.Text + System.Environment.NewLine + text;
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            StatusData status = e.UserState as StatusData;
            if (status == null)
                return;
            // Each flag updates its own field, so one report can change several fields or none.
            if (status.UpdateStatusLabel)
                ShowStatus(status.StatusLabelText);
            if (status.UpdateFileName)
                FindViewById<TextView>(Resource.Id.lblFileNameValue).Text = status.FileName;
            if (status.UpdateFileSize)
                FindViewById<TextView>(Resource.Id.lblFileSizeValue).Text = status.FileSize.ToString("N0");
            if (status.UpdateBytesSent)
                FindViewById<TextView>(Resource.Id.lblBytesSentValue).Text = status.BytesSent.ToString("N0");
            if (status.UpdateProgressBar)
                pbrTransfer.Progress = e.ProgressPercentage;
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Success needs no error, no pending cancel and a true result. Result is read last
            // because it throws after an error, and the && chain stops before reaching it.
            if (e.Error == null && !worker.CancellationPending && (bool)e.Result)
            {
                SetResult(Result.Ok, result);
                Finish();
                return;
            }
            // A cancel counts as cancelled even if the work itself finished, since the pending
            // flag stays set.
            if (worker.CancellationPending)
            {
                SetResult(Result.Canceled);
                Finish();
                return;
            }
            // A failure stays on screen with its messages until the user closes it.
            if (e.Error != null)
                ShowStatus(e.Error.Message);
            ShowStatus(GetString(Resource.String.TransferFailed));
            btnTransferAction.Text = GetString(Resource.String.Close);
        }

        private void btnTransferAction_Click(object sender, EventArgs e)
        {
            // CancelAsync only raises CancellationPending; the transfer stops at the points that
            // check it, and the completed handler then returns Canceled.
            if (worker.IsBusy)
            {
                worker.CancelAsync();
                ShowStatus(GetString(Resource.String.TransferCancelled));
            }
            else
            {
                // Once the worker is done, which leaves the screen open only after a failure, the
                // button reads Close and leaves with Canceled.
                SetResult(Result.Canceled);
                Finish();
            }
        }

        /// <summary>
        /// Back cancels a running transfer, as the button does.
        /// </summary>
        public override void OnBackPressed()
        {
            btnTransferAction_Click(this, EventArgs.Empty);
        }
    }
}
