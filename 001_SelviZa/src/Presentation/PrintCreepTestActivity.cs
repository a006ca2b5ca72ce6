/*
 * Runs a creep-test print job behind a progress screen. The PrintCreepTest object arrives as a
 * serializable intent extra and builds its printer in OnCreate; if it is missing or the printer is
 * not ready, the activity closes at once. Setting the message label to the connecting text fires
 * the TextChanged handler, which starts a BackgroundWorker that loads preferences and prints off
 * the UI thread. When the worker completes, the activity finishes. The cancel button and a non-OK
 * activity result both stop the printer and return Canceled.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content.PM;
using SelviZa.Common.BusinessLayer;
using SelviZa.Data.Enum;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer;
using System.Text;
using Android.Content;
using SelviZa.Common.Utilities;
using static Java.Util.ResourceBundle;
using Android.Runtime;
using Java.IO;
using Android.Views;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintCreepTestActivity : MangoMobileActivity
    {
        PrintCreepTest createPrinter;
        private ILogging logging = Common.BusinessLayer.Interface.Logging.SetupLogging();
        private BackgroundWorker worker = null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.print_receipt);

            // Both handlers are attached before the label text is first set below, so that
            // assignment triggers the TextChanged handler.
            FindViewById<Button>(Resource.Id.btnCancelPrinting).Click += new EventHandler(btnCancelPrinting_Click);
            FindViewById<TextView>(Resource.Id.lblPrintingMessage).TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(lblPrintingMessage_TextChanged);

            // The extra is read back through the Java serialization hooks of the sender's object.
            // A null result or a failed CreatePrinter ends the activity.
            createPrinter = (PrintCreepTest)Intent.GetSerializableExtra("Parent");
            if (createPrinter is not null && createPrinter.CreatePrinter(this))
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

        private void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // The handler fires on every text change but starts a worker only when the text equals
            // the connecting message, which OnCreate and OnActivityResult set.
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
                    logging.Error(LoggingType.Error, "Error starting background worker for printing creep test!", ex, true);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Printing happens here so the UI thread stays free while the
        /// printer is written to.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Preferences.Load(true);
            createPrinter.Print(this);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Fires after DoWork returns or throws, because BackgroundWorker hands a DoWork exception
        /// to this event. Either way the screen closes.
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
        /// Stops printer communication first, then reports Canceled to the caller before closing.
        /// </summary>
        private void CancelPrinting()
        {
            createPrinter.CancelPrinting();
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                // An OK result reloads printer settings. Success sets the connecting message
                // again, which starts a new print worker; failure or any other result cancels.
                case Resource.Id.btnCancelPrinting:
                    if (resultCode == Result.Ok)
                    {
                        if (createPrinter.LoadPrinter(this))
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
