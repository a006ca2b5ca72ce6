using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZXing.Mobile;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.BusinessLayer;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Portrait only, so a rotation never recreates the activity and its background worker while a
    /// job is printing.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PrintPrintSettlementPlusActivity : SelviZaActivity
    {
        //what report are we printing?
        private PrintSettlementPlus report = null;
        //the background work that gets the report done to keep the form nice and responsive and users occupied
        private BackgroundWorker worker = null;

        ILogging logging = Logging.SetupLogging();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.printingreport);

            base.FindViewById<Button>(Resource.Id.btnCancelPrinting).Click += btnCancelPrinting_Click;
            base.FindViewById<TextView>(Resource.Id.lblPrintingMessage).TextChanged += lblPrintingMessage_TextChanged;

            // The report arrives as the serializable "Parent" extra; when it is missing or no
            // printer can be created, the activity closes before it prints anything.
            report = (PrintSettlementPlus)this.Intent.GetSerializableExtra("Parent");

            if ((report != null) && (report.CreatePrinter(this)))
            {
                // Setting this text is what starts printing, because the TextChanged handler below
                // reacts to this exact string.
                base.FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = this.Resources.GetString(Resource.String.PrintingReport);
            }
            else
            {
                //are we even ready to print?
                this.Finish();
            }            
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        private void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Printing starts only when the label shows the PrintingReport string, and every
            // change to that text starts a new worker, so setting it twice prints twice.
            if (base.FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text == this.Resources.GetString(Resource.String.PrintingReport))
            {
                try
                {
                    //set the printing form on it's own thread so it doesn't lock it up
                    worker = new BackgroundWorker();

                    //telling the background worker what to do when it's done
                    worker.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

                    // Progress reporting is switched on, but the handler does nothing and the
                    // report never reports progress.
                    worker.WorkerReportsProgress = true;

                    //watches background processes
                    worker.ProgressChanged +=
                    new ProgressChangedEventHandler(worker_ProgressChanged);

                    // Add the event handler - This is where we are going to print
                    worker.DoWork +=
                    new DoWorkEventHandler(worker_DoWork);

                    //start the background work
                    worker.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    // A failure to start the worker is only logged; the activity stays open until
                    // the user cancels.
                    logging.Error(Data.Enum.LoggingType.Error, "Error starting background worker for printing history report!", ex, true);
                }
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            //load preferences in our thread because yes they're static but the UI thread might be updating them while we are printing
            SelviZa.Common.DataLayer.Preferences.Load(true);
            // This runs on a worker thread, so the report must not touch views directly.
            report.Print(this);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The activity closes when the worker finishes, whether printing succeeded, failed or
            // was cancelled.
            this.Finish();
        }

        private void btnCancelPrinting_Click(object sender, EventArgs e)
        {
            this.CancelPrinting();
        }

        private void CancelPrinting()
        {
            // The printer is told to stop before the activity closes, so the worker can end while
            // the activity is finishing.
            report.CancelPrinting();
            this.SetResult(Result.Canceled);
            this.Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The button's resource id serves as the request code, so only a result for that
            // request is handled here.
            if(requestCode == Resource.Id.btnCancelPrinting)
            {
                if(resultCode == Result.Ok)
                {
                    //try to load the printer again
                    if(report.LoadPrinter(this))
                    {
                        base.FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = this.Resources.GetString(Resource.String.PrintingReport);
                    }
                    else
                    {
                        //finish and cancel the printing
                        this.CancelPrinting();
                    }
                }
                else
                {
                    //cancel the printing
                    this.CancelPrinting();
                }
            }
        }
    }
}
