/*
 * Base of the serializable print reports. InitializePrint starts PrintReportActivity with the
 * report as its "Parent" extra, and that screen calls CreatePrinter and then Print. Print opens
 * the printer, runs the subclass's PrintLines, ejects and closes in all cases, logging errors
 * instead of throwing them. Subclasses store their fields through the nullable string helpers in
 * their Java serialization hooks.
 */
using System;
using Android.App;
using Android.Content;
using Java.IO;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The part the reports below share: the printer, the print screen they pass themselves to as
    /// the "Parent" extra, and the open, eject and close around their lines.
    /// </summary>
    public abstract class PrintReport : BaseObject, IPrintJob
    {
        protected ILogging log = Logging.SetupLogging();

        /// <summary>
        /// Set by CreatePrinter. While it is null, Print and CancelPrinting do nothing and
        /// LoadPrinter returns false.
        /// </summary>
        protected Printer printer;

        protected PrintReport() { }

        protected PrintReport(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public bool CreatePrinter(object printingForm)
        {
            printer = new Printer(printingForm);
            return printer.ReadyToPrint;
        }

        public bool InitializePrint(object printingForm)
        {
            var activity = (Activity)printingForm;
            if (activity == null)
                return false;
            var intent = new Intent(activity, typeof(PrintReportActivity));
            // The report goes into the intent as a serializable extra, which is why each subclass
            // defines readObject and writeObject.
            intent.PutExtra("Parent", this);
            activity.StartActivity(intent);
            return true;
        }

        public void Print(object printingForm)
        {
            if (printer == null)
                return;
            try
            {
                if (printer.Open())
                {
                    PrintLines(printingForm);
                    printer.Eject();
                }
            }
            catch (Exception ex)
            {
                log.Error(LoggingType.Printer, "Error printing " + this.GetType().Name, ex);
            }
            finally
            {
                // Close runs even when Open fails or PrintLines throws.
                printer.Close();
            }
        }

        protected abstract void PrintLines(object printingForm);

        public void CancelPrinting()
        {
            if (printer != null)
                printer.CancelPrinting();
        }

        public bool LoadPrinter(object printingForm)
        {
            return printer != null && printer.ReloadSettings();
        }

        /// <summary>
        /// Prints the text on the left and the amount right-aligned on one Font A line.
        /// </summary>
        protected void PrintAmountLine(string text, string amount)
        {
            // Suppose a line holds 32 characters, the text is "Total" and the amount is "9.50".
            // The amount is padded to 27 so it ends at the right edge. Text longer than the line
            // gives a padding of 0, and the amount follows it directly.
            printer.Print(Printer.Font.A, Printer.Justification.Left, text + amount.PadLeft(Math.Max(0, printer.GetCharactersPerLine(Printer.Font.A) - text.Length)));
        }

        protected static void WriteNullableString(ObjectOutputStream dest, string value)
        {
            // A boolean flag precedes each value so a null can be told apart from a string.
            // ReadNullableString reads the flag first in the same way.
            dest.WriteBoolean(value != null);
            if (value != null)
                dest.WriteUTF(value);
        }

        protected static string ReadNullableString(ObjectInputStream source)
        {
            return source.ReadBoolean() ? source.ReadUTF() : null;
        }
    }
}
