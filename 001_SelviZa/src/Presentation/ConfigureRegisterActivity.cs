/*
 * Reads and changes the LCR-II register's print-ticket setting over Bluetooth, through the saved
 * meter. OnCreate loads the meter settings and, if there are none, closes after a message;
 * otherwise Run(null) reads the current setting. Each button asks for confirmation, then runs Run
 * with its value to write the setting and read it back. Run does the device work on a
 * BackgroundWorker with the buttons disabled, and its completion handler re-enables them and shows
 * the outcome.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using SelviZa.BralaDex.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using static SelviZa.Common.BusinessLayer.Bluetooth;
using ConfigurationType = SelviZa.Common.BusinessLayer.LCRIIDirect.ConfigurationType;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The LCR-II register's print-ticket setting, through LCRIIDirect on the saved meter: it
    /// shows the register's setting and sets it to Yes, No or Skip after a confirmation.
    /// </summary>
    [Activity(Label = "@string/ConfigureRegisterActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.ConfigureRegisterActivity)]
    public class ConfigureRegisterActivity : SelviZaActivity
    {
        /// <summary>
        /// Filled by Bluetooth.Load; its MACAddress selects the device Run connects to.
        /// </summary>
        private BluetoothSettings meter = new BluetoothSettings();
        private TextView lblStatus;
        private Button[] buttons;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ConfigureRegister);

            lblStatus = FindViewById<TextView>(Resource.Id.lblStatus);
            lblStatus.Text = "";

            // The buttons are in the order of the setting's values.
            buttons = new[] { FindViewById<Button>(Resource.Id.btnPrintTicketYes), FindViewById<Button>(Resource.Id.btnPrintTicketNo), FindViewById<Button>(Resource.Id.btnPrintTicketSkip) };
            for (int i = 0; i < buttons.Length; i++)
            {
                // Copied per iteration so each handler keeps its own value; button 0 maps to value
                // 0, and so on.
                var setting = (ConfigurationType)i;
                buttons[i].Click += (sender, e) => new AlertDialog.Builder(this).SetMessage(Resource.String.ModifyLCRIIConfiguration)
                    .SetPositiveButton(Resource.String.Yes, delegate { Run(setting); }).SetNegativeButton(Resource.String.No, delegate { }).Create().Show();
            }

            // A failed load or blank MAC address shows a non-cancelable dialog whose OK closes the
            // screen, and no read is attempted.
            if (!Bluetooth.Load(DeviceType.Meter, ref meter) || meter.MACAddress.Length == 0)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.MustSetUpBluetoothMeterBeforeConfiguringLCRII).SetPositiveButton(Resource.String.Ok, delegate { Finish(); }).SetCancelable(false).Create().Show();
                return;
            }

            Run(null);
        }

        /// <summary>
        /// Sets the register to setting (when given), then reads its setting back.
        /// </summary>
        private void Run(ConfigurationType? setting)
        {
            // Disabled so no second Run starts while one is talking to the device.
            Array.ForEach(buttons, d => d.Enabled = false);

            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // Progress messages that are strings are appended as lines to the status label; other
            // states are ignored.
            worker.ProgressChanged += (sender, e) => { if (e.UserState is string text) lblStatus.Text += text + System.Environment.NewLine; };
            worker.DoWork += (sender, e) =>
            {
                var device = new BluetoothSerialDevice(this, meter.MACAddress);
                MeterCommunications communications = new MeterCommunications(this, device, worker);
                // If the connection does not open, e.Result stays null, so completion reports not
                // configured for a write and leaves the status log as it is.
                if (communications.Open())
                {
                    // With no setting, the write is skipped and counted as success, so only the
                    // read-back runs.
                    bool configured = setting == null || LCRIIDirect.ConfigureRegister(setting.Value, worker, device, this);
                    e.Result = Tuple.Create(configured, LCRIIDirect.GetPrintTicketRequiredSetting(worker, device, this));
                    LCRIIDirect.EndMeterCommunication();
                    communications.Close();
                }
            };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                Array.ForEach(buttons, d => d.Enabled = true);

                // An error in DoWork or a missing result both leave result null and are treated as
                // failure.
                var result = e.Error == null ? e.Result as Tuple<bool, ConfigurationType> : null;
                // The toast appears only after a write; the first read on opening shows none.
                if (setting != null)
                    Toast.MakeText(this, result != null && result.Item1 ? Resource.String.LCRIIWasSuccessfullyConfigured : Resource.String.LCRIIWasNotConfigured, ToastLength.Long).Show();
                // The status text is replaced by the setting read back, and any value other than
                // Yes or No is shown as Skip.
                if (result != null)
                    lblStatus.Text = GetString(result.Item2 == ConfigurationType.TicketRequiredYes ? Resource.String.PrintTicketYes
                        : result.Item2 == ConfigurationType.TicketRequiredNo ? Resource.String.PrintTicketNo : Resource.String.PrintTicketSkip);
            };
            worker.RunWorkerAsync();
        }
    }
}
