/*
 * Runs a print job on a wait screen. OnCreate reads the IPrintJob from the "Parent" extra and,
 * once CreatePrinter succeeds, sets the printing message. That text change is what starts printing
 * on a background worker. The screen closes when the worker completes or the user cancels. A
 * result coming back under the cancel button's id reloads the printer and sets the message again
 * to print anew.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>What the print screen asks of the report it prints.</summary>
    public interface IPrintJob
    {
        bool CreatePrinter(object printingForm);
        void Print(object printingForm);
        void CancelPrinting();
        bool LoadPrinter(object printingForm);
    }

    /// <summary>
    /// Shows a wait screen and prints the report passed in the "Parent" extra on a background
    /// worker; it closes when printing ends or is cancelled. The reports' own print screens are this one.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrintReportActivity : SelviZaActivity
    {
        private IPrintJob report;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PrintPleaseWait);
            FindViewById<Button>(Resource.Id.btnCancelPrinting).Click += (sender, e) => CancelPrinting();
            var printingMessage = FindViewById<TextView>(Resource.Id.lblPrintingMessage);
            printingMessage.TextChanged += lblPrintingMessage_TextChanged;
            report = (IPrintJob)Intent.GetSerializableExtra("Parent");
            // A missing report or a printer that is not ready closes the screen at once without
            // printing.
            if (report != null && report.CreatePrinter(this))
                printingMessage.Text = Resources.GetString(Resource.String.PrintingDocumentMessage);
            else
                Finish();
        }

        private void lblPrintingMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Only the printing message triggers a print; any other text change is ignored.
            if (FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text != Resources.GetString(Resource.String.PrintingDocumentMessage))
                return;
            try
            {
                var worker = new BackgroundWorker();
                worker.DoWork += (s, a) =>
                {
                    // Preferences are loaded on the worker thread before the report prints.
                    SelviZa.Common.DataLayer.Preferences.Load(true);
                    report.Print(this);
                };
                // The screen closes after the worker ends, whether or not anything printed; Print
                // logs its own errors.
                worker.RunWorkerCompleted += (s, a) => Finish();
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // This catch covers only starting the worker, not errors raised inside DoWork.
                Logging.SetupLogging().Error(LoggingType.Printer, "Error starting background worker for printing " + report.GetType().Name, ex);
            }
        }

        private void CancelPrinting()
        {
            if (report != null)
                report.CancelPrinting();
            // The caller gets Canceled before the screen closes.
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A printer chosen again comes back under the cancel button's id and restarts the print.
            if (requestCode == Resource.Id.btnCancelPrinting)
            {
                // A result other than Ok, or a reload that fails, cancels the job just as the
                // button would.
                if (resultCode == Result.Ok && report.LoadPrinter(this))
                    FindViewById<TextView>(Resource.Id.lblPrintingMessage).Text = Resources.GetString(Resource.String.PrintingDocumentMessage);
                else
                    CancelPrinting();
            }
        }
    }
}
