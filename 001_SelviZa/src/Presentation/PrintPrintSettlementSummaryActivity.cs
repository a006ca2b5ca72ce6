using System;
using System.ComponentModel;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using SelviZa.Data.Enum;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintPrintSettlementSummaryActivity : MangoMobileActivity
    {
        /// <summary>
        /// Get reference to the report object.
        /// </summary>
        private PrintSettlementSummary report;
        ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// Background worker.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// Called when is activity is first created.
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the printing layout resource
            SetContentView(Resource.Layout.PrintingActivity);

            Button btnCancelPrinting = FindViewById<Button>(Resource.Id.btnCancelPrinting);
            btnCancelPrinting.Click += new EventHandler(btnCancelPrinting_Click);

            // Get reference to the label.
            TextView lblPrintingMessage = FindViewById<TextView>(Resource.Id.lblPrintingMessage);
            lblPrintingMessage.TextChanged += new EventHandler<TextChangedEventArgs>(lblPrintingMessage_TextChanged);

            // See if we have a reference to a report object.
            this.report = (PrintSettlementSummary)Intent.GetSerializableExtra("Parent");

            // Without a report, or when no printer can be created, the screen closes at once and
            // the worker is never started.
            if (null != this.report && this.report.CreatePrinter(this))
            {
                lblPrintingMessage.Text = Resources.GetString(Resource.String.LOADING_INVOICES_FOR_PRINT);
            }
            else
            {
                // Finish is called without SetResult, so the caller gets the default result.
                Finish();
            }
        }

        /// <summary>
        /// Called when is activity is started.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
        }

        #region Event Handling

        /// <summary>
        /// Triggered when printing message label text changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void lblPrintingMessage_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextView lblPrintingMessage = FindViewById<TextView>(Resource.Id.lblPrintingMessage);

            // Setting the label to this string in OnCreate or after a printer is picked is what
            // starts printing, so every path that starts a print must go through this text change.
            if (lblPrintingMessage.Text == Resources.GetString(Resource.String.LOADING_INVOICES_FOR_PRINT))
            {
                try
                {
                    worker = new BackgroundWorker();
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                    worker.WorkerReportsProgress = true;
                    worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                    worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                    worker.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    logging.Error(LoggingType.Info, "Error starting background worker for printing history report!", ex, true);
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread, so preferences are loaded and the report printed off the UI
        /// thread; it must not touch views directly.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // When we have a printer control, we need to load our preferences.
            Common.DataLayer.Preferences.Load(true);

            // Send the report to the printer control.
            this.report.Print(this);
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Triggered when background worker has completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes the screen whether the print succeeded, failed or was cancelled; an exception
            // from DoWork is only carried in e.Error and is not shown or logged here.
            Finish();
        }

        /// <summary>
        /// Triggered when we have a request to cancel printing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnCancelPrinting_Click(object sender, System.EventArgs e)
        {
            this.CancelPrinting();
        }

        /// <summary>
        /// Called when printing has been cancelled.
        /// </summary>
        private void CancelPrinting()
        {
            // Cancel printing and get out.
            this.report.CancelPrinting();
            // Marks the screen as cancelled so the caller can tell a cancelled job from a finished
            // one.
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only results sent back under this request code are handled here; any other code is
            // ignored after the base call.
            if (requestCode == Resource.Id.btnCancelPrinting)
            {
                // See if we want to continue printing.
                if (resultCode == Result.Ok)
                {
                    // Get back our selection of printer.
                    if (this.report.LoadPrinter(this))
                    {
                        // Get reference to the label.
                        TextView lblPrintingMessage = FindViewById<TextView>(Resource.Id.lblPrintingMessage);
                        // Setting the label text raises TextChanged, which starts the background
                        // print.
                        lblPrintingMessage.Text = Resources.GetString(Resource.String.LOADING_INVOICES_FOR_PRINT);
                    }
                    else
                    {
                        this.CancelPrinting();
                    }
                }
                else
                {
                    // Any result other than Ok, including a back press in the printer screen,
                    // cancels printing.
                    this.CancelPrinting();
                }
            }
        }
        #endregion
    }
}
