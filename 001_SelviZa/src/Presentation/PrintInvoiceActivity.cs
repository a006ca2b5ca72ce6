/*
 * Prints the current QuickEntryInvoice customer invoice on a BackgroundWorker while showing which
 * printer is used. Printing starts indirectly: writing printingMessage into the label fires
 * TextChanged, and the handler starts the worker only when the label matches that message. When
 * CreatePrinter returns false the label is not set, so printing can start only after a result
 * under btnCancelPrinting's ID comes back Ok and LoadPrinter succeeds. The activity finishes when
 * the worker completes; Exit or a failed printer choice cancels printing and returns Canceled.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using System;
using System.ComponentModel;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintInvoiceActivity : SelviZaActivity
    {
        /// <summary>
        /// One worker for the activity's life; its handlers are attached just before each run
        /// started from the label handler.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();
        ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// 0 when the caller sent no "PrintCopies" extra.
        /// </summary>
        private int printCopies;
        private bool isShoppingCart;
        /// <summary>
        /// The text that, once in the label, starts printing; empty until a printer has been
        /// created or loaded.
        /// </summary>
        private string printingMessage = "";

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PrintInvoiceActivity);

            FindViewById<Button>(Resource.Id.btnExit).Click += new EventHandler(btnCancelPrinting_Click);
            FindViewById<TextView>(Resource.Id.lblPrintingMessage).TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(lblPrintingMessage_TextChanged);

            printCopies = Intent.GetIntExtra("PrintCopies", 0);
            isShoppingCart = Intent.GetBooleanExtra("IsShoppingCart", false);

            // On false nothing here starts printing; only OnActivityResult can set the label
            // afterwards.
            if (QuickEntryInvoice.Instance.CustomerInvoice.CreatePrinter(this))
            {
                printingMessage = "Printing to " + QuickEntryInvoice.Instance.CustomerInvoice.Printer.Settings.Name + " (" + QuickEntryInvoice.Instance.CustomerInvoice.Printer.Settings.MACAddress + " [" + QuickEntryInvoice.Instance.CustomerInvoice.Printer.ConnectMethod + "])...";
                FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = printingMessage;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Any label change that is not exactly printingMessage is ignored.
            if (FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text == printingMessage)
            {
                try
                {
                    // While a print is running, a repeated label change does not start another
                    // run.
                    if (!worker.IsBusy)
                    {
                        worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                        worker.WorkerReportsProgress = true;
                        worker.ProgressChanged += worker_ProgressChanged;
                        worker.DoWork += worker_DoWork;
                        worker.RunWorkerAsync();
                    }
                }
                catch (Exception excp)
                {
                    // A failure to start is only logged; the activity stays open until the user
                    // exits.
                    logging.Error(LoggingType.General, "Error starting background worker for printing invoice:  ", excp);
                }
            }
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Preferences.Load(true);

            // Runs on the worker thread with the copy count and shopping-cart flag from the
            // intent.
            QuickEntryInvoice.Instance.CustomerInvoice.Print(this, printCopies, isShoppingCart);
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when DoWork returns or throws; the activity closes either way without setting a
        /// result here.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Finish();
        }

        private void btnCancelPrinting_Click(object sender, EventArgs e)
        {
            CancelPrinting();
        }

        /// <summary>
        /// Tells the invoice to stop printing, then reports Canceled to the caller.
        /// </summary>
        private void CancelPrinting()
        {
            QuickEntryInvoice.Instance.CustomerInvoice.CancelPrinting();

            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            
            switch (requestCode)
            {
                // A result under btnCancelPrinting's ID (Printer's picker request) means a printer choice. On success the
                // printer is loaded and the label is set again, which starts printing. Any failure cancels.
                case Resource.Id.btnCancelPrinting:
                    if (resultCode == Result.Ok)
                    {
                        if (QuickEntryInvoice.Instance.CustomerInvoice.LoadPrinter(this))
                        {
                            printingMessage = "Printing to " + QuickEntryInvoice.Instance.CustomerInvoice.Printer.Settings.Name + " (" + QuickEntryInvoice.Instance.CustomerInvoice.Printer.Settings.MACAddress + " [" + QuickEntryInvoice.Instance.CustomerInvoice.Printer.ConnectMethod + "])...";
                            FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = printingMessage;
                        }
                        else
                            CancelPrinting();
                    }
                    else
                        CancelPrinting();
                    break;
            }
        }
    }
}
