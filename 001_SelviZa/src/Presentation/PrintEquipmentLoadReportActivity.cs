/*
 * Shows a printing screen for a PrintEquipmentLoadReport received in the "Parent" intent extra and
 * runs its print job on a BackgroundWorker. OnCreate creates the printer and, on success, sets the
 * status label to the printing message. That text change starts the worker, which loads
 * preferences, prints and then finishes the activity. The cancel button cancels the printer and
 * closes the screen with a Canceled result.
 */
using System;
using System.ComponentModel;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using Math = System.Math;

using ILogging = SelviZa.Common.BusinessLayer.Interface.ILogging;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PrintEquipmentLoadReportActivity : MangoMobileActivity
    {
        #region Private Variables
        private PrintEquipmentLoadReport report;
        private BackgroundWorker worker;
        private ILogging logging = Logging.SetupLogging();
        #endregion
        #region Overriden Functions
        /// <summary>
        /// The TextChanged handler must be attached before the label text is set below, because
        /// setting that text launches printing. A missing report or a printer that is not ready
        /// ends the activity without printing.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PrintingReportsPage);
            var button = FindViewById<Button>(Resource.Id.cmdCancelPrinting);
            button.Click += btnCancelPrinting_Click;
            FindViewById<TextView>(Resource.Id.lblPrintingMessage).TextChanged += lblPrintingMessage_TextChanged;
            report = (PrintEquipmentLoadReport)(Intent.GetSerializableExtra("Parent"));
            if (report != null)
            {
                if (report.CreatePrinter(this))
                {
                    FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = Resources.GetString(Resource.String.LBL_PRINTING_MESSAGE);
                }
                else
                {
                    Finish();
                }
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
        #endregion
        #region Controls Events
        /// <summary>
        /// Starts a worker only when the label shows the printing message, so other text changes do
        /// nothing. If the worker fails to start, the error is logged and the screen stays open.
        /// </summary>
        private void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text == Resources.GetString(Resource.String.LBL_PRINTING_MESSAGE))
            {
                try
                {
                    worker = new BackgroundWorker();
                    worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                    worker.WorkerReportsProgress = true;
                    worker.ProgressChanged += worker_ProgressChanged;
                    worker.DoWork += worker_DoWork;
                    worker.RunWorkerAsync();

                }
                catch (Exception ex)
                {
                    logging.Error(SelviZa.Data.Enum.LoggingType.SaveFile, "Error starting background worker for printing truck status report!", ex, true);
                }
            }
        }
        /// <summary>
        /// Runs on a background thread, which Print needs because its dialog prompt blocks the
        /// calling thread until answered.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Common.DataLayer.Preferences.Load(true);
            report.Print(this);
        }
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Closes the screen once the work ends, whether Print finished, logged an error or printed
        /// nothing.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Finish();
        }
        private void btnCancelPrinting_Click(object sender, EventArgs e)
        {
            CancelPrinting();
        }
        #endregion
        #region Control Print Functions
        /// <summary>
        /// Cancels the printer, marks the result Canceled and closes the screen; it is also used
        /// when reloading settings fails.
        /// </summary>
        private void CancelPrinting()
        {
            report.CancelPrinting();
            SetResult(Result.Canceled);
            Finish();
        }
        #endregion
        /// <summary>
        /// Handles results returned under the cancel button's id. On Ok it reloads printer settings
        /// and sets the printing message again, the text the label handler checks before starting a
        /// worker. Any other result, or a failed reload, cancels.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == Resource.Id.cmdCancelPrinting)
            {
                if (resultCode == Result.Ok)
                {
                    if (report.LoadPrinter(this))
                    {
                        FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = Resources.GetString(Resource.String.LBL_PRINTING_MESSAGE);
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
