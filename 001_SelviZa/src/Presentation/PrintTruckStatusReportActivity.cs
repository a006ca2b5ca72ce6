/*
 * Shows a please-wait screen while a report passed in the Intent prints on a background thread.
 * OnCreate rebuilds the report from the "Parent" extra and creates its printer, then sets the
 * message text. That change fires the TextChanged handler, which starts a BackgroundWorker that
 * runs Print. The screen closes when the worker completes, or at once with a Canceled result when
 * the user cancels. OnActivityResult can reload printer settings and set the text again to restart
 * the print.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintTruckStatusReportActivity : MangoMobileActivity
    {
        private new ILogging logging = Logging.SetupLogging();

        /// <summary>
        /// Deserialized from the Intent in OnCreate, and shared by the worker thread and the cancel
        /// path.
        /// </summary>
        private PrintTruckStatusReport report;

        /// <summary>
        /// The worker that runs the printing in the background.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// The on create.
        /// </summary>
        /// <param name="savedInstanceState">
        /// The saved instance state. 
        /// </param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PrintPleaseWait);

            var button = FindViewById<Button>(Resource.Id.btnCancelPrinting);
            button.Click += btnCancelPrinting_Click;
            var printingMessage = FindViewById<TextView>(Resource.Id.lblPrintingMessage);
            // The handler must be attached before the text is set below, because that text change
            // is what starts printing.
            printingMessage.TextChanged += lblPrintingMessage_TextChanged;
            report = (PrintTruckStatusReport)Intent.GetSerializableExtra("Parent");
            // The screen closes at once if no report arrived or its printer is not ready to print.
            if (report != null && report.CreatePrinter(this))
            {
                printingMessage.Text = Resources.GetString(Resource.String.PrintingDocumentMessage);
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// The on start.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Fires when the printing message is changed.  This is how we monitor the printing message and wait for it to change to know when to 
        /// trigger the actual print.
        /// </summary>
        /// <param name="sender">
        /// The sender. 
        /// </param>
        /// <param name="e">
        /// The e. 
        /// </param>
        private void lblPrintingMessage_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the printing message starts a worker; any other text change is ignored.
            if (FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text ==
                Resources.GetString(Resource.String.PrintingDocumentMessage))
            {
                try
                {
                    // A new worker is built on each trigger, so a restart from OnActivityResult
                    // runs a fresh print.
                    worker = new BackgroundWorker();
                    worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                    worker.WorkerReportsProgress = true;
                    worker.ProgressChanged += worker_ProgressChanged;
                    worker.DoWork += worker_DoWork;
                    worker.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    logging.Error(LoggingType.File,
                        "Error starting background worker for printing truck status report!",
                        ex);
                }
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Preferences are loaded on the worker thread before the report is printed.
            SelviZa.Common.DataLayer.Preferences.Load(true);
            report.Print(this);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Print logs its own errors, so the screen closes whether the print succeeded or
            // failed.
            Finish();
        }

        private void btnCancelPrinting_Click(object sender, EventArgs e)
        {
            CancelPrinting();
        }

        private void CancelPrinting()
        {
            // Stops the printer first, then closes the screen with a Canceled result.
            report.CancelPrinting();
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The cancel button's resource id serves as the request code for this result.
            if (requestCode == Resource.Id.btnCancelPrinting)
            {
                if (resultCode == Result.Ok)
                {
                    // A successful reload sets the printing message again, which refires
                    // TextChanged and starts a new print; any other outcome cancels.
                    if (report.LoadPrinter(this))
                    {
                        FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text =
                            Resources.GetString(Resource.String.PrintingDocumentMessage);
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
            }
        }
    }
}
