/*
 * Connects to a meter over Bluetooth, runs one meter read on a background worker, and returns the
 * captured delivery to the calling activity. OnStart creates a BackgroundWorker whose DoWork loads
 * the meter and meter-printer settings, opens a MeterCommunications channel, and may start printer
 * emulation on a separate thread. It then blocks in ReadMeter with the preset quantity taken from
 * the starting intent. Progress strings go to a scrolling log, and RunWorkerCompleted reports the
 * outcome, returns the reading with Result.Ok once the operator confirms, and closes the ports.
 * OnStop and the back button cancel the worker.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Utilities;
using static SelviZa.Common.BusinessLayer.Bluetooth;
using static SelviZa.Common.BusinessLayer.LCRIIDirect;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using DisplayMessage = SelviZa.Common.BusinessLayer.DisplayMessage;
using Logging = SelviZa.Common.BusinessLayer.Interface.Logging;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/LCRIIActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivity(
         TitleResourceId = Resource.String.app_name_lcrii
     )]
    public class LCRIIActivity : SelviZaActivity
    {
        #region Fields

        /// <summary>
        /// Created fresh in each OnStart and passed to the MeterCommunications and
        /// LCRIIDirectPrinterEmulation constructors. OnStop and OnBackPressed use it to request
        /// cancellation.
        /// </summary>
        private BackgroundWorker readMeterWorker;

        /// <summary>
        /// Collects every status line appended by UpdateStatus. ClearStatus empties it before each
        /// new read starts.
        /// </summary>
        private TextView lblLog;
        private TextView lblConnectionStatus;
        private TextView lblSwitchPosition;
        private TextView lblPrinterStatus;
        private TextView lblVolumeValue;
        private TextView lblSaleNumberValue;
        private TextView lblLCRIIStatus;
        private Button btnStartPump;
        private Button btnStopPump;
        private Button btnEndAndPrint;
        private Button btnDebugPrint;
        private Button btnPromptToCaptureReading;
        /// <summary>
        /// Assigned on the worker thread in DoWork but read on the UI thread in OnBackPressed and
        /// RunWorkerCompleted. It stays null when no meter MAC address is configured.
        /// </summary>
        private MeterCommunications communications;
        private LCRIIDirectPrinterEmulation printerEmulation;
        /// <summary>
        /// Set to true only inside the UI-thread callback when the printer option is on and a
        /// printer address exists. It goes back to false if the emulation port does not open.
        /// </summary>
        private bool useMeterPrinterEmulation;
        /// <summary>
        /// Holds the result of the last completed read so the OK callback of the confirmation
        /// dialog can copy its fields into the result intent.
        /// </summary>
        private MeterData meterData;
        /// <summary>
        /// Read once in OnCreate and passed to ReadMeter as the first argument.
        /// </summary>
        private decimal presetQuantity;

        #endregion


        #region Events

        /// <summary>
        /// Binds the views and click handlers. OnStart depends on this having run, because
        /// ClearStatus writes to lblLog.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_lcrii_meter);
            // These layouts are hidden; the pump buttons wired up below are the session buttons
            // that LCRIIDirect enables as the delivery goes.
            var shiftButtonLayout = FindViewById<LinearLayout>(Resource.Id.shiftButtonLayout);
            shiftButtonLayout.Visibility = ViewStates.Gone;
            var printerStatusLayout = FindViewById<LinearLayout>(Resource.Id.printerStatusLayout);
            printerStatusLayout.Visibility = ViewStates.Gone;
            var switchStatusLayout =
                FindViewById<LinearLayout>(Resource.Id.switchStatusLayout);
            switchStatusLayout.Visibility = ViewStates.Gone;
            var pumpControlLayout =
                FindViewById<LinearLayout>(Resource.Id.pumpControlButtonsLayout);
            pumpControlLayout.Visibility = ViewStates.Gone;

            // The three session buttons start disabled. Each click handler disables all three
            // again before sending its command, so a repeated tap does not send a second command
            // until something re-enables them.
            btnStartPump = FindViewById<Button>(Resource.Id.button_start_session);
            btnStartPump.Enabled = false;
            btnStartPump.Click += btnStartPump_Click;

            btnStopPump = FindViewById<Button>(Resource.Id.button_stop_session);
            btnStopPump.Enabled = false;
            btnStopPump.Click += btnStopPump_Click;

            btnEndAndPrint = FindViewById<Button>(Resource.Id.button_cancel_and_restore);
            btnEndAndPrint.Enabled = false;
            btnEndAndPrint.Click += btnEndAndPrint_Click;

            // Unlike the session buttons, this one stays enabled. Its handler returns early when
            // there is no leftover reading.
            btnPromptToCaptureReading = FindViewById<Button>(Resource.Id.button_current_reading_prompt);
            btnPromptToCaptureReading.Click += BtnPromptToCaptureReading_Click;

            lblLog = FindViewById<TextView>(Resource.Id.lblLog);
            lblLog.Text = "";

            lblConnectionStatus = FindViewById<TextView>(Resource.Id.lblConnectionStatus);
            lblSwitchPosition = FindViewById<TextView>(Resource.Id.lblSwitchPosition);
            lblPrinterStatus = FindViewById<TextView>(Resource.Id.lblPrinterStatus);
            lblVolumeValue = FindViewById<TextView>(Resource.Id.lblVolumeValue);
            lblSaleNumberValue = FindViewById<TextView>(Resource.Id.lblSaleNumberValue);
            lblLCRIIStatus = FindViewById<TextView>(Resource.Id.lblLCRIIStatus);
            lblConnectionStatus.Text = "";
            lblSwitchPosition.Text = "";
            lblPrinterStatus.Text = "";
            lblVolumeValue.Text = "";
            lblSaleNumberValue.Text = "";
            lblLCRIIStatus.Text = "";
            // GetDoubleExtra gives 0.0 when the caller sent no "PresetQuantity". The cast keeps
            // the value as given, for example 125.5 becomes 125.5m.
            presetQuantity = (decimal)Intent.GetDoubleExtra("PresetQuantity", 0.0);
        }

        #region Button Events

        /// <summary>
        /// Shows a dialog that cannot be dismissed without a choice, with the leftover quantity at
        /// one decimal place (12.34 shows as "12.3"). Ignore saves the leftover transaction, while
        /// Capture only marks the prompt as answered.
        /// </summary>
        private void BtnPromptToCaptureReading_Click(object sender, EventArgs e)
        {
            // There is nothing to offer when there is no leftover reading.
            if (IgnoredTransactionData == null)
            {
                return;
            }
            new AlertDialog.Builder(this).SetMessage(string.Format(GetString(
                            Resource.String.txtUnexpectedMeterReading),
                        IgnoredTransactionData.FuelQuantity.ToString("F1")))
                .SetNegativeButton(Resource.String.txtIgnore, (alertDialogSender, alertDialogEventArgs) =>
                {
                    IgnoreCurrentReading();
                })
                    .SetPositiveButton(Resource.String.txtCapture, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        CaptureCurrentReading();
                    }).SetCancelable(false).Create().Show();
        }

        private void CaptureCurrentReading()
        {
            try
            {
                // Capturing saves nothing here. It only sets the answered flag, leaving the
                // leftover reading in place for whatever checks that flag.
                CurrentReadingPromptAnswered = true;
                logging.Debug(Data.Enum.LoggingType.LCRII, "Capturing previous meter value of " + IgnoredTransactionData.FuelQuantity.ToString("F1"));
            }
            catch (Exception ex)
            {
                logging.Error(Data.Enum.LoggingType.LCRII, "Error in CaptureCurrentReading", ex);
            }
            finally
            {
                // The finally block clears PauseStatus on every path, including when the debug log
                // call throws.
                PauseStatus = false;
            }
        }


        private void IgnoreCurrentReading()
        {
            try
            {
                // The save runs before the flag is set, so a failed save leaves
                // CurrentReadingPromptAnswered unset while PauseStatus is still cleared below.
                SaveIgnoredMeterTransaction();
                CurrentReadingPromptAnswered = true;
            }
            catch (Exception ex)
            {
                // The message includes the sale number and quantity when leftover data exists, and
                // a fixed text otherwise.
                logging.Error(Data.Enum.LoggingType.LCRII, "Error in IgnoreCurrentReading [ " + (LCRIIDirect.IgnoredTransactionData == null
                    ? "No Meter Data Available" : LCRIIDirect.IgnoredTransactionData.SaleNumber + " / " + LCRIIDirect.IgnoredTransactionData.FuelQuantity) + "]", ex);
            }
            finally
            {
                PauseStatus = false;
            }
        }

        /// <summary>
        /// Sends the same stop-and-print command as End and Print but leaves the button states
        /// untouched.
        /// </summary>
        private void BtnDebugPrint_Click(object sender, EventArgs e)
        {
            SetStopAndPrintPumping();
        }

        private void btnEndAndPrint_Click(object sender, EventArgs e)
        {
            // Disables all session buttons before the command, as the other two handlers do.
            btnStopPump.Enabled = false;
            btnEndAndPrint.Enabled = false;
            btnStartPump.Enabled = false;
            SetStopAndPrintPumping();
        }

        private void btnStopPump_Click(object sender, EventArgs e)
        {
            btnStopPump.Enabled = false;
            btnEndAndPrint.Enabled = false;
            btnStartPump.Enabled = false;
            SetStopPumping();
        }

        private void btnStartPump_Click(object sender, EventArgs e)
        {
            btnStopPump.Enabled = false;
            btnEndAndPrint.Enabled = false;
            btnStartPump.Enabled = false;
            SetBeginPumping();
        }

        #endregion


        /// <summary>
        /// If a worker from an earlier start is still busy, this only requests its cancellation and
        /// returns, so no new read begins on that start. Otherwise it clears the log and starts a
        /// new worker.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            //If we are connecting -- stop
            if (readMeterWorker != null && readMeterWorker.IsBusy)
            {
                readMeterWorker.CancelAsync();
                return;
            }

            ClearStatus();

            //Kick off read meter reading
            readMeterWorker = new BackgroundWorker();
            readMeterWorker.WorkerReportsProgress = true;
            readMeterWorker.WorkerSupportsCancellation = true;

            readMeterWorker.ProgressChanged += readMeterWorker_ProgressChanged;
            readMeterWorker.RunWorkerCompleted += readMeterWorker_RunWorkerCompleted;
            readMeterWorker.DoWork += readMeterWorker_DoWork;

            readMeterWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Only requests cancellation. DoWork checks CancellationPending after ReadMeter returns.
        /// </summary>
        protected override void OnStop()
        {
            if (readMeterWorker != null && readMeterWorker.IsBusy)
            {
                readMeterWorker.CancelAsync();
            }
            base.OnStop();
        }

        /// <summary>
        /// Runs on the worker thread, so every label change is posted through RunOnUiThread. The
        /// wake lock taken here is released at the end of RunWorkerCompleted.
        /// </summary>
        private void readMeterWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread printerEmulationThread = null;
            Preferences.Load();

            try
            {
                AndroidDevice.SetWakeLock(this);

                 //Handle communications
                BluetoothSettings settings = new BluetoothSettings();
                BluetoothSettings meterPrinterSettings = new BluetoothSettings();
                // Load fills each settings object through ref, one for the meter and one for the
                // meter printer.
                Bluetooth.Load(Bluetooth.DeviceType.Meter, ref settings);
                Bluetooth.Load(Bluetooth.DeviceType.MeterPrinter, ref meterPrinterSettings);
                SelviZa.Common.BusinessLayer.Interface.IBluetoothCommunications bluetoothCommunications = null;
                SelviZa.Common.BusinessLayer.Interface.IBluetoothCommunications bluetoothPrinterEmulationCommunications = null;

                // A non-empty meter MAC address is required. Without it no device is created and
                // the pairing-failed branch below runs.
                if (settings != null && settings.MACAddress.Length > 0)
                {
                    // The connection label, the printer device and useMeterPrinterEmulation are
                    // all set inside this posted callback, not directly on the worker thread.
                    RunOnUiThread(() =>
                    {
                        lblConnectionStatus.Text = GetString(Resource.String.meter_bluetooth_established);
                        //Turn on Bluetooth printer as well
                        if (HandheldClassSettings.UseLCRIIDirectPrinter && meterPrinterSettings != null && meterPrinterSettings.MACAddress.Length > 0)
                        {
                            lblConnectionStatus.Text += System.Environment.NewLine + GetString(Resource.String.meter_printer_bluetooth_established);
                            bluetoothPrinterEmulationCommunications = new BralaDex.BusinessLayer.BluetoothSerialDevice(this, meterPrinterSettings.MACAddress);
                            useMeterPrinterEmulation = true;
                        }
                    });
                    bluetoothCommunications = new BralaDex.BusinessLayer.BluetoothSerialDevice(this, settings.MACAddress);
                }
                else
                {
                    // No device is created on this path, so bluetoothCommunications stays null and
                    // the label is then set to pairing failed.
                    DisplayMessage.Show(this, GetString(Resource.String.txtCheckLCRIISettings), GetString(Resource.String.txtBluetoothAddressNotConfigured));
                }

                if (bluetoothCommunications == null)
                {
                    RunOnUiThread(() =>
                    {
                        lblConnectionStatus.Text = GetString(Resource.String.bluetooth_pairing_failed);
                        lblConnectionStatus.SetTextColor(Color.Red);
                    });
                }
                else
                {
                    communications = new MeterCommunications(this, bluetoothCommunications, readMeterWorker);
                    // If Open(0) returns false, the label shows failed, no read runs and e.Result
                    // stays null.
                    if (communications.Open(0))
                    {
                        //Tell the user we are connected
                        RunOnUiThread(() =>
                        {
                            lblConnectionStatus.Text = GetString(Resource.String.connected);
                            lblConnectionStatus.SetTextColor(Color.ForestGreen);
                        });

                        // Emulate runs on its own thread so it works alongside ReadMeter, which
                        // blocks this worker thread until the read ends.
                        if (useMeterPrinterEmulation)
                        {
                            printerEmulation = new LCRIIDirectPrinterEmulation(this, bluetoothPrinterEmulationCommunications, readMeterWorker);
                            printerEmulation.Open(0);
                            if (printerEmulation.IsPortOpen)
                            {
                                printerEmulationThread = new Thread(() =>
                                {
                                    printerEmulation.Emulate();
                                });
                                printerEmulationThread.Start();
                            }
                            else
                            {
                                // If the emulation port did not open, emulation is turned off, so
                                // ReadMeter below is told not to use the printer.
                                useMeterPrinterEmulation = false;
                            }
                        }

                        //Our read function
                        e.Result = communications.ReadMeter(presetQuantity, HandheldClassSettings.UseLCRIIDirectPrinter && useMeterPrinterEmulation && printerEmulation != null);

                        //Event cancelled
                        if (readMeterWorker.CancellationPending)
                        {
                            // Marks the run as cancelled. RunWorkerCompleted checks Cancelled
                            // before it reads Result.
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        //Tell user it didn't work
                        RunOnUiThread(() =>
                        {
                            lblConnectionStatus.Text = GetString(Resource.String.failed);
                            lblConnectionStatus.SetTextColor(Color.Red);
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                // Because the exception is caught here, e.Error stays null and e.Result unset, so
                // RunWorkerCompleted reports read failed.
                RunOnUiThread(() =>
                {
                    lblConnectionStatus.Text = GetString(Resource.String.meter_communication_error);
                    lblConnectionStatus.SetTextColor(Color.Red);
                });
                logging.Error(Data.Enum.LoggingType.LCRII, "Error in ReadMeter_DoWork", ex);
            }
            finally
            {
                // The emulation thread lasts only as long as the read. On every exit path it is
                // stopped here if it has not already finished.
                if (printerEmulationThread != null && printerEmulationThread.ThreadState != ThreadState.Stopped)
                {
                    printerEmulationThread.Abort();
                }
            }
        }

        //Back button event -- cancel communications if we hit back
        public override void OnBackPressed()
        {
            //Cancel it
            if (communications != null && communications.IsPortOpen)
            {
                // While the meter port is open, Back ends communication, closes the ports and
                // cancels the worker instead of leaving. A later Back press, after the port has
                // closed, leaves the activity.
                try
                {
                    LCRIIDirect.EndMeterCommunication();
                    communications.Close();
                    if (printerEmulation != null && printerEmulation.IsPortOpen)
                    {
                        printerEmulation.Close();
                    }
                    readMeterWorker.CancelAsync();
                }
                catch (Exception ex)
                {
                    logging.Error(Data.Enum.LoggingType.LCRII, "Couldn't cancel/close communications!", ex);
                }
            }
            else
            {
                base.OnBackPressed();
            }
        }
        public override void Finish()
        {
            base.Finish();
        }

        /// <summary>
        /// Checks are ordered cancelled, then error, then result, then failure. Port closing and
        /// wake-lock removal below run after every one of them.
        /// </summary>
        private void readMeterWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                UpdateStatus(GetString(Resource.String.lable_cancelled));
            }
            else if (e.Error != null)
            {
                UpdateStatus(string.Format(GetString(Resource.String.error), e.Error.Message));
            }
            else if (e.Result != null)
            {
                meterData = e.Result as MeterData;

                // The quantity is logged even when Success is false.
                UpdateStatus(string.Format(GetString(Resource.String.txtFuelQuantityResult), meterData.FuelQuantity.ToString()));

                if (meterData.Success)
                {
                    // This runs on the result before any of its fields are copied into the intent.
                    LCRIIDirect.GetOtherMeterData(meterData);
                    UpdateStatus(GetString(Resource.String.read_meter_completed));

                    // The result goes back only when the operator taps OK. The quantities are sent
                    // as strings, so the caller has to parse them.
                    new AlertDialog.Builder(this).SetMessage(Resource.String.txtMeterCapturedToContinue)
                        .SetPositiveButton(Resource.String.okay, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            var resultIntent = new Intent();
                            resultIntent.PutExtra("BeginningQuantity", meterData.QuantityBeginning.ToString());
                            resultIntent.PutExtra("EndingQuantity", meterData.QuantityEnding.ToString());
                            resultIntent.PutExtra("DateTime", meterData.DateTime);
                            resultIntent.PutExtra("FuelQuantity", meterData.FuelQuantity.ToString());
                            resultIntent.PutExtra("SaleNumber", meterData.SaleNumber);
                            resultIntent.PutExtra("MultipleDeliveries", meterData.MultipleDeliveriesAtSameSite);
                            SetResult(Result.Ok, resultIntent);
                            Finish();
                        }).SetCancelable(false).Create().Show();
                }
                else
                {
                    UpdateStatus(GetString(Resource.String.txtMetersNotCommunicating));
                }

            }
            else
            {
                UpdateStatus(GetString(Resource.String.read_meter_failed));
            }

            //Close our communications
            if (communications != null && communications.IsPortOpen)
            {
                try
                {
                    // Meter communication is ended only for the LCRIIDirect transfer type, while
                    // OnBackPressed ends it unconditionally.
                    if (HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect)
                    {
                        LCRIIDirect.EndMeterCommunication();
                    }
                    communications.Close();
                    if (printerEmulation != null && printerEmulation.IsPortOpen)
                    {
                        printerEmulation.Close();
                    }
                }
                catch (Exception ex)
                {
                    logging.Error(Data.Enum.LoggingType.LCRII, "Error in RunWorkerCompleted - close comms", ex);
                }
            }

            //Remove wake lock
            AndroidDevice.RemoveWakeLock();
        }

        /// <summary>
        /// Only string UserState values are logged, and reports that carry any other type are
        /// ignored.
        /// </summary>
        private void readMeterWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string statusText;

            statusText = e.UserState as string;
            if (statusText != null)
            {
                UpdateStatus(statusText);
            }
        }

        /// <summary>
        /// Can be called from the worker or the UI thread because it posts its work through
        /// RunOnUiThread. The scroll is posted again so it runs after the new text has been laid
        /// out.
        /// </summary>
        private void UpdateStatus(string newStatusLine)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    lblLog.Text += newStatusLine + System.Environment.NewLine;
                    ScrollView scrStatus = FindViewById<ScrollView>(Resource.Id.scrStatus);

                    //scroll to bottom
                    scrStatus.Post(() =>
                    {
                        scrStatus.SmoothScrollTo(0, lblLog.Bottom);
                    });
                }
                catch (Exception ex)
                {
                    logging.Error(Data.Enum.LoggingType.LCRII, "Error in UpdateStatus", ex);
                }
            });
        }

        /// <summary>
        /// Called from OnStart on the UI thread before the worker starts.
        /// </summary>
        private void ClearStatus()
        {
            //Our log
            lblLog.Text = "";
        }

        /// <summary>
        /// Pairs a status text with a colour, defaulting to an empty string and black.
        /// </summary>
        internal class MeterStatus
        {
            internal string Text { get; set; } = "";
            internal Color TextColor { get; set; } = Color.Black;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Created with the activity and shared by the UI-thread handlers and the worker thread.
        /// </summary>
        SelviZa.Common.BusinessLayer.Interface.ILogging logging = Logging.SetupLogging();

        #endregion
    }
}
