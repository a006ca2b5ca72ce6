/*
 * Reuses the base transfer screen's Bluetooth open, worker and cancellation handling, swapping in
 * its own prompt and the ClearMeter call in place of a delivery reading.
 */
using System.ComponentModel;

using Android.App;
using Android.Content.PM;

using SelviZa.Common.BusinessLayer;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Clears the saved meter's buffer through MeterCommunications.ClearMeter, showing its
    /// progress, until Back stops it.
    /// </summary>
    [Activity(Label = "@string/MeterClearBufferActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.MeterClearBufferActivity)]
    public class MeterClearBufferActivity : MeterTransferActivity
    {
        protected override string Prompt => GetString(Resource.String.ClearMeterBufferPrompt) + System.Environment.NewLine;

        protected override object Work(MeterCommunications communications) => communications.ClearMeter();

        /// <summary>
        /// Left empty so the base handler's MeterData check, failure text and result intent never
        /// run, and the screen stays open with its progress text.
        /// </summary>
        protected override void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) { }
    }
}
