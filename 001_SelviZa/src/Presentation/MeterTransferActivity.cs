/*
 * Reads the saved Bluetooth meter on a BackgroundWorker. OnCreate first checks that a meter with a
 * MAC address is saved. The worker then opens MeterCommunications, calls the overridable Work,
 * closes the port and hands the result to worker_RunWorkerCompleted. Progress strings the worker
 * reports are appended to the label, one per line. Subclasses change only Prompt, Work and the
 * completion handler, so they share the open, close and cancel steps. The communications field is
 * shared with the UI thread so Back can close the port.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using SelviZa.BralaDex.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using static SelviZa.Common.BusinessLayer.Bluetooth;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Reads a delivery from the saved meter through MeterCommunications (the meter types other
    /// than LCR-II Direct, which has LCRIIActivity). A good reading returns Ok with the same extras
    /// as LCRIIActivity; Back stops the reading.
    /// </summary>
    [Activity(Label = "@string/MeterTransferActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.MeterTransferActivity)]
    public class MeterTransferActivity : SelviZaActivity
    {
        /// <summary>
        /// Stays null when no meter is saved; OnBackPressed checks for that.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Assigned on the worker thread inside DoWork, so it can still be null when Back is
        /// pressed early, hence the null-conditional Close.
        /// </summary>
        private MeterCommunications communications;
        private TextView lblMeterTransfer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.MeterTransfer);

            lblMeterTransfer = FindViewById<TextView>(Resource.Id.lblMeterTransfer);
            lblMeterTransfer.Text = Prompt;

            BluetoothSettings meter = new BluetoothSettings();
            // A failed load and an empty MAC address both mean no meter. The dialog cannot be
            // cancelled, so its Ok, which finishes, is the only way out, and no worker is created.
            if (!Bluetooth.Load(DeviceType.Meter, ref meter) || meter.MACAddress.Length == 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.MustSelectMeterFromUtilities).SetPositiveButton(Resource.String.Ok, delegate { Finish(); }).SetCancelable(false).Create().Show();
                return;
            }

            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // Only string UserState values are shown; any other progress report is ignored.
            worker.ProgressChanged += (sender, e) => { if (e.UserState is string text) lblMeterTransfer.Text += text + System.Environment.NewLine; };
            worker.DoWork += (sender, e) =>
            {
                communications = new MeterCommunications(this, new BluetoothSerialDevice(this, meter.MACAddress), worker);
                // If Open fails, Result stays null, which the base completion handler treats as a
                // failed reading.
                if (communications.Open())
                {
                    e.Result = Work(communications);
                    communications.Close();
                }
            };
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>The text shown before the meter's progress.</summary>
        protected virtual string Prompt => "";

        /// <summary>The work done on the opened meter; its result goes to worker_RunWorkerCompleted.</summary>
        protected virtual object Work(MeterCommunications communications) => communications.ReadMeter(0);

        protected virtual void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled or failed run, or a result that is not MeterData, gives null and so the
            // failure message, with no result set.
            MeterData meterData = e.Cancelled || e.Error != null ? null : e.Result as MeterData;

            if (meterData == null || !meterData.Success)
            {
                lblMeterTransfer.Text += GetString(Resource.String.read_meter_failed) + System.Environment.NewLine;
                return;
            }

            var resultIntent = new Intent();
            resultIntent.PutExtra("BeginningQuantity", meterData.QuantityBeginning.ToString());
            resultIntent.PutExtra("EndingQuantity", meterData.QuantityEnding.ToString());
            resultIntent.PutExtra("DateTime", meterData.DateTime);
            resultIntent.PutExtra("FuelQuantity", meterData.FuelQuantity.ToString());
            resultIntent.PutExtra("SaleNumber", meterData.SaleNumber);
            resultIntent.PutExtra("MultipleDeliveries", meterData.MultipleDeliveriesAtSameSite);
            SetResult(Result.Ok, resultIntent);
            Finish();
        }

        public override void OnBackPressed()
        {
            // Closing the port ends a read that waits on the meter.
            if (worker != null && worker.IsBusy)
            {
                worker.CancelAsync();
                communications?.Close();
            }

            base.OnBackPressed();
        }
    }
}
