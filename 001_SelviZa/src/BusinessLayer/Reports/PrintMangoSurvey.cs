/*
 * Prints one survey, chosen by its header id, for the stop on the current invoice. It hands the
 * header, the stop's answers and the questions marked to print on surveys or always to
 * MangoSurveyHeader.PrintMangoSurvey. The id is serialized as text so the report can be passed to
 * the print screen.
 */
using System;
using System.Linq;
using Java.IO;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Prints the answers the current stop holds for one survey, with the questions set to print
    /// on surveys or always.
    /// </summary>
    public class PrintMangoSurvey : PrintReport
    {
        public long MangoSurveyHeaderId;

        public PrintMangoSurvey() { }

        public PrintMangoSurvey(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        [Java.Interop.Export("readObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void ReadObjectDummy(ObjectInputStream source)
        {
            MangoSurveyHeaderId = Convert.ToInt64(ReadNullableString(source));
        }

        [Java.Interop.Export("writeObject", Throws = new[] { typeof(IOException), typeof(Java.Lang.ClassNotFoundException) })]
        private void WriteObjectDummy(ObjectOutputStream destination)
        {
            WriteNullableString(destination, MangoSurveyHeaderId.ToString());
        }

        protected override void PrintLines(object printingForm)
        {
            var header = DataAccess.Database.Find<MangoSurveyHeader>(MangoSurveyHeaderId);
            // The answers come from the current stop held in memory. With no customer invoice
            // open, the result is null.
            var transaction = QuickEntryInvoice.Instance.CustomerInvoice?.CurrentStop.MangoSurveys.FirstOrDefault(d => d.MangoSurveyHeaderID == MangoSurveyHeaderId);
            // With no header or no answers nothing prints here, though Print in the base class
            // still ejects afterward.
            if (header == null || transaction == null)
                return;
            var questions = DataAccess.Database.Table<MangoSurveyQuestion>().Where(d => d.MangoSurveyHeaderID == MangoSurveyHeaderId && (d.PrintType == MangoSurveyPrintType.Survey || d.PrintType == MangoSurveyPrintType.Always)).ToList();
            header.PrintMangoSurvey(printer, transaction, questions);
        }
    }
}
