/*
 * Shows a menu of Bluetooth device roles (Printer, Meter, MeterPrinter, CCReader), and each button
 * opens BluetoothDevicesActivity with a "Utilities" flag and the role as an int "Type" extra.
 * OnCreate wires the handlers and decides from the handheld class settings which buttons appear.
 * The meter and register-configuration buttons appear only for the LCRIIDirect or TCS3000 meter
 * transfer, and the meter printer button only with UseLCRIIDirectPrinter. SetButtons runs on every
 * OnStart and after each returned result, so labels pick up device names saved in the picker
 * screen. Register configuration sits behind a password screen whose result is compared with the
 * stored LCRIIPassword.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;

using SelviZa.Data.Enum;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.BusinessLayer.Bluetooth;
using SelviZa.Common.Utilities;
using SelviZa.Presentation;
using Android.Bluetooth;

namespace SelviZa.BusinessLayer
{
    [Activity(Label = "@string/BluetoothDevicesActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivityAttribute(TitleResourceId = Resource.String.UtilitiesVersion)]
	public class BluetoothDevicesMenuActivity : SelviZaActivity
	{
        private Button btnPrinter;
        private Button btnMeter;
        private Button btnMeterPrinter;
        private Button btnCCReader;
        private ImageButton btnConfigureRegister;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
            
			SetContentView(Resource.Layout.bluetoothmenu);

            btnPrinter = FindViewById<Button>(Resource.Id.btnPrinter);
			btnPrinter.Click += btnPrinter_Click;

            // The instruction text is a format string filled with the description of the
            // configured meter transfer type.
            FindViewById<TextView>(Resource.Id.txtLCRIIDirectInstructions).Text = String.Format(GetString(Resource.String.LCRIIDirectUtilitiesInstructions), DataAccess.HandheldClassSettings.MeterTransfer.ToDescription());

            btnMeter = FindViewById<Button>(Resource.Id.btnMeter);

            btnConfigureRegister = FindViewById<ImageButton>(Resource.Id.btnConfigureRegister);

            // Only these two transfer types get the meter picker and register configuration; for
            // any other type both buttons are hidden and no Click handler is attached to them.
            if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect || DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.TCS3000)
            {
                btnMeter.Click += btnMeter_Click;
                btnMeter.Visibility = ViewStates.Visible;
                btnConfigureRegister.Click += btnConfigureRegister_Click;
                btnConfigureRegister.Visibility = ViewStates.Visible;
            }
            else
            {
                btnMeter.Visibility = ViewStates.Invisible;
                btnConfigureRegister.Visibility = ViewStates.Invisible;
            }

            btnMeterPrinter = FindViewById <Button>(Resource.Id.btnMeterPrinter);

            if (DataAccess.HandheldClassSettings.UseLCRIIDirectPrinter)
            {
                btnMeterPrinter.Visibility = ViewStates.Visible;

                btnMeterPrinter.Click += btnMeterPrinter_Click;
            }
            else
                btnMeterPrinter.Visibility = ViewStates.Invisible;

            btnCCReader = FindViewById <Button> (Resource.Id.btnCCReader);

            // The CCReader button is shown and wired in every configuration.
            btnCCReader.Click += btnCCReader_Click;
        }

        private void btnCCReader_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(BluetoothDevicesActivity));
            intent.PutExtra("Utilities", true);
            intent.PutExtra("Type", (int)DeviceType.CCReader);
            StartActivity(intent);
        }

        /// <summary>
        /// Opens the login screen in password-only mode and waits for its result; the button's
        /// resource id doubles as the request code that OnActivityResult checks.
        /// </summary>
        private void btnConfigureRegister_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(UtilitiesTransferLoginActivity));

            intent.PutExtra("PasswordOnly", true);

            StartActivityForResult(intent, Resource.Id.btnConfigureRegister);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an OK result for that request that carries data is handled; a cancelled login
            // or another request code skips straight to refreshing the labels.
            if (requestCode == Resource.Id.btnConfigureRegister && resultCode == Result.Ok && data != null)
            {
                string password = data.GetStringExtra("Password");

                // The returned password must equal the stored LCRIIPassword exactly, since
                // String.Equals is ordinal and case-sensitive; on a mismatch nothing opens and no
                // message is shown.
                if (password.Equals(DataAccess.HandheldClassSettings.LCRIIPassword))
                {
                    StartActivity(typeof(ConfigureRegisterActivity));
                }
            }

            // Labels are refreshed after any result, whichever request it answers.
            SetButtons();
        }
        /// <summary>
        /// Runs each time the menu becomes visible again, including on return from the device
        /// picker, so the labels show the devices saved there.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            SetButtons();
        }

        /// <summary>
        /// Rebuilds each label as its resource text plus " - " and the saved device name, or as the
        /// bare text when no name is stored; a meter saved under the name N reads "&lt;Meter
        /// text&gt; - N".
        /// </summary>
        private void SetButtons()
        {
            // The printer object is used here only to read its saved Settings.Name.
            var printer = new Printer(this, "", PrinterType.Settings1, PrinterCommunicationType.BlueToothWifi, false);

            var meter = new BluetoothSettings();

            // Fills meter from the saved Meter settings through the statically imported
            // Bluetooth.Load helper.
            Load(DeviceType.Meter, ref meter);

            if (printer != null)
            {
                btnPrinter.Text = GetString(Resource.String.Printer);
                btnPrinter.Text += (!String.IsNullOrWhiteSpace(printer.Settings.Name) ? " - " + printer.Settings.Name : "");
            }

            if (meter != null)
            {
                btnMeter.Text = GetString(Resource.String.Meter);
                btnMeter.Text += (!String.IsNullOrWhiteSpace(meter.Name) ? " - " + meter.Name : "");
                // This runs after OnCreate's check, so the final visibility of the
                // configure-register button follows whether a meter name is stored: hidden with no
                // name, visible with one.
                btnConfigureRegister.Visibility = (String.IsNullOrWhiteSpace(meter.Name) ? ViewStates.Invisible : ViewStates.Visible);
            }

            // The meter printer label is built only under the same setting that OnCreate uses to
            // show that button.
            if (DataAccess.HandheldClassSettings.UseLCRIIDirectPrinter)
            {
                BluetoothSettings meterPrinter = new BluetoothSettings();

                Load(DeviceType.MeterPrinter, ref meterPrinter);

                if (meterPrinter != null)
                {
                    btnMeterPrinter.Text = GetString(Resource.String.Printer_Meter);
                    btnMeterPrinter.Text += (!String.IsNullOrWhiteSpace(meterPrinter.Name) ? " - " + meterPrinter.Name : "");
                }
            }

        }

        /// <summary>
        /// Every device button sends the same pair of extras and differs only in the DeviceType
        /// value passed as "Type".
        /// </summary>
        private void btnPrinter_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(BluetoothDevicesActivity));
            intent.PutExtra("Utilities", true);
            intent.PutExtra("Type", (int)DeviceType.Printer);
            StartActivity(intent);
        }
        private void btnMeter_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(BluetoothDevicesActivity));
            intent.PutExtra("Utilities", true);
            intent.PutExtra("Type", (int)DeviceType.Meter);
            StartActivity(intent);
        }
        private void btnMeterPrinter_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(BluetoothDevicesActivity));
            intent.PutExtra("Utilities", true);
            intent.PutExtra("Type", (int)DeviceType.MeterPrinter);
            StartActivity(intent);
        }
    }
}
