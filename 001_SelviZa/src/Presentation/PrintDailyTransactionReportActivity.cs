/*
 * Shows a printing screen while the daily transaction report prints. OnCreate reads the report
 * object from the "Parent" intent extra and builds its printer, finishing at once if either fails.
 * Setting the message label to the connecting text fires TextChanged, which starts a
 * BackgroundWorker. The worker loads preferences and calls Print off the UI thread, and its
 * completion closes the activity. Cancel, or a non-OK result from a child activity, stops the
 * printer and returns Canceled.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PrintDailyTransactionReportActivity : MangoMobileActivity
    {
        private PrintDailyTransactionReport report;
        private ILogging logging = Common.BusinessLayer.Interface.Logging.SetupLogging();
        private BackgroundWorker worker = null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.print_receipt);

            FindViewById<Button>(Resource.Id.btnCancelPrinting).Click += new EventHandler(btnCancelPrinting_Click);
            FindViewById<TextView>(Resource.Id.lblPrintingMessage).TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(lblPrintingMessage_TextChanged);

            // The report arrives through its own Java serialization hooks. If it is null or the
            // printer is not ready, the activity ends.
            report = (PrintDailyTransactionReport)Intent.GetSerializableExtra("Parent");
            if (report is not null && report.CreatePrinter(this))
            {
                FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = Resources.GetString(Resource.String.PrintMessage_EstablishingConnection);
            }
            else
            {
                Finish();
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Runs on every label change but starts printing only when the text is the connecting
        /// message. This is what OnCreate and a successful reload set.
        /// </summary>
        private void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text == Resources.GetString(Resource.String.PrintMessage_EstablishingConnection))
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
                    logging.Error(LoggingType.Error, "Error starting background worker for printing truck status report!", ex, true);
                }
            }
        }

        /// <summary>
        /// Preferences are loaded on the worker thread just before printing, and Print catches and
        /// logs its own errors.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Preferences.Load(true);
            report.Print(this);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Also raised when DoWork throws, so the screen always closes once the work ends.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Finish();
        }

        private void btnCancelPrinting_Click(object sender, EventArgs e)
        {
            CancelPrinting();
        }

        /// <summary>
        /// The printer is told to cancel before the Canceled result is set and the activity closes.
        /// </summary>
        private void CancelPrinting()
        {
            report.CancelPrinting();
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                // For this request code, OK reloads printer settings. Success resets the
                // connecting message to start another worker, while reload failure or any other
                // result cancels printing.
                case Resource.Id.btnCancelPrinting:
                    if (resultCode == Result.Ok)
                    {
                        if (report.LoadPrinter(this))
                        {
                            FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = Resources.GetString(Resource.String.PrintMessage_EstablishingConnection);
                        }
                        else
                        {
                            CancelPrinting();
                        }
                    }
                    else
                    {
                        CancelPrinting();
                    }
                    break;
            }
        }
    }
}
