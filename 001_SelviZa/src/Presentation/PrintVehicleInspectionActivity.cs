/*
 * Hosts the printing screen for a vehicle inspection report and runs the print on a background
 * thread. The report object arrives through the Intent's "Parent" extra, and OnCreate closes the
 * screen unless that object exists and its printer reports ready. Writing the loading-printer text
 * into the status label raises TextChanged, which starts a BackgroundWorker that reloads
 * preferences and prints. When the worker finishes, the screen closes. Cancelling, or a non-OK
 * result from the retry flow, stops the printer and returns Result.Canceled.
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
    public class PrintVehicleInspectionActivity : MangoMobileActivity
    {
        private ILogging logging = Logging.SetupLogging();
        private PrintVehicleInspectionReport report;
        /// <summary>
        /// Replaced each time the loading-printer text is set, so it refers only to the latest
        /// print run.
        /// </summary>
        private BackgroundWorker worker;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Printing);

            FindViewById<Button>(Resource.Id.btnCancelPrinting).Click += new EventHandler(btnCancelPrinting_Click);
            FindViewById<TextView>(Resource.Id.lblPrintingMessage).TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(lblPrintingMessage_TextChanged);

            // Rebuilt from the serialized extra, so only the inspection header ID is carried over;
            // the printer is created next by CreatePrinter.
            report = (PrintVehicleInspectionReport)Intent.GetSerializableExtra("Parent");

            if (report != null && report.CreatePrinter(this))
            {
                // This assignment triggers lblPrintingMessage_TextChanged, which launches the
                // print.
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
            // A worker starts only when the label holds exactly the loading-printer text.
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
                    // Startup failures are logged and the screen stays open.
                    logging.Error(LoggingType.Printer, "Error starting background worker for printing vehicle inspection report!", ex, true);
                }
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Executes on a worker thread; preferences are reloaded before the report prints.
            Common.DataLayer.Preferences.Load(true);
            report.Print(this);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes the screen once printing returns, without setting a result.
            Finish();
        }

        void btnCancelPrinting_Click(object sender, EventArgs e)
        {
            CancelPrinting();
        }

        void CancelPrinting()
        {
            // Stops the report's printer before returning Canceled and closing.
            report.CancelPrinting();
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The cancel button's resource ID is reused as the request code for the printer retry
            // flow.
            switch (requestCode)
            {
                case Resource.Id.btnCancelPrinting:
                    if (resultCode == Result.Ok)
                    {
                        // On OK, printer settings are reloaded. On success the label is re-set,
                        // which restarts printing through TextChanged; on failure printing is
                        // cancelled.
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
