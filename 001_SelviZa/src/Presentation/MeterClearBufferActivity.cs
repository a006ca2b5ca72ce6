using System.ComponentModel;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using SelviZa.BralaDex.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using static SelviZa.Common.BusinessLayer.Bluetooth;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Clears the saved meter's buffer through MeterCommunications.ClearMeter, showing its
    /// progress, until Back stops it.
    /// </summary>
    [Activity(Label = "@string/MeterClearBufferActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.MeterClearBufferActivity)]
    public class MeterClearBufferActivity : SelviZaActivity
    {
        private BackgroundWorker worker;
        private MeterCommunications communications;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.MeterTransfer);

            TextView lblMeterTransfer = FindViewById<TextView>(Resource.Id.lblMeterTransfer);
            lblMeterTransfer.Text = GetString(Resource.String.ClearMeterBufferPrompt) + System.Environment.NewLine;

            BluetoothSettings meter = new BluetoothSettings();
            if (!Bluetooth.Load(DeviceType.Meter, ref meter) || meter.MACAddress.Length == 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.MustSelectMeterFromUtilities).SetPositiveButton(Resource.String.Ok, delegate { Finish(); }).SetCancelable(false).Create().Show();
                return;
            }

            worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.ProgressChanged += (sender, e) => { if (e.UserState is string text) lblMeterTransfer.Text += text + System.Environment.NewLine; };
            worker.DoWork += (sender, e) =>
            {
                communications = new MeterCommunications(this, new BluetoothSerialDevice(this, meter.MACAddress), worker);
                if (communications.Open())
                {
                    communications.ClearMeter();
                    communications.Close();
                }
            };
            worker.RunWorkerAsync();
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
