/*
 * Shows a printing screen for a variance report passed in through the Intent and runs the print on
 * a background thread. OnCreate reads the report from the "Parent" extra and asks it to create a
 * printer, closing the screen if that fails. Setting the status label to the loading-printer text
 * raises TextChanged. That handler starts a BackgroundWorker whose DoWork prints and whose
 * completion closes the screen. The cancel button, or a non-OK result from the retry flow, stops
 * the report's printing and returns Result.Canceled.
 */
using System;
using System.Text;
using System.ComponentModel;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using SelviZa.Data.Enum;
using SelviZa.Common;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Presentation;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintVarianceReportActivity : MangoMobileActivity
    {
        private ILogging logging = Logging.SetupLogging();
        private PrintVarianceReport report;
        /// <summary>
        /// Recreated on each qualifying text change, so this field holds only the most recent
        /// worker.
        /// </summary>
        private BackgroundWorker worker;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Printing);

            FindViewById<Button>(Resource.Id.btnCancelPrinting).Click += new EventHandler(btnCancelPrinting_Click);
            FindViewById<TextView>(Resource.Id.lblPrintingMessage).TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(lblPrintingMessage_TextChanged);

            // The report arrives as a Java-serializable extra under "Parent"; if it is null, the
            // screen closes.
            report = (PrintVarianceReport)Intent.GetSerializableExtra("Parent");

            if (report != null && report.CreatePrinter(this))
            {
                // Assigning this text fires lblPrintingMessage_TextChanged, which starts the
                // print, so the label also acts as the trigger.
                FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = Resources.GetString(Resource.String.LoadingPrinter);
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

        void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Only the loading-printer text starts a worker; any other status text written to the
            // label does nothing here.
            if (FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text == Resources.GetString(Resource.String.LoadingPrinter))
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
                    // A failure to start the worker is only logged, and the screen stays open.
                    logging.Error(LoggingType.Printer, "Error starting background worker for printing variance report!", ex, true);
                }
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread and reloads preferences before the report prints.
            Common.DataLayer.Preferences.Load(true);
            report.Print(this);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes the screen once Print returns, whatever the outcome, without setting a
            // result.
            Finish();
        }

        void btnCancelPrinting_Click(object sender, EventArgs e)
        {
            CancelPrinting();
        }

        void CancelPrinting()
        {
            // Stops the report's printer first, then returns Canceled and closes.
            report.CancelPrinting();
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The cancel button's resource ID doubles as the request code for the printer retry
            // flow.
            switch (requestCode)
            {
                case Resource.Id.btnCancelPrinting:
                    if (resultCode == Result.Ok)
                    {
                        // On OK, printer settings are reloaded. If that succeeds, the label text
                        // is set again, which starts a new worker through TextChanged; if it
                        // fails, printing is cancelled.
                        if (report.LoadPrinter(this))
                        {
                            FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = Resources.GetString(Resource.String.LoadingPrinter);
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

                default:
                    break;
            }
        }
    }
}
