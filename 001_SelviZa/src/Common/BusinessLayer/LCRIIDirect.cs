/*
 * Drives a meter register over a Bluetooth port with a framed binary protocol, and keeps all
 * session state in static fields that every method shares. Start stores the port, worker and
 * activity, then runs Communicate. Communicate is a polling loop: it applies button flags raised
 * by SetBeginPumping, SetStopPumping and SetStopAndPrintPumping, reads device status, sale number
 * and volume, and posts screen updates until a new sale completes, the worker is cancelled or sync
 * fails. Every command goes through SendLCRMessage, which syncs first whenever Sync is true, wraps
 * the payload in a 0x7E 0x7E header with addresses and a toggle byte, escapes it and appends a
 * CRC. ReceiveLCRMessage checks that CRC, unescapes the payload and returns the return code and
 * data. ShiftPrint, ConfigureRegister and GetPrintTicketRequiredSetting reuse the same messaging
 * in calibration mode to read shift totals and the ticket-required setting.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;



namespace SelviZa.Common.BusinessLayer
{
	internal static class LCRIIDirect
	{
		/// <summary>
		/// Sale number read at Start from GetLastSaleNumber; GetMeterData compares the meter's
		/// current sale number against it to flag a sale that was already recorded.
		/// </summary>
		private static int lastSaleNumber = 0;

		#region Private Variables
		/// <summary>
		/// The activity, worker and port are overwritten by each entry point (Start, ShiftPrint,
		/// ConfigureRegister, GetPrintTicketRequiredSetting), so every later message, status line
		/// and screen update uses the most recent caller's objects.
		/// </summary>
		private static Android.App.Activity activity = null;
		private static BackgroundWorker worker;
		/// <summary>
		/// Set when SyncCommunications gives up after its retries; it ends the Communicate loop,
		/// blocks SendLCRMessage and makes ReceiveLCRMessage return its defaults. Start clears it.
		/// </summary>
		private static bool syncFailed = false;
		private static IBluetoothCommunications communicationPort;
		/// <summary>
		/// True for shift and configuration sessions; it changes the sync payload and skips the
		/// control-panel setup that follows a sync.
		/// </summary>
		private static bool calibrationMode = false;
        /// <summary>
        /// These three flags are raised from the UI through SetBeginPumping, SetStopPumping and
        /// SetStopAndPrintPumping and consumed once by the Communicate loop, so the matching meter
        /// commands are sent only from the worker thread.
        /// </summary>
        public static bool BeginPumpingFlag { get; private set; } = false;
        public static bool StopPumpingFlag { get; private set; } = false;
        public static bool StopAndPrintPumpingFlag { get; private set; } = false;
        /// <summary>
        /// While PauseStatus is true the loop stops polling status and volume; it and
        /// CurrentReadingPromptAnswered are changed from outside through their internal setters.
        /// </summary>
        public static bool PauseStatus { get; internal set; } = false;
        /// <summary>
        /// Set by TicketRequired when the meter reports the skip value 0x02 for its ticket-required
        /// setting.
        /// </summary>
        public static bool SkipPrinting { get; internal set; } = false;
        public static bool CurrentReadingPromptAnswered { get; internal set; } = false;
        /// <summary>
        /// Chosen during sync from the product name and the ticket-required setting; it selects
        /// which status command the loop sends and which texts are shown.
        /// </summary>
        public static LCRType RegisterType { get; private set; } = LCRType.LCRII;
		private static bool useLCRIIPrinterEmulation = false;
		/// <summary>
		/// True once the meter has accepted a nonzero preset, so EndMeterCommunication knows it has
		/// to clear it.
		/// </summary>
		private static bool usingPreset = false;
		/// <summary>
		/// Keeps the Communicate loop running; StopCommunication clears it.
		/// </summary>
		private static bool isCommunicating = false;
		/// <summary>
		/// While true, the next SendLCRMessage runs the sync handshake first; a successful sync
		/// clears it and EndMeterCommunication sets it again.
		/// </summary>
		private static bool Sync = true;
		/// <summary>
		/// Alternates between 0 and 1 in byte 4 of each frame sent by SendLCRMessage; a successful
		/// sync and EndMeterCommunication reset it to 0.
		/// </summary>
		private static bool ToggleOn = false;
		private static byte FromAddress = 0xFF;
		/// <summary>
		/// Node address. Each sync replaces it with the value in NodeConfiguration.txt when that
		/// file exists, and keeps it within 1 to 250.
		/// </summary>
		private static byte ToAddress = 250; 
		/// <summary>
		/// Cached date format: null until read, true when the meter answers 0x00 (month first),
		/// false for any other answer.
		/// </summary>
		private static bool? dateMDY = null;
		/// <summary>
		/// Zero means the divisor has not been read yet; the divisor property fills it, together
		/// with decimalPlaces, from the meter's decimals setting.
		/// </summary>
		private static int _divisor = 0;
		private static int decimalPlaces = 0;
		/// <summary>
		/// Records which byte sequence CheckForPulse matched last.
		/// </summary>
		private static PulseType pulseType = PulseType.ESC_v_1;

        #endregion

        #region Public Properties
        /// <summary>
        /// Reading kept while the unsaved-transaction prompt is shown; SaveIgnoredMeterTransaction
        /// reads it, so it must be set before that call.
        /// </summary>
        internal static MeterData IgnoredTransactionData { get; set; }

        #endregion

        #region Interal TRANSACTIONS Methods
        /// <summary>
        /// Gets the last saved Sale Number from a text file
        /// </summary>
        /// <returns></returns>
        public static int GetLastSaleNumber()
        {
            // Returns the largest of the file value and the highest sale numbers in the
            // ignored-meter and creep-test tables; e.g. file 41, ignored 43 and creep 40 give 43.
            // The file is read first, so a missing or unreadable file throws before the tables are
            // checked, and the method then logs and returns 0.
            int saleNumberResult = 0;
            try
            {
                saleNumberResult = Convert.ToInt32(File.ReadAllText(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "LCRSaleNumber.txt")));
                // Max is called only after Any, because Max over an empty table throws; an empty
                // table counts as 0.
                int ignoredMeterSale = DataAccess.TransactionDatabase.Table<TransactionIgnoredMeterData>().Any() ? DataAccess.TransactionDatabase.Table<TransactionIgnoredMeterData>().Max(d => d.SaleNumber) : 0;
                if (DataAccess.TransactionDatabase.Table<TransactionCreepTest>().Any())
                {
                    int meterSale = DataAccess.TransactionDatabase.Table<TransactionCreepTest>().Max(d => d.MeterSaleNumber);
                    if (meterSale > ignoredMeterSale)
                        ignoredMeterSale = meterSale;
                }

                if (ignoredMeterSale > saleNumberResult)
                    saleNumberResult = ignoredMeterSale;

            }
            catch (Exception)
            {
                Logging.SetupLogging().Error(LoggingType.AppGeneral, "Error reading last sale #", false);
            }
            return saleNumberResult;

        }

        /// <summary>
        /// Speical Call for Ignored Meter saving the data
        /// </summary>
        public static void SaveIgnoredMeterTransaction()
        {
            // IgnoredTransactionData must be non-null here. Storing its sale number makes
            // IsIgnoredSaleNumber and GetLastSaleNumber treat that sale as used from now on.
            TransactionIgnoredMeterData data = new TransactionIgnoredMeterData()
            {
                SaleNumber = LCRIIDirect.IgnoredTransactionData.SaleNumber,
                Date = DateHelper.CurrentTime,
                Gallons = LCRIIDirect.IgnoredTransactionData.FuelQuantity
            };

            DataAccess.TransactionDatabase.Insert(data);
            
            // Ends the delivery on the meter only after the row has been saved.
            LCRIIDirect.EndAndPrint();

        }

        /// <summary>
        /// Saves the Sale Number to a Local text file
        /// </summary>
        /// <param name="saleNumber"></param>
        public static void SaveLastSaleNumber(int saleNumber)
        {
            try
            {
                // Overwrites the whole file with the number. A failed write is only logged, so
                // later GetLastSaleNumber calls can still return the older value.
                File.WriteAllText(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "LCRSaleNumber.txt"), saleNumber.ToString());
            }
            catch (Exception)
            {
                Logging.SetupLogging().Error(LoggingType.AppGeneral, $"Error writing last sale # ({ saleNumber })", false);
            }
        }
        #endregion

        internal static void StopCommunication()
        {
            // The loop finishes its current pass and exits at the next condition check.
            isCommunicating = false;
        }

        #region Public LCRIIDirect Methods
        /// <summary>
        /// Starts reading from Meter, syncronizing, and checking its status
        /// </summary>
        /// <param name="btCommunications"></param>
        /// <returns></returns>
        public static MeterData Start(BackgroundWorker backgroundWorker, IBluetoothCommunications btCommunications,
			decimal presetQuantity, Android.App.Activity activity, bool usePrinterEmulation)
		{
			// These are stored before any message is sent, because SendLCRMessage and AddStatus
			// read them.
			communicationPort = btCommunications;
			worker = backgroundWorker;
			useLCRIIPrinterEmulation = usePrinterEmulation;

			MeterData meterData = new MeterData();

			// Captured once per session; a sale recorded after this point is caught only through
			// the database tables in IsIgnoredSaleNumber.
			lastSaleNumber = GetLastSaleNumber();
			LCRIIDirect.activity = activity;
			// Clears calibration mode left over from ShiftPrint or a configuration call, so the
			// sync uses the normal payload.
			calibrationMode = false;
			try
			{
				syncFailed = false;
                meterData = Communicate(presetQuantity);
			}
			catch (Exception ex)
			{
				// Any exception ends the session and returns the empty MeterData created above.
				Logging.SetupLogging().Error(LoggingType.AppGeneral, "Error in Communications for Meter", ex, true);
			}
			return meterData;
		}


		/// <summary>
		/// Returns the last MeterData read. That is the completed sale when the loop ends through
		/// StopCommunication, and otherwise whatever was read last before cancellation or a failed
		/// sync.
		/// </summary>
		private static MeterData Communicate(decimal presetQuantity)
		{

			MeterData meterData = new MeterData();
			LCRIIStatus status = new LCRIIStatus();
			// pumpingEndedFromButton lets a completed sale be accepted even when its sale number
			// looks already used. buttonPressedSkipEnablingButtons keeps the buttons disabled for
			// the pass in which a command was sent.
			bool pumpingEndedFromButton = false;
			bool buttonPressedSkipEnablingButtons = false;
			CurrentReadingPromptAnswered = false;
			PauseStatus = false;
			bool beginPumpingButtonPressed = false;


			// Customer lines are written into the ticket header before pumping, only when
			// UnlockMeter succeeds, and LockMeter is called right after.
			if (DataAccess.HandheldClassSettings.PrintCustomerInformationOnMeterTicket 
				&& DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice != null)
			{
				if (UnlockMeter())
				{
					// x counts the header lines written, so a blank Address2 leaves no gap: lines
					// go to indexes 0 to 3 instead of 0 to 4.
					int x = 0;
					LCRIIDirect.SetTicketHeader("Acct. #: " + (DataAccess.BranchSettings.UseAdditionalAccountNumber ? DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.AdditionalAccountNumber : DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.AccountNumber) + " - " + DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.StopNumber, x++);
					LCRIIDirect.SetTicketHeader(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Name, x++);
					LCRIIDirect.SetTicketHeader(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address1, x++);
					if (!string.IsNullOrWhiteSpace(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2))
						LCRIIDirect.SetTicketHeader(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2, x++);
					LCRIIDirect.SetTicketHeader(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.City + ", " + DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.State + " " + DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ZIP, x++);
					

					LockMeter();
				}
			}


            // A preset of 0 clears any preset. Unless the header was written above, this is the
            // first command of the session, so it also triggers the sync and the divisor read.
            SetPresetQuantity(presetQuantity);

            isCommunicating = true;

			// Each pass applies any pending button commands, polls the meter, then posts display
			// updates. The loop ends on StopCommunication, worker cancellation or a failed sync.
			while (isCommunicating && !worker.CancellationPending && !syncFailed)
			{

				if (BeginPumpingFlag)
				{
					// Each flag is cleared after its command is sent, whether or not the meter
					// accepted the command.
					BeginPumping();
					BeginPumpingFlag = false;
					buttonPressedSkipEnablingButtons = true;
					beginPumpingButtonPressed = true;
					Thread.Sleep(100);
				}

                if (StopPumpingFlag)
                {
                    StopPumping();
                    StopPumpingFlag = false;
                    buttonPressedSkipEnablingButtons = true;
                    Thread.Sleep(100);
                }

                if (StopAndPrintPumpingFlag)
                {
                    // EndAndPrint's result is kept so the completion check below accepts the sale
                    // even if its sale number matches one already used.
                    bool stopPumping = EndAndPrint();
                    pumpingEndedFromButton = stopPumping;
                    StopAndPrintPumpingFlag = false;
                    buttonPressedSkipEnablingButtons = true;
                    Thread.Sleep(100);
                }


                // While paused no messages are sent, and both results are marked failed so neither
                // UI block below runs.
                if (!PauseStatus)
                {
                    // The no-ticket register is polled with the delivery status command, which has
                    // no printer byte; other types use the machine status command.
                    if (RegisterType == LCRType.LCRIINoTicket)
                    {
                        status = GetDeviceStatus();
                    }
                    else
                    {
                        status = GetDeviceStatusEx();
                    }
                    meterData = GetMeterData();
                }
                else
                {
                    status.Success = false;
                    meterData.Success = false;
                }

				if (meterData.Success)
				{
					// The posted lambdas read status, meterData and the local flags when they run
					// on the UI thread, which can be after the loop has moved on to the next pass.
					activity.RunOnUiThread(() =>
					{
						TextView tbTank2Gallons = activity.FindViewById<TextView>(Resource.Id.text_view_tank2_gallons_read);

						// Dashes mean there is no current sale: pumping has not started, or the
						// completed sale is one already recorded. The dashes fail the number
						// parsing further down, so such a sale is never treated as complete.
						if (status.Success && (status.PumpStatus == PumpStatus.PumpNotStarted || (status.PumpStatus == PumpStatus.PumpComplete && ((meterData?.SaleNumberAlreadyUsed) ?? false))))
							tbTank2Gallons.Text = "-----";
						else
							tbTank2Gallons.Text = meterData.FuelQuantity.ToString("N2");

						TextView tbMeterSale = activity.FindViewById<TextView>(Resource.Id.text_view_meter_sale_number);
						if (status.Success && (status.PumpStatus == PumpStatus.PumpNotStarted || (status.PumpStatus == PumpStatus.PumpComplete && ((meterData?.SaleNumberAlreadyUsed) ?? false))))
							tbMeterSale.Text = "-----";
						else
							tbMeterSale.Text = meterData.SaleNumber.ToString();
					});
				}


				if (status.Success)
				{
					activity.RunOnUiThread(() =>
					{
						TextView switchPosition = activity.FindViewById<TextView>(Resource.Id.text_view_switch_position);
						// Device switch codes without a case in SetDeviceStatus leave the default
						// value, so they show as Stop.
						switchPosition.Text = Enum.GetName(typeof(LCRIISwitchPosition), status.SwitchPosition);

						TextView printerStatus = activity.FindViewById<TextView>(Resource.Id.text_view_printer_status);
						printerStatus.Text = GetPrinterStatus(status.PrinterStatus);

						decimal quantity = 0m;
						int saleNumber = 0;
						// Completion is judged from the values shown on screen, so both must parse
						// and be nonzero; e.g. 125.40 and 42 pass, while dashes fail.
						bool valuesAreValid = decimal.TryParse(activity.FindViewById<TextView>(Resource.Id.text_view_tank2_gallons_read).Text, out quantity)
							&& int.TryParse(activity.FindViewById<TextView>(Resource.Id.text_view_meter_sale_number).Text, out saleNumber)
							&& quantity != 0.0m && saleNumber != 0;

						bool pumpCompleteConditionMet = false;
						// A completed delivery counts when its sale number is new, when it was
						// ended with the stop-and-print button, or when the shown quantity equals
						// the preset.
						bool pumpComplete = valuesAreValid && status.PumpStatus == PumpStatus.PumpComplete
							&& ((!meterData.SaleNumberAlreadyUsed || pumpingEndedFromButton || quantity == presetQuantity));
						if (pumpComplete)
						{
							// The sale is accepted outright when its number is exactly one past
							// the saved one, e.g. saved 41 and meter 42. Any other number needs
							// the user's answer to the prompt.
							pumpCompleteConditionMet = (saleNumber == GetLastSaleNumber() + 1 || CurrentReadingPromptAnswered);
							if (pumpCompleteConditionMet)
							{
								StopCommunication();
							}
							else if (!CurrentReadingPromptAnswered)
							{
								// A sale number that skips ahead is kept, polling is paused and
								// the prompt is opened by a simulated click on its button. Polling
								// resumes only when PauseStatus is cleared elsewhere.
								IgnoredTransactionData = meterData;
                                PauseStatus = true;
                                Button currentReadingPromptButton = activity.FindViewById<Button>(Resource.Id.button_current_reading_prompt);
								currentReadingPromptButton.PerformClick();
								TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
								pumpStatus.Text = "Unsaved LCR-II Transaction!";
								pumpStatus.SetTextColor(Color.ForestGreen);
							}
						}
						else
						{
							// The sale is not complete: the status text and the enabled buttons
							// follow the pump status, checked in this order.
							if (status.PumpStatus == PumpStatus.PrintingError)
							{
								TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
								pumpStatus.Text = "Printer Error!  Please check paper and reprint.";
								pumpStatus.SetTextColor(Color.Red);
							}
							else if (status.PumpStatus == PumpStatus.TicketPending)
							{
								TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
								pumpStatus.Text = "Ticket Printing / Ticket Pending";
								pumpStatus.SetTextColor(Color.Red);
							}
							else if (status.PumpStatus == PumpStatus.PumpComplete
								&& (meterData?.SaleNumberAlreadyUsed ?? false))
							{
								TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
								pumpStatus.Text = "Waiting for pumping to begin...";
								pumpStatus.SetTextColor(Color.Red);
								// After START was pressed on a ticket-printing register with the
								// switch in RUN, begin is requested again on each pass while this
								// state lasts.
								if (beginPumpingButtonPressed && RegisterType != LCRType.LCRIQ && RegisterType != LCRType.LCRIINoTicket
									&& status.SwitchPosition == LCRIISwitchPosition.Run)
								{
									SetBeginPumping();
								}
								else if ((RegisterType == LCRType.LCRIINoTicket && status.SwitchPosition != LCRIISwitchPosition.Run)
									|| beginPumpingButtonPressed)
								{
									pumpStatus.Text = "Set the swtich position to RUN to begin pumping!";
									pumpStatus.SetTextColor(Color.Red);
								}
								else
								{
									Button beginPumpButton = activity.FindViewById<Button>(Resource.Id.button_start_session);
									// START is enabled only when no command flag is pending and no
									// command was sent in this pass.
									beginPumpButton.Enabled = !BeginPumpingFlag && !StopPumpingFlag && !StopAndPrintPumpingFlag && !buttonPressedSkipEnablingButtons;
									if (status.SwitchPosition == LCRIISwitchPosition.Run)
										pumpStatus.Text = "Press START to begin pumping...";
								}

							}
							else
							{

								switch (status.PumpStatus)
								{
									case PumpStatus.PumpComplete:
										// A completed status with no sale number read
										// (GetMeterData found no sale or a zero volume) is handled
										// like pumping not yet started.
										if ((meterData?.SaleNumber ?? 0) == 0)
										{
											TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
											pumpStatus.Text = "Waiting for Pumping to Begin...";
											pumpStatus.SetTextColor(Color.DarkGoldenrod);
											// With the switch in RUN, the loop requests begin
											// pumping itself and sends it on the next pass.
											if (status.SwitchPosition == LCRIISwitchPosition.Run)
												SetBeginPumping();

											Button beginPumpButton = activity.FindViewById<Button>(Resource.Id.button_start_session);
											// START also stays disabled while the meter reports a
											// new delivery queued.
											beginPumpButton.Enabled = !BeginPumpingFlag && !StopPumpingFlag && !StopAndPrintPumpingFlag && !buttonPressedSkipEnablingButtons
												&& !status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_NEW_DELIVERY_QUEUED);

											Button endPumpingBUtton = activity.FindViewById<Button>(Resource.Id.button_stop_session);
											endPumpingBUtton.Enabled = false;
											Button cancelRestoreButton = activity.FindViewById<Button>(Resource.Id.button_cancel_and_restore);
											cancelRestoreButton.Enabled = false;
										}
										break;
									// During flow START is disabled; stop and cancel follow the
									// same pending-flag rule as the other buttons.
									case PumpStatus.Pumping:
										{
											TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
											pumpStatus.Text = "Pumping / Ticket Not Printed";
											pumpStatus.SetTextColor(Color.Black);

											Button beginPumpButton = activity.FindViewById<Button>(Resource.Id.button_start_session);
											beginPumpButton.Enabled = false;

											Button endPumpingBUtton = activity.FindViewById<Button>(Resource.Id.button_stop_session);
											endPumpingBUtton.Enabled = !BeginPumpingFlag && !StopPumpingFlag && !StopAndPrintPumpingFlag && !buttonPressedSkipEnablingButtons;
											Button cancelRestoreButton = activity.FindViewById<Button>(Resource.Id.button_cancel_and_restore);
											cancelRestoreButton.Enabled = !BeginPumpingFlag && !StopPumpingFlag && !StopAndPrintPumpingFlag && !buttonPressedSkipEnablingButtons;
										}
										break;
									case PumpStatus.PumpNotStarted:
										{
											TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
											pumpStatus.Text = "Waiting for Pumping to Begin...";
											pumpStatus.SetTextColor(Color.DarkGoldenrod);
											if (status.SwitchPosition == LCRIISwitchPosition.Run)
												SetBeginPumping();

											Button beginPumpButton = activity.FindViewById<Button>(Resource.Id.button_start_session);
											beginPumpButton.Enabled = !BeginPumpingFlag && !StopPumpingFlag && !StopAndPrintPumpingFlag && !buttonPressedSkipEnablingButtons
												&& !status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_NEW_DELIVERY_QUEUED);

											Button endPumpingBUtton = activity.FindViewById<Button>(Resource.Id.button_stop_session);
											endPumpingBUtton.Enabled = false;
											Button cancelRestoreButton = activity.FindViewById<Button>(Resource.Id.button_cancel_and_restore);
											cancelRestoreButton.Enabled = false;
										}
										break;
									// Paused with a ticket pending: START and cancel can be used,
									// stop is disabled.
									case PumpStatus.PumpingPaused:
										{
											TextView pumpStatus = activity.FindViewById<TextView>(Resource.Id.text_view_status);
											pumpStatus.Text = "Pumping Paused / Waiting to Print";
											pumpStatus.SetTextColor(Color.DarkOrange);

											Button beginPumpButton = activity.FindViewById<Button>(Resource.Id.button_start_session);
											beginPumpButton.Enabled = !BeginPumpingFlag && !StopPumpingFlag && !StopAndPrintPumpingFlag && !buttonPressedSkipEnablingButtons;

											Button endPumpingBUtton = activity.FindViewById<Button>(Resource.Id.button_stop_session);
											endPumpingBUtton.Enabled = false;
											Button cancelRestoreButton = activity.FindViewById<Button>(Resource.Id.button_cancel_and_restore);
											cancelRestoreButton.Enabled = !BeginPumpingFlag && !StopPumpingFlag && !StopAndPrintPumpingFlag && !buttonPressedSkipEnablingButtons;
										}
										break;
								}
							}
						}
					});
				}

				// The flag is reset for each pass, followed by a 50 ms wait before the next poll.
				buttonPressedSkipEnablingButtons = false;
                Thread.Sleep(50);
			}

			// Blanks the twelve header lines written for this customer, again with the meter
			// unlocked before and locked after.
			if (DataAccess.HandheldClassSettings.PrintCustomerInformationOnMeterTicket && DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice != null)
			{
				if (UnlockMeter())
				{
					ClearHeaders();
					LockMeter();
				}
			}

			return meterData;
		}



		/// <summary>
		/// Reads the sale number, then the net volume. A sale number of 0 returns an empty reading
		/// without reading the volume, a zero volume leaves SaleNumber unset, and Success is true
		/// only when both values are positive.
		/// </summary>
		private static MeterData GetMeterData()
		{
			MeterData meterData = new MeterData();
			int saleno = GetSaleNumber();
			if (saleno != 0)
			{
				// A sale counts as used when it equals the number captured at Start or appears in
				// the ignored-meter or creep-test tables.
				meterData.SaleNumberAlreadyUsed = (saleno == lastSaleNumber || IsIgnoredSaleNumber(saleno));
				
				meterData.FuelQuantity = GetNetVolume();
				if (meterData.FuelQuantity != 0)
				{
					meterData.SaleNumber = saleno;
					meterData.QuantityEnding = meterData.FuelQuantity;
					meterData.Success = (meterData.FuelQuantity > 0 && meterData.SaleNumber > 0);
				}
			}

			return meterData;
		}

        /// <summary>
        /// True when the sale number is in the ignored-meter table; otherwise the result is whether
        /// it is in the creep-test table.
        /// </summary>
        private static bool IsIgnoredSaleNumber(int saleNumber)
        {
            if (!DataAccess.TransactionDatabase.Table<TransactionIgnoredMeterData>().Any(d => d.SaleNumber.Equals(saleNumber)))
                return DataAccess.TransactionDatabase.Table<TransactionCreepTest>().Any(d => d.MeterSaleNumber.Equals(saleNumber));

            return true;
        }

        /// <summary>
        /// Fills DateTime from the meter's date and time, and uses the current time when the date
        /// cannot be read or parsing throws. Success is only ever set to true here, never cleared.
        /// </summary>
        public static void GetOtherMeterData(MeterData data)
		{
			bool worked = false;
			try
			{
				string timeString = "";
				DateTime? date = GetDate();
				if (date != null)
				{
					timeString = GetTime();
					// Joins the short date text and the meter's time text with one space and
					// parses them in the current culture; a parse error lands in the catch and
					// then in the fallback below.
					DateTime dateRead = DateTime.Parse(date?.ToShortDateString() + " " + timeString);
					data.DateTime = ((date != null) ? dateRead : DateHelper.CurrentTime).ToString();
					data.Success = true;
					worked = true;
				}
			}
			catch (Exception ex)
			{
			}

			if (!worked)
			{
				data.DateTime = DateHelper.CurrentTime.ToString();
			}
		}

		/// <summary>
		/// Passes status text to the worker's progress handler with percentage 0 while the worker
		/// is running. With no busy worker the text is dropped, and errors from ReportProgress are
		/// ignored.
		/// </summary>
		private static void AddStatus(string status, bool logStatus = false)
		{
			if (worker != null && worker.IsBusy == true)
			{
				try
				{
					if (logStatus)
						SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Debug(LoggingType.AppGeneral, "AddStatus = " + status, true);
					worker.ReportProgress(0, status);
				}
				catch { }
			}
		}

		/// <summary>
		/// Builds a comma-separated list from the printer status bits in a fixed order; e.g. 0xC0
		/// gives "Busy, Error - check printer/paper". A value with no bits set gives Ready, or N/A
		/// for the no-ticket register.
		/// </summary>
		public static string GetPrinterStatus(byte status)
		{
			StringBuilder sbStatus = new StringBuilder();
			if ((status & 0x80) == 0x80)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("Busy");
			}
			if ((status & 0x01) == 0x01)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("Ticket Print");
			}
			if ((status & 0x04) == 0x04)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("Diagnostic Print");
			}
			if ((status & 0x40) == 0x40)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("Error - check printer/paper");
			}
			if ((status & 0x20) == 0x20)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("Offline");
			}
			if ((status & 0x10) == 0x10)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("Out of Paper");
			}
			if ((status & 0x02) == 0x02)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("Shift Print");
			}
			if ((status & 0x08) == 0x08)
			{
				sbStatus.Append((sbStatus.Length > 0) ? ", " : "");
				sbStatus.Append("User Print");
			}
			if (sbStatus.Length == 0)
			{
				sbStatus.Append((RegisterType == LCRType.LCRIINoTicket) ? "N/A" : "Ready");
			}
			return sbStatus.ToString();
		}


		/// <summary>
		/// Recomputes the CRC over the frame without its trailing CRC bytes and compares it with
		/// those bytes. Null buffers, frames of 6 bytes or fewer, and frames without the 0x7E 0x7E
		/// start fail. Both sides are in escaped form, so an escaped CRC byte compares equal when
		/// both carry the same escape.
		/// </summary>
		private static bool ValidLCRMessage(byte[] readBuffer)
		{
			bool success = false;

			if (readBuffer != null && readBuffer.Length > 6)
			{
				ArrayList list = new ArrayList(readBuffer);
				byte[] crc = LCRIIDirect.CalculateCRC(RemoveCRCFromMessage(list));
				byte[] crcCompare = LCRIIDirect.GetCRCFromMessage(list);

				if (crc.Length == crcCompare.Length)
				{
					success = true;
					for (int i = 0; success && i < crc.Length; i++)
					{
						success = crc[i] == crcCompare[i];
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Skips the payload starting at index 6, counting a 0x1B escape and the byte after it as
		/// one payload byte, and returns every byte after the payload as the CRC. E.g. with count
		/// 3, the bytes 00 1B 7E 05 use four raw bytes, so the CRC starts at index 10.
		/// </summary>
		private static byte[] GetCRCFromMessage(ArrayList message)
		{
			byte[] crc = new byte[0];
			if (message.Count > 6 && (byte)message[0] == 0x7E && (byte)message[1] == 0x7E)
			{
				byte byteCount = (byte)message[5];
				try
				{
					int crcIndex = 0;
					bool foundEscape = false;
					for (int i = 0, j = 6; i < byteCount && j < message.Count; j++, crcIndex++)
					{
						if (!foundEscape && (byte)message[j] == 0x1B)
							foundEscape = true;
						else
						{
							i++;
							foundEscape = false;
						}
					}
					// crcIndex is the raw length of the payload, escape bytes included.
					crc = new byte[message.Count - (6 + crcIndex)];
					message.CopyTo(6 + crcIndex, crc, 0, message.Count - (6 + crcIndex));
				}
				catch (System.Exception ex) { }
			}
			return crc;
		}

		/// <summary>
		/// Walks the payload the same way as GetCRCFromMessage and returns the header plus payload
		/// without the CRC; a frame without the 0x7E 0x7E start gives an empty list.
		/// </summary>
		private static ArrayList RemoveCRCFromMessage(ArrayList message)
		{
			ArrayList onlyMessage = new ArrayList();
			if (message.Count > 6 && (byte)message[0] == 0x7E && (byte)message[1] == 0x7E)
			{
				byte byteCount = (byte)message[5];
				try
				{
					int crcIndex = 0;
					bool foundEscape = false;
					for (int i = 0, j = 6; i < byteCount && j < message.Count; j++, crcIndex++)
					{
						if (!foundEscape && (byte)message[j] == 0x1B)
							foundEscape = true;
						else
						{
							i++;
							foundEscape = false;
						}
					}
					onlyMessage = new ArrayList(message.GetRange(0, 6 + crcIndex)) as ArrayList;
				}
				catch (System.Exception ex) { }
			}
			return onlyMessage;
		}

		/// <summary>
		/// Maps a return code to its text and reports it through AddStatus; any code not listed,
		/// including 0, keeps the text Success!!!.
		/// </summary>
		private static void DisplayReturnCode(string commandMessage, byte returnCode)
		{
			/*ERROR CODES*/
			string returnCodes = "Success!!!";
			switch ((LCR_RETURN_CODES)returnCode)
			{
				case (LCR_RETURN_CODES.LCP02Rd_PARAMID):
					returnCodes = "Bad parameter identifier return code"; break;
				case (LCR_RETURN_CODES.LCP02Rd_FIELDNUM):
					returnCodes = "Bad field number return code"; break;
				case (LCR_RETURN_CODES.LCP02Rd_FIELDDATA):
					returnCodes = "Bad field data"; break;
				case (LCR_RETURN_CODES.LCP02Rd_NOTSET):
					returnCodes = "Set not allowed due to mode vs status"; break;
				case (LCR_RETURN_CODES.LCP02Rd_COMMANDNUM):
					returnCodes = "Bad command number return code"; break;
				case (LCR_RETURN_CODES.LCP02Rd_DEVICEADDR):
					returnCodes = "Bad device address"; break;
				case (LCR_RETURN_CODES.LCP02Rd_REQUESTQUEUED):
					returnCodes = "Request is queued"; break;
				case (LCR_RETURN_CODES.LCP02Rd_NOREQUESTQUEUED):
					returnCodes = "No request is queued"; break;
				case (LCR_RETURN_CODES.LCP02Rd_REQUESTABORTED):
					returnCodes = "Request has been aborted"; break;
				case (LCR_RETURN_CODES.LCP02Rd_PREVIOUSREQUEST):
					returnCodes = "Previous request being processed"; break;
				case (LCR_RETURN_CODES.LCP02Rd_ABORTNOTALLOWED):
					returnCodes = "Abort is not allowed"; break;
				case (LCR_RETURN_CODES.LCP02Rd_PARAMBLOCK):
					returnCodes = "Bad parameter block number return code"; break;
				case (LCR_RETURN_CODES.LCP02Rd_BAUDRATE):
					returnCodes = "Bad baud rate"; break;
				case (LCR_RETURN_CODES.LCP02Rf_START):
					returnCodes = "Start operation failed"; break;
				case (LCR_RETURN_CODES.LCP02Rf_NOACK):
					returnCodes = "A shift out operation was not acknowledged"; break;
				case (LCR_RETURN_CODES.LCP02Rf_CRC):
					returnCodes = "CRC error on read data"; break;
				case (LCR_RETURN_CODES.LCP02Rf_PARAMETERS):
					returnCodes = "Invalid input parameters"; break;
				case (LCR_RETURN_CODES.LCP02Rf_PAGEBOUNDARY):
					returnCodes = "Page boundary error"; break;
				case (LCR_RETURN_CODES.LCP02Rf_WRITEFAILED):
					returnCodes = "Write operation failed"; break;
				case (LCR_RETURN_CODES.LCP02Rt_OVERRANGE):
					returnCodes = "Temperature over range"; break;
				case (LCR_RETURN_CODES.LCP02Rt_UNDERRANGE):
					returnCodes = "Temperature under range"; break;
				case (LCR_RETURN_CODES.LCP02Rt_VCFTYPE):
					returnCodes = "VCF type error"; break;
				case (LCR_RETURN_CODES.LCP02Rt_PARAMLIMIT):
					returnCodes = "Table parameter out of limits"; break;
				case (LCR_RETURN_CODES.LCP02Rt_DOMAIN):
					returnCodes = "Temperature domain error"; break;
				case (LCR_RETURN_CODES.LCP02Ra_OPEN):
					returnCodes = "NBS card initialization error"; break;
				case (LCR_RETURN_CODES.LCP02Ra_CLOSE):
					returnCodes = "NBS card termination error"; break;
				case (LCR_RETURN_CODES.LCP02Ra_CONNECT):
					returnCodes = "connection failed error"; break;
				case (LCR_RETURN_CODES.LCP02Ra_MSGSIZE):
					returnCodes = "Message size error"; break;
				case (LCR_RETURN_CODES.LCP02Ra_DEVICE):
					returnCodes = "Invalid device number"; break;
				case (LCR_RETURN_CODES.LCP02Ra_FIELDNUM):
					returnCodes = "Invalid field number"; break;
				case (LCR_RETURN_CODES.LCP02Ra_FIELDDATA):
					returnCodes = "Bad field data"; break;
				case (LCR_RETURN_CODES.LCP02Ra_COMMANDNUM):
					returnCodes = "Invalid command number"; break;
				case (LCR_RETURN_CODES.LCP02Ra_NODEVICES):
					returnCodes = "No devices present in network"; break;
				case (LCR_RETURN_CODES.LCP02Ra_VERSION):
					returnCodes = "Version mismatch"; break;
				case (LCR_RETURN_CODES.LCP02Ra_PARAMSTRING):
					returnCodes = "Bad environment parameter string"; break;
				case (LCR_RETURN_CODES.LCP02Ra_NOREQUESTQUEUED):
					returnCodes = "No request has been queued"; break;
				case (LCR_RETURN_CODES.LCP02Ra_QUEUEDREQUEST):
					returnCodes = "A request is already queued"; break;
				case (LCR_RETURN_CODES.LCP02Ra_REQUESTCODE):
					returnCodes = "Invalid request code queued"; break;
				case (LCR_RETURN_CODES.LCP02Ra_NOTOPENED):
					returnCodes = "Network communications is not opened"; break;
				case (LCR_RETURN_CODES.LCP02Ra_ALREADYOPENED):
					returnCodes = "Network communications already opened"; break;
				case (LCR_RETURN_CODES.LCP02Rp_PRINTERBUSY):
					returnCodes = "The printer is busy"; break;
				case (LCR_RETURN_CODES.LCP02Rp_OVERFLOW):
					returnCodes = "Printer buffer overflow"; break;
				case (LCR_RETURN_CODES.LCP02Rp_TIMEOUT):
					returnCodes = "Printer timeout"; break;
				case (LCR_RETURN_CODES.LCP02Rg_FIELDINIT):
					returnCodes = "Flash variable has not been initialized"; break;
				case (LCR_RETURN_CODES.LCP02Rg_FIELDRANGE):
					returnCodes = "New field table data out of range"; break;
				case (LCR_RETURN_CODES.LCP02Rg_NOTREAD):
					returnCodes = "Flash structure not yet read"; break;
				case (LCR_RETURN_CODES.LCP02Rg_GROSSNOTACTIVE):
					returnCodes = "Gross preset is not active"; break;
				case (LCR_RETURN_CODES.LCP02Rg_NETNOTACTIVE):
					returnCodes = "Net preset is not active"; break;
				case (LCR_RETURN_CODES.LCP02Rg_NEVERSETTABLE):
					returnCodes = "Field is never settable"; break;
				case (LCR_RETURN_CODES.LCP02Rg_FIELDNOTUSED):
					returnCodes = "Field is not used"; break;
				case (LCR_RETURN_CODES.LCP02Rg_BADSWITCH):
					returnCodes = "Bad switch position for requested command"; break;
				case (LCR_RETURN_CODES.LCP02Rg_BADSTATE):
					returnCodes = "Bad machine state for requested command"; break;
				case (LCR_RETURN_CODES.LCP02Rg_PENDINGTICKET):
					returnCodes = "Command ignored due to pending ticket"; break;
				case (LCR_RETURN_CODES.LCP02Rg_FLASHPROTECTED):
					returnCodes = "Flash is protected via the switch"; break;
				case (LCR_RETURN_CODES.LCP02Rg_DUPLINEARPOINT):
					returnCodes = "Duplicate linearization points"; break;
				case (LCR_RETURN_CODES.LCP02Rg_LINEARRANGE):
					returnCodes = "Adjacent linear points range error"; break;
				case (LCR_RETURN_CODES.LCP02Rg_ENDOFLIST):
					returnCodes = "end of transactions list"; break;
				case (LCR_RETURN_CODES.LCP02Rg_LOSTRANSACTIONS):
					returnCodes = "Transactions were lost in the LCR"; break;
				case (LCR_RETURN_CODES.LCP02Rg_CUSTOMERNOTSET):
					returnCodes = "Customer number has not been set"; break;
			}

			AddStatus(commandMessage + " -> ReturnCode = " + returnCodes);

		}


		/// <summary>
		/// Sends the sync frame and reads the reply. On return code 0 it clears Sync and ToggleOn
		/// and sets RegisterType. A device-address error or no valid reply (0xFF) retries
		/// recursively with count 1 to 26, so up to 27 attempts are made before syncFailed is set
		/// and the worker is cancelled. Any other nonzero code returns false without retrying.
		/// </summary>
		private static bool SyncCommunications(int count = 0)
		{
			bool success = false;
            string settingPath = System.IO.Path.Combine(Printer.ConfigurationPath, "NodeConfiguration.txt");
            if (System.IO.File.Exists(settingPath))
            {
                byte setting = 0;
                // Text that is not a byte leaves 0, which the range check below turns into 250.
                byte.TryParse(System.IO.File.ReadAllText(settingPath), out setting);
                ToAddress = setting;
                if (ToAddress < 1 || ToAddress > 250)
                    ToAddress = 250;
            }


            if (communicationPort.IsOpen && !worker.CancellationPending)
			{
				if (count == 0)
					AddStatus("Attempting to Sync to LCR-II Node " + ToAddress.ToString());

				ArrayList byteBuffer;
				// Byte 4 is 0x02 here instead of the toggle used by SendLCRMessage. Byte 5 counts
				// one payload byte, which is 0x28 in calibration mode and 0x00 otherwise.
				if (calibrationMode)
					byteBuffer = new ArrayList { (byte)0x7E, (byte)0x7E, ToAddress, FromAddress, (byte)0x02, (byte)0x01, (byte)0x28 };
				else
					byteBuffer = new ArrayList { (byte)0x7E, (byte)0x7E, ToAddress, FromAddress, (byte)0x02, (byte)0x01, (byte)0x00 };
				byte[] message = AddCRC(byteBuffer.ToArray(typeof(byte)) as byte[]);

				communicationPort.Send(message, 0, message.Length);

				LCRMessageData data = ReceiveLCRMessage();
				if (data.ReturnCode == 0)
				{
					// Sync is cleared before TicketRequired runs below, so the messages it sends
					// through SendLCRMessage do not start another sync.
					Sync = false;
					ToggleOn = false;
					if (calibrationMode)
					{
						RegisterType = LCRType.LCRII;
						AddStatus("Attempting to set TicketRequired value..." + System.Environment.NewLine);
					}
					else
					{
						// The product name starts after the return code and the product id byte.
						string productString = Encoding.ASCII.GetString(data.Data, 2, data.Data.Length - 2);
						// A name shorter than six characters leaves RegisterType as it was.
						if (productString.Length >= 6)
						{
							if (productString.Substring(0, 6).Equals("SR1000"))
								RegisterType = LCRType.LCRIQ;
							else if (TicketRequired() && !DataAccess.HandheldClassSettings.UseLCRIIDirectPrinter)
								RegisterType = LCRType.LCRII;
							else
								RegisterType = LCRType.LCRIINoTicket;
						}

						AddStatus("***********************************", false);
						AddStatus("Product ID = " + data.Data[1], false);
						AddStatus("Product Name = " + productString, false);
						AddStatus("Connected to Node Address = " + ToAddress, false);
						AddStatus("***********************************", false);
					}
					success = true;
				}
				else if (data.ReturnCode == (byte)LCR_RETURN_CODES.LCP02Rd_DEVICEADDR || data.ReturnCode == (byte)0xFF)
				{
					if (count <= 25)
					{
						count++;
						success = SyncCommunications(count);
					}
					else
					{
						syncFailed = true;
						AddStatus("LCR Syncronization Failed!");
						worker.CancelAsync();
					}
				}
			}
			return success;
		}


		/// <summary>
		/// Frames a payload as 0x7E 0x7E, node address, source 0xFF, toggle byte, payload and CRC,
		/// then sends it. Returns true when Send did not throw; callers then read the reply with
		/// ReceiveLCRMessage.
		/// </summary>
		private static bool SendLCRMessage(byte[] message)
		{
			bool success = false;
            bool syncResult = true;
			if (Sync)
			{
				syncResult = SyncCommunications();

				// After a sync, the control panels are shown and a no-ticket register gets its own
				// panel title and button text. This is skipped in calibration mode.
				activity.RunOnUiThread(() =>
				{
					if (!calibrationMode)
					{
                        activity.FindViewById<LinearLayout>(Resource.Id.layout_panel_controls).Visibility = Android.Views.ViewStates.Visible;

                        activity.FindViewById<LinearLayout>(Resource.Id.layout_panel_button_controls).Visibility = Android.Views.ViewStates.Visible;

                        activity.FindViewById<LinearLayout>(Resource.Id.layout_panel_panel_status).Visibility = Android.Views.ViewStates.Visible;
                        if (RegisterType == LCRType.LCRIINoTicket)
						{
							TextView controlText = activity.FindViewById<TextView>(Resource.Id.text_view_panel_controls);
							controlText.Text = "LCR Control Panel";
							Button cancelRestoreButton = activity.FindViewById(Resource.Id.button_cancel_and_restore) as Button;
							cancelRestoreButton.Text = "End & Save Information";
						}
					}
				});
			}

			if (syncResult == communicationPort.IsOpen && !syncFailed)
			{
				ArrayList arrayList = new ArrayList();
				arrayList.Add((byte)0x7E);
				arrayList.Add((byte)0x7E);
				arrayList.Add(ToAddress);
				arrayList.Add(FromAddress);
				arrayList.Add((byte)(ToggleOn ? 1 : 0));

				var byteBuffer = arrayList;

				// Toggled after use, so consecutive frames alternate 0 and 1 in byte 4.
				ToggleOn = !ToggleOn;

				byteBuffer.AddRange(message);
				// AddCRC escapes the frame bytes and appends the CRC computed over the escaped
				// frame.
				message = AddCRC(byteBuffer.ToArray(typeof(byte)) as byte[]);

				try
				{
					bool sendSuccessful = communicationPort.Send(message, 0, message.Length);
					success = true;
				}
				catch (Exception e)
				{
					AddStatus("Error Sending Message to LCR-II: " + e.Message);
				}
			}
			return success;
		}

		/// <summary>
		/// Reply fields default to 0xFF and an empty array, so a failed or invalid receive reads as
		/// a nonzero return code.
		/// </summary>
		internal class LCRMessageData
		{
			public byte Status { get; set; } = 0xFF;
			public byte ReturnCode { get; set; } = 0xFF;
			public byte[] Data { get; set; } = new byte[0];
		}

		/// <summary>
		/// Reads up to 200 bytes and, if the CRC checks, copies the unescaped payload into Data
		/// with the return code as Data[0]. An invalid frame triggers one more read, and if that
		/// fails too the defaults are returned. Exceptions are swallowed and also leave the
		/// defaults.
		/// </summary>
		private static LCRMessageData ReceiveLCRMessage(bool retryingReceive = false)
		{
            LCRMessageData data = new LCRMessageData();

            if (!syncFailed)                        
            {
                try
                {
                    byte[] readBuffer = communicationPort.ReceiveBytes(8 * 25);

                    if (ValidLCRMessage(readBuffer))
                    {
                        data.Status = readBuffer[4];
                        // When the count byte itself was escaped, the count and the payload each
                        // start one byte later.
                        int messageByteLength = (readBuffer[5] == 0x1B) ? readBuffer[6] : readBuffer[5];
                        int offsetToMessage = (readBuffer[5] == 0x1B) ? 7 : 6;
                        data.Data = new byte[messageByteLength];

                        int j = 0;
                        bool foundEscape = false;
                        for (int i = offsetToMessage; j < messageByteLength; i++)
                        {
                            // A 0x1B is dropped and the byte after it is kept as data even if it
                            // is 0x1B or 0x7E; e.g. 1B 7E yields 7E.
                            if (foundEscape || (byte)readBuffer[i] != 0x1B)
                            {
                                if (i == offsetToMessage)
                                    data.ReturnCode = (byte)readBuffer[i];

                                data.Data[j] = (byte)readBuffer[i];
                                j++;
                                foundEscape = false;
                            }
                            else
                            {
                                foundEscape = true;
                            }
                        }
                    }
                    else
                    {
                        if (!retryingReceive)
                            data = ReceiveLCRMessage(true);
                        else
                            data.ReturnCode = 0xFF;
                    }
                }
                catch (Exception)
                {
                }

                // A queued-request reply triggers an abort, which sends and receives through these
                // same methods.
                if (data.ReturnCode == (byte)LCR_RETURN_CODES.LCP02Rd_REQUESTQUEUED)
                    AbortRequest();
            }

			return data;
		}

		#endregion


		#region Low Level Messages
		/// <summary>
		/// Each property builds a new array on every read, so callers may change it. The first byte
		/// counts the bytes that follow; e.g. {0x02, 0x20, 0x16} carries two.
		/// </summary>
		private static byte[] GetMachineStatusMessage
		{
			get { return new byte[] { 0x01, 0x23 }; }
		}
		private static byte[] GetDeliveryStatusMessage
		{
			get { return new byte[] { 0x01, 0x28 }; }
		}
		private static byte[] GetGrossVolumeMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x02 }; }
		}
		private static byte[] GetNetVolumeMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x03 }; }
		}
		private static byte[] GetDateMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x14 }; }
		}
		private static byte[] GetTimeMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x15 }; }
		}
		private static byte[] GetSaleNumberMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x16 }; }
		}
		private static byte[] GetDateFormatMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x13 }; }
		}
		private static byte[] GetShiftStartMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x46 }; }
		}
		private static byte[] GetShiftUnitIdMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x18 }; }
		}
		private static byte[] GetShiftGrossMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x0D }; }
		}
		private static byte[] GetShiftTotalGrossMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x11 }; }
		}
		private static byte[] GetShiftNetMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x0E }; }
		}
		private static byte[] GetShiftTotalNetMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x12 }; }
		}
		private static byte[] GetShiftDeliveriesMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x0F }; }
		}
		private static byte[] SetShiftClearMessage
		{
			get { return new byte[] { 0x03, 0x21, 0x10, 0x00 }; }
		}
		private static byte[] SetTicketRequiredYesMessage
		{
			get { return new byte[] { 0x03, 0x21, 0x25, 0x00 }; }
		}
		private static byte[] SetTicketRequiredSkipMessage
		{
			get { return new byte[] { 0x03, 0x21, 0x25, 0x02 }; }
		}
		private static byte[] SetTicketRequiredNoMessage
		{
			get { return new byte[] { 0x03, 0x21, 0x25, 0x01 }; }
		}
		private static byte[] GetTicketRequiredMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x25 }; }
		}
		private static byte[] GetDecimalsMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x27 }; }
		}
		private static byte[] GetActivatePumpAndPrintMessage
		{
			get { return new byte[] { 0x01, 0x29 }; }
		}
		private static byte[] GetEndDeliveryMessage
		{
			get { return new byte[] { 0x02, 0x24, 0x02 }; }
		}
		/// <summary>
		/// The count of six covers the two bytes here plus the four value bytes that
		/// SetPresetQuantity appends.
		/// </summary>
		private static byte[] SetPresetMessage
		{
			get { return new byte[] { 0x06, 0x21, 0x06 }; }
		}
		private static byte[] GetStartPumpingMessage
		{
			get { return new byte[] { 0x02, 0x24, 0x00 }; }
		}
		private static byte[] GetStopPumpingMessage
		{
			get { return new byte[] { 0x02, 0x24, 0x01 }; }
		}
		private static byte[] GetAbortRequestMessage
		{
			get { return new byte[] { 0x01, 0x7E }; }
		}
		/// <summary>
		/// PrintText overwrites the first byte with the text length plus 1.
		/// </summary>
		private static byte[] PrintTextMessage
		{
			get { return new byte[] { 0x01, 0x22 }; }
		}
		/// <summary>
		/// The count of three includes the index byte that SetTicketHeader appends.
		/// </summary>
		private static byte[] SetHeaderIndexMessage
		{
			get { return new byte[] { 0x03, 0x21, 0x1D }; }
		}
		/// <summary>
		/// SetTicketHeader overwrites the first byte with the text length plus 3.
		/// </summary>
		private static byte[] SetHeaderMessage
		{
			get { return new byte[] { 0x02, 0x21, 0x1E }; }
		}
		private static byte[] GetMeterLockedMessage
		{
			get { return new byte[] { 0x02, 0x20, 0x49 }; }
		}
		private static byte[] UnlockMeterMessage
		{
			get { return new byte[] { 0x03, 0x21, 0x48 }; }
		}
		private static byte[] LockMeterMessage
		{
			get { return new byte[] { 0x03, 0x21, 0x49 }; }
		}
		#endregion

		/// <summary>
		/// Reads the machine status reply: Data[1] is device status, Data[2] printer status,
		/// Data[3..4] delivery status and Data[5..6] delivery code, each two-byte value sent high
		/// byte first. The pump status is chosen in this order: end request with printer error, end
		/// request with ticket pending (not for the no-ticket register), end request alone, flow
		/// active, delivery active with ticket pending, and otherwise not started.
		/// </summary>
		private static LCRIIStatus GetDeviceStatusEx()
		{
			LCRIIStatus status = new LCRIIStatus();
			if (SendLCRMessage(GetMachineStatusMessage))
			{
				LCRMessageData message = ReceiveLCRMessage();
				if (message.ReturnCode == 0)
				{
					byte deviceStatus = message.Data[1];
					byte printerStatus = message.Data[2];

					// Reversing each pair lets BitConverter on a little-endian host read it high
					// byte first; e.g. bytes 04 00 become 0x0400, the delivery end request bit.
					Array.Reverse(message.Data, 3, 2);
					Array.Reverse(message.Data, 5, 2);
					var deliveryStatus = BitConverter.ToUInt16(message.Data, 3);
					var deliveryCode = BitConverter.ToUInt16(message.Data, 5);

					SetDeviceStatus(deviceStatus, status);
					SetDeliveryStatus(deliveryStatus, status);
					SetDeliveryCode(deliveryCode, status);
					// Replaces the 0 or 1 that SetDeviceStatus derived from the printing bit with
					// the full printer status byte.
					status.PrinterStatus = printerStatus;

					if (status.DeliveryStatus.HasFlag(LCRDeliveryStatus.LCRSd_DELIVERY_END_REQUEST))
					{
						if (status.DeliveryStatus.HasFlag(LCRDeliveryStatus.LCRSd_PRINTER_ERROR))
							status.PumpStatus = PumpStatus.PrintingError;
						else if (RegisterType != LCRType.LCRIINoTicket && status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_DEL_TICKET_PENDING))
							status.PumpStatus = PumpStatus.TicketPending;
						else
							status.PumpStatus = PumpStatus.PumpComplete;
					}
					else if (status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_FLOW_ACTIVE))
					{
						status.PumpStatus = PumpStatus.Pumping;
					}
					else if (status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_DELIVERY_ACTIVE)
						&& status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_DEL_TICKET_PENDING))
					{
						status.PumpStatus = PumpStatus.PumpingPaused;
					}
					else
					{
						status.PumpStatus = PumpStatus.PumpNotStarted;
					}


					status.Success = true;
				}
				else
					AddStatus("Error getting device status: " + message.ReturnCode.ToString());
			}
			return status;
		}



		/// <summary>
		/// Uses the same decoding as GetDeviceStatusEx for the delivery status reply. That reply
		/// has no printer byte, so the values sit one byte earlier and PrinterStatus is forced to 0
		/// after SetDeviceStatus. No error text is reported on failure.
		/// </summary>
		private static LCRIIStatus GetDeviceStatus()
		{
			LCRIIStatus status = new LCRIIStatus();
			if (SendLCRMessage(GetDeliveryStatusMessage))
			{
				LCRMessageData message = ReceiveLCRMessage();
				if (message.ReturnCode == 0)
				{
					byte deviceStatus = message.Data[1];

					Array.Reverse(message.Data, 2, 2);
					Array.Reverse(message.Data, 4, 2);
					var deliveryStatus = BitConverter.ToUInt16(message.Data, 2);
					var deliveryCode = BitConverter.ToUInt16(message.Data, 4);

					SetDeviceStatus(deviceStatus, status);
					SetDeliveryStatus(deliveryStatus, status);
					SetDeliveryCode(deliveryCode, status);
					status.PrinterStatus = 0;

					if (status.DeliveryStatus.HasFlag(LCRDeliveryStatus.LCRSd_DELIVERY_END_REQUEST))
					{
						if (status.DeliveryStatus.HasFlag(LCRDeliveryStatus.LCRSd_PRINTER_ERROR))
							status.PumpStatus = PumpStatus.PrintingError;
						else if (RegisterType != LCRType.LCRIINoTicket && status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_DEL_TICKET_PENDING))
							status.PumpStatus = PumpStatus.TicketPending;
						else
							status.PumpStatus = PumpStatus.PumpComplete;
					}
					else if (status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_FLOW_ACTIVE))
					{
						status.PumpStatus = PumpStatus.Pumping;
					}
					else if (status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_DELIVERY_ACTIVE)
						&& status.DeliveryCode.HasFlag(LCRDeliveryCode.LCRSc_DEL_TICKET_PENDING))
					{
						status.PumpStatus = PumpStatus.PumpingPaused;
					}
					else
					{
						status.PumpStatus = PumpStatus.PumpNotStarted;
					}

					status.Success = true;
				}
			}
			return status;
		}

		/// <summary>
		/// Splits the device status byte: the low three bits are the switch code, bit 0x08 is
		/// printing, bits 0x70 are the state and bit 0x80 is the error. E.g. 0x19 gives switch 1
		/// (Run), printing set and state 0x10, so MachineStatus gains LCRSm_STATE_STOP.
		/// </summary>
		private static void SetDeviceStatus(byte deviceStatus, LCRIIStatus status)
		{
			Array values = Enum.GetValues(typeof(LCRDeviceStatus));
			byte switchMask = (byte)LCRDeviceStatus.LCRSm_SWITCH;
			byte printingMask = (byte)LCRDeviceStatus.LCRSm_PRINTING;
			byte stateMask = (byte)LCRDeviceStatus.LCRSm_STATE;
			byte errorMask = (byte)LCRDeviceStatus.LCRSm_ERROR;

			byte switchStatus = (byte)(deviceStatus & switchMask);
			status.PrinterStatus = (byte)((deviceStatus & printingMask) == printingMask ? 1 : 0);
			byte state = (byte)(deviceStatus & stateMask);
			bool error = (deviceStatus & errorMask) == errorMask;

			// The enum numbers differ from the device codes (device 2 is Stop, which is 0 in the
			// enum), so this explicit mapping is required. Codes 0, 6 and 7 leave SwitchPosition
			// at its default, Stop.
			switch (switchStatus)
			{
				case (byte)1:
					status.SwitchPosition = LCRIISwitchPosition.Run;
					break;
				case (byte)2:
					status.SwitchPosition = LCRIISwitchPosition.Stop;
					break;
				case (byte)3:
					status.SwitchPosition = LCRIISwitchPosition.Print;
					break;
				case (byte)4:
					status.SwitchPosition = LCRIISwitchPosition.ShiftPrint;
					break;
				case (byte)5:
					status.SwitchPosition = LCRIISwitchPosition.Calibrate;
					break;
			}

			// Adds every state value above 0x08 up to 0x70 whose bits are all present, so a state
			// with several bits such as 0x30 also adds 0x10 and 0x20.
			foreach (int flag in values)
			{
				if (flag > (int)LCRDeviceStatus.LCRSm_PRINTING && flag <= (int)LCRDeviceStatus.LCRSm_STATE)
				{
					string name = Enum.GetName(typeof(LCRDeviceStatus), flag);
					if (!string.IsNullOrWhiteSpace(name) && (state & (byte)flag) == flag)
					{
						status.MachineStatus |= (LCRDeviceStatus)flag;
					}
				}
			}
		}

		/// <summary>
		/// Decodes the device status byte like SetDeviceStatus, but reports each part as text
		/// through AddStatus instead of filling a status object; switch codes with no case show In
		/// Between.
		/// </summary>
		private static void DisplayDeviceStatus(byte deviceStatus)
		{
			Array values = Enum.GetValues(typeof(LCRDeviceStatus));
			byte switchMask = (byte)LCRDeviceStatus.LCRSm_SWITCH;
			byte printingMask = (byte)LCRDeviceStatus.LCRSm_PRINTING;
			byte stateMask = (byte)LCRDeviceStatus.LCRSm_STATE;
			byte errorMask = (byte)LCRDeviceStatus.LCRSm_ERROR;

			byte switchStatus = (byte)(deviceStatus & switchMask);

			bool printerStatus = (deviceStatus & printingMask) == printingMask;

			byte state = (byte)(deviceStatus & stateMask);

			bool error = (deviceStatus & errorMask) == errorMask;

			string switchPosition = "In Between";
			switch (switchStatus)
			{
				case (byte)LCRDeviceStatus.LCRSm_SWITCH_RUN:
					switchPosition = "RUN";
					break;
				case (byte)LCRDeviceStatus.LCRSm_SWITCH_STOP:
					switchPosition = "STOP";
					break;
				case (byte)LCRDeviceStatus.LCRSm_SWITCH_PRINT:
					switchPosition = "PRINT";
					break;
				case (byte)LCRDeviceStatus.LCRSm_SWITCH_SHIFT_PRINT:
					switchPosition = "SHIFT-PRINT";
					break;
				case (byte)LCRDeviceStatus.LCRSm_SWITCH_CALIBRATE:
					switchPosition = "CALIBRATE";
					break;
			}
			AddStatus("Switch Position = " + switchPosition);

			AddStatus("Printer Busy = " + printerStatus);

			foreach (int flag in values)
			{
				if (flag > (int)LCRDeviceStatus.LCRSm_PRINTING && flag <= (int)LCRDeviceStatus.LCRSm_STATE)
				{
					string name = Enum.GetName(typeof(LCRDeviceStatus), flag);
					if (!string.IsNullOrWhiteSpace(name) && (state & (byte)flag) == flag)
					{
						AddStatus("Machine State: " + name);
					}
				}
			}
			AddStatus("LCR Error = " + error);
		}

		/// <summary>
		/// ORs in every named flag whose bits are all set in the 16-bit value; e.g. 0x4400 adds
		/// delivery end request and printer error.
		/// </summary>
		private static void SetDeliveryStatus(ushort deliveryStatus, LCRIIStatus status)
		{
			Array values = Enum.GetValues(typeof(LCRDeliveryStatus));
			foreach (int flag in values)
			{
				string name = Enum.GetName(typeof(LCRDeliveryStatus), flag);
				if (!string.IsNullOrWhiteSpace(name) && (deliveryStatus & flag) == flag)
				{
					status.DeliveryStatus |= (LCRDeliveryStatus)flag;
				}
			}
		}

		/// <summary>
		/// Reports one AddStatus line per set flag, using the same test as SetDeliveryStatus.
		/// </summary>
		private static void DisplayDeliveryStatus(ushort deliveryStatus)
		{
			Array values = Enum.GetValues(typeof(LCRDeliveryStatus));
			foreach (int flag in values)
			{
				string name = Enum.GetName(typeof(LCRDeliveryStatus), flag);
				if (!string.IsNullOrWhiteSpace(name) && (deliveryStatus & flag) == flag)
				{
					AddStatus("Delivery Status: " + name);
				}
			}
		}

		/// <summary>
		/// Applies the same flag test to the delivery code; e.g. 0x0009 adds ticket pending and
		/// delivery active, which the status methods read as paused.
		/// </summary>
		private static void SetDeliveryCode(ushort deliveryCode, LCRIIStatus status)
		{
			Array values = Enum.GetValues(typeof(LCRDeliveryCode));
			foreach (int flag in values)
			{
				string name = Enum.GetName(typeof(LCRDeliveryCode), flag);
				if (!string.IsNullOrWhiteSpace(name) && (deliveryCode & flag) == flag)
				{
					status.DeliveryCode |= (LCRDeliveryCode)flag;
				}
			}
		}

		/// <summary>
		/// Reports one AddStatus line per delivery code flag that is set.
		/// </summary>
		private static void DisplayDeliveryCode(ushort deliveryCode)
		{
			Array values = Enum.GetValues(typeof(LCRDeliveryCode));
			foreach (int flag in values)
			{
				string name = Enum.GetName(typeof(LCRDeliveryCode), flag);
				if (!string.IsNullOrWhiteSpace(name) && (deliveryCode & flag) == flag)
				{
					AddStatus("Delivery Code: " + name);
				}
			}
		}

		/// <summary>
		/// Takes the four value bytes after the return code and the field byte and scales them with
		/// GetVolume; returns 0 on any failure.
		/// </summary>
		private static decimal GetGrossVolume()
		{
			decimal volume = 0.0m;

			if (SendLCRMessage(GetGrossVolumeMessage))
			{
				LCRMessageData message = ReceiveLCRMessage();

				if (message.ReturnCode == 0)
				{
					byte[] volumeBytes = new byte[4];
					Array.Copy(message.Data, 2, volumeBytes, 0, 4);
					volume = GetVolume(volumeBytes);
				}
			}

			return volume;
		}

		/// <summary>
		/// When the net value reads 0, the gross value is returned instead; a failed exchange still
		/// returns 0.
		/// </summary>
		private static decimal GetNetVolume()
		{
			decimal volume = 0.0m;

			if (SendLCRMessage(GetNetVolumeMessage))
			{
				LCRMessageData message = ReceiveLCRMessage();
				if (message.ReturnCode == 0)
				{
					byte[] volumeBytes = new byte[4];
					Array.Copy(message.Data, 2, volumeBytes, 0, 4);
					volume = GetVolume(volumeBytes);
					if (volume == 0.0m)
						volume = GetGrossVolume();
				}
			}

			return volume;
		}


		/// <summary>
		/// Returns null when the exchange fails. The date text skips the return code and the field
		/// byte and leaves off the last byte.
		/// </summary>
		private static DateTime? GetDate()
		{
			DateTime? date = null;

			if (SendLCRMessage(GetDateMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					string dateString = Encoding.ASCII.GetString(data.Data, 2, data.Data.Length - 3);

					date = CalculateDate(dateString);
				}
			}

			return date;
		}


		/// <summary>
		/// Converts the preset to meter units: divides by the gallons multiplier when that is on,
		/// multiplies by the divisor, truncates to an int and sends it high byte first. E.g. 100.5
		/// with divisor 100 gives 10050, sent as bytes 00 00 27 42. A preset of 0 clears it.
		/// </summary>
		private static bool SetPresetQuantity(decimal presetQuantity)
		{
			bool success = false;
			usingPreset = false;

			byte[] message = new byte[SetPresetMessage.Length + 4];
			Array.Copy(SetPresetMessage, message, SetPresetMessage.Length);
			decimal preset = presetQuantity;
			if (DataAccess.HandheldClassSettings.UseGallonsMultiplier && DataAccess.HandheldClassSettings.GallonsMultiplier != 0.0m)
			{
				preset /= DataAccess.HandheldClassSettings.GallonsMultiplier;
			}
			// Reading divisor may itself send the decimals request before this message; a divisor
			// of 0 (not readable) is treated as 1.
			byte[] presetValue = BitConverter.GetBytes((int)(preset * (decimal)(divisor == 0 ? 1 : divisor)));
			Array.Reverse(presetValue);
			Array.Copy(presetValue, 0, message, SetPresetMessage.Length, 4);

			if (SendLCRMessage(message))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					success = true;
					// usingPreset is set only after the meter accepts the value.
					usingPreset = presetQuantity != 0.0m;
					if (usingPreset)
						AddStatus("Gallons Preset: " + presetQuantity.ToString("N2"));
					else
						AddStatus("Preset Cleared");
				}
			}

			return success;
		}

		/// <summary>
		/// The time text has the same byte layout as the date in GetDate; returns an empty string
		/// on failure.
		/// </summary>
		private static string GetTime()
		{
			string timeString = "";

			if (SendLCRMessage(GetTimeMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					timeString = Encoding.ASCII.GetString(data.Data, 2, data.Data.Length - 3);
				}
			}

			return timeString;
		}

		/// <summary>
		/// Returns 0 when the exchange fails, which GetMeterData treats as no sale.
		/// </summary>
		private static int GetSaleNumber()
		{
			int saleNumber = 0;

			if (SendLCRMessage(GetSaleNumberMessage))
			{
				LCRMessageData message = ReceiveLCRMessage();

				if (message.ReturnCode == 0)
				{
					byte[] sale = new byte[4];
					System.Array.Copy(message.Data, 2, sale, 0, 4);
					saleNumber = ConvertToSignedInt32(sale);
				}
			}

			return saleNumber;
		}

		
		/// <summary>
		/// These only raise flags; the Communicate loop sends the commands on its own thread during
		/// its next pass.
		/// </summary>
		internal static void SetBeginPumping()
		{
			BeginPumpingFlag = true;
		}

		internal static void SetStopPumping()
		{
			StopPumpingFlag = true;
		}

		internal static void SetStopAndPrintPumping()
		{
			StopAndPrintPumpingFlag = true;
		}

		/// <summary>
		/// Sends the start command and reports success only for return code 0; the loop calls it
		/// when BeginPumpingFlag is set.
		/// </summary>
		internal static bool BeginPumping()
		{
			bool success = false;

			string pumpingStatus = activity.FindViewById<TextView>(Resource.Id.text_view_printer_status).Text;
			if (SendLCRMessage(GetStartPumpingMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					AddStatus("Pumping started...");
					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// Called from ReceiveLCRMessage when the meter answers that a request is queued; its own
		/// reply goes through ReceiveLCRMessage again.
		/// </summary>
		internal static bool AbortRequest()
		{
			bool success = false;

			if (SendLCRMessage(GetAbortRequestMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					AddStatus("Aborting previous request...");
					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// Sends the stop command when the loop sees StopPumpingFlag; returns true only for return
		/// code 0.
		/// </summary>
		internal static bool StopPumping()
		{
			bool success = false;
			if (SendLCRMessage(GetStopPumpingMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					AddStatus("Pumping paused...");
					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// Sends one line, trimmed to 34 characters plus CR LF. E.g. Hello becomes 7 characters in
		/// a 9-byte payload whose first byte is 8, followed by the command byte and the text.
		/// Characters outside ASCII are sent as question marks.
		/// </summary>
		internal static bool PrintText(string text)
		{
			bool success = false;

			text = FormatText(text, true);
			byte[] message = new byte[text.Length + 2];
			System.Array.Copy(PrintTextMessage, message, PrintTextMessage.Length);
			message[0] = Convert.ToByte(1 + text.Length);
			Array.Copy(System.Text.Encoding.ASCII.GetBytes(text), 0, message, 2, text.Length);

			if (SendLCRMessage(message))
			{
				LCRMessageData data = ReceiveLCRMessage();

				success = (data.ReturnCode == 0);
			}

			return success;
		}


		/// <summary>
		/// Makes two exchanges: the first selects the header line index, the second sends the text
		/// with a trailing 0x00. E.g. ABC at index 2 sends 03 21 1D 02, then 06 21 1E 41 42 43 00.
		/// The result reflects only the text exchange.
		/// </summary>
		internal static bool SetTicketHeader(string text, int index)
		{
			bool success = false;

			byte[] message = new byte[SetHeaderIndexMessage.Length + 1];
			Array.Copy(SetHeaderIndexMessage, 0, message, 0, SetHeaderIndexMessage.Length);
			message[message.Length - 1] = (byte)index;

			if (SendLCRMessage(message))
			{
				LCRMessageData data = ReceiveLCRMessage();

				success = (data.ReturnCode == 0);
			}

			text = FormatText(text, false);
			message = new byte[text.Length + 4];
			Array.Copy(SetHeaderMessage, message, SetHeaderMessage.Length);
			message[0] = Convert.ToByte(3 + text.Length);
			Array.Copy(System.Text.Encoding.ASCII.GetBytes(text), 0, message, 3, text.Length);
			message[message.Length - 1] = 0x00;

			if (SendLCRMessage(message))
			{
				LCRMessageData data = ReceiveLCRMessage();

				success = (data.ReturnCode == 0);
			}

			return success;
		}

		/// <summary>
		/// Trims the text, cuts it to 34 characters and optionally appends CR LF; a null text
		/// throws.
		/// </summary>
		internal static string FormatText(string text, bool addLineFeed)
		{
			text = text.Trim();
			if (text.Length > 34)
				text = text.Substring(0, 34);

			if (addLineFeed)
				text += "\r\n";

			return text;
		}

		internal static bool? GetMeterLocked()
		{
			// Stays null when the exchange fails or the reply is too short, so callers can tell an
			// unknown state from unlocked.
			bool? locked = null;
			if (SendLCRMessage(GetMeterLockedMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				// The lock state is taken from Data[2], after the return code and the field byte.
				if (data.ReturnCode == 0 && data.Data.Length > 2)
				{
					locked = data.Data[2] == 0x00;
				}
			}
			return locked;
		}

		/// <summary>
		/// Sends the unlock request only when the meter reports it is locked, and waits one second
		/// before reading the reply. An already unlocked meter returns true without a message; an
		/// unknown state returns false, which makes Communicate skip the header writing.
		/// </summary>
		internal static bool UnlockMeter()
		{
			bool isUnlocked = false;
			bool? isLocked = GetMeterLocked();
			if (isLocked ?? false)
			{
				string text = FormatText("", false);
				// With the empty text the payload is 03 21 48 00.
				byte[] message = new byte[text.Length + 4];
				Array.Copy(UnlockMeterMessage, message, UnlockMeterMessage.Length);
				message[0] = Convert.ToByte(3 + text.Length);
				Array.Copy(Encoding.ASCII.GetBytes(text), 0, message, 3, text.Length);
				message[message.Length - 1] = 0x00;
				if (SendLCRMessage(message))
				{
					Thread.Sleep(1000);
					LCRMessageData data = ReceiveLCRMessage();
					isUnlocked = (data.ReturnCode == 0);
				}
			}
			else if (isLocked != null)
			{
				isUnlocked = true;
			}
			return isUnlocked;
		}

		/// <summary>
		/// This locks the meter
		/// </summary>
		/// <returns></returns>
		internal static bool LockMeter()
		{
			// Sends the lock request unless the meter already reports locked; an unknown state
			// still sends it. An already locked meter returns false.
			bool isLocked = false;
			if (!(GetMeterLocked() ?? false))
				if (SendLCRMessage(LockMeterMessage))
				{
					LCRMessageData data = ReceiveLCRMessage();
					isLocked = (data.ReturnCode == 0);
				}
			return isLocked;
		}

		internal static bool ClearHeaders()
		{
			bool success = false;
			for (int i = 0; i <= 11; i++)
				success = SetTicketHeader("", i);

			return success;
		}

		/// <summary>
		///  Prints the customer's account number and address on the meter ticket
		/// </summary>
		internal static void PrintCustomerInformationOnTicket()
		{
			// Prints the account number, each non-blank name and address line, and a city, state
			// and ZIP line when city or ZIP is present, then an empty line that sends only CR LF.
			// Lines longer than 34 characters are cut by FormatText.
			PrintText("Acct No. " + DataLayer.Data.QuickEntryInvoice.Instance.Customer.AccountNumber);

			if (!String.IsNullOrWhiteSpace(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Name))
				PrintText(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Name);
			if (!String.IsNullOrWhiteSpace(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address1))
				PrintText(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address1);
			if (!String.IsNullOrWhiteSpace(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2))
				PrintText(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.Address2);
			if (!String.IsNullOrWhiteSpace(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.City) || !String.IsNullOrWhiteSpace(DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ZIP))
				PrintText((DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.City ?? "").Trim() + ", " + (DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.State ?? "").Trim() + "  " + (DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ZIP ?? "").Trim());
			PrintText("");
		}

		/// <summary>
		/// Sends the end-of-delivery command and, on return code 0, reports a status text that
		/// depends on the register type and the emulation setting. Called by the loop for the
		/// stop-and-print button and by SaveIgnoredMeterTransaction.
		/// </summary>
		internal static bool EndAndPrint()
		{
			bool success = false;
			if (SendLCRMessage(GetEndDeliveryMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					if (RegisterType == LCRType.LCRIINoTicket)
					{
						if (useLCRIIPrinterEmulation)
						{
							AddStatus("Pumping complete...");
							AddStatus("Reading and saving LCR-II Data, please wait...");
						}
						else
							AddStatus("Pumping complete / saving information...");
					}
					else
					{
						AddStatus("Pumping complete and ticket printed...");
					}
					success = true;
				}
			}

			return success;
		}


		/// <summary>
		/// Collects shift totals, stores them in today's route settings, clears the meter's shift
		/// once, shows the figures and, with the direct printer, waits for the meter's delivery
		/// count to drop. Values are read from the meter only until ShiftPrintComplete is set;
		/// after that the stored values are shown again without a second clear.
		/// </summary>
		public static bool ShiftPrint(BackgroundWorker backgroundWorker, IBluetoothCommunications btCommunications, Android.App.Activity activity)
		{
			bool ret = false;
			// Calibration mode changes the sync payload and skips the control-panel setup in
			// SendLCRMessage.
			calibrationMode = true;
			worker = backgroundWorker;
			communicationPort = btCommunications;
			LCRIIDirect.activity = activity;

			AddStatus("Reading Shift Print information...");
			string shiftStart = (DataAccess.TodaysRouteSettings.ShiftPrintComplete ? DataAccess.TodaysRouteSettings.ShiftStart.ToString() : GetShiftStart());
			string shiftUnitId = (DataAccess.TodaysRouteSettings.ShiftPrintComplete ? DataAccess.TodaysRouteSettings.ShiftUnitId : GetShiftUnitId());
			decimal shiftGross = (DataAccess.TodaysRouteSettings.ShiftPrintComplete ? DataAccess.TodaysRouteSettings.ShiftGross : GetShiftGrossVolume());
			decimal shiftNet = (DataAccess.TodaysRouteSettings.ShiftPrintComplete ? DataAccess.TodaysRouteSettings.ShiftNet : GetShiftNetVolume());
			decimal shiftTotalGross = (DataAccess.TodaysRouteSettings.ShiftPrintComplete ? DataAccess.TodaysRouteSettings.ShiftTotalGross : GetShiftTotalGrossVolume());
			decimal shiftTotalNet = (DataAccess.TodaysRouteSettings.ShiftPrintComplete ? DataAccess.TodaysRouteSettings.ShiftTotalNet : GetShiftTotalNetVolume());
			int shiftDeliveries = (DataAccess.TodaysRouteSettings.ShiftPrintComplete ? DataAccess.TodaysRouteSettings.ShiftDeliveries : GetShiftDeliveriesCount());

			DateTime shiftStartDateTime;
			// Empty or unparsable shift start text falls back to the current time for the stored
			// value, while the screen shows the raw text.
			if (!DateTime.TryParse(shiftStart, out shiftStartDateTime))
				shiftStartDateTime = DateHelper.CurrentTime;

			// Invoice rows are loaded in full and filtered in memory on the product class's
			// direct-meter flag; tank transfers count only rows that have a meter sale number.
			List<TransactionInvoiceDetail> invoicedTransfers = DataAccess.TransactionDatabase.Table<TransactionInvoiceDetail>().ToList().Where(d => d.Product.ProductClass.DirectMeterTransfer).ToList();
			List<TransactionCreepTest> creepTestTransfers = DataAccess.TransactionDatabase.Table<TransactionCreepTest>().ToList();
			List<TruckInventory> tankTransfers = DataAccess.Database.Table<TruckInventory>().Where(d => d.MeterSaleNumber != 0).ToList();

			DataAccess.TodaysRouteSettings.ShiftDeliveries = shiftDeliveries;
			DataAccess.TodaysRouteSettings.ShiftFinish = DateHelper.CurrentTime;
			DataAccess.TodaysRouteSettings.ShiftUnitId = shiftUnitId;
			DataAccess.TodaysRouteSettings.ShiftGross = shiftGross;
			DataAccess.TodaysRouteSettings.ShiftNet = shiftNet;
			DataAccess.TodaysRouteSettings.ShiftTotalGross = shiftTotalGross;
			DataAccess.TodaysRouteSettings.ShiftTotalNet = shiftTotalNet;
			DataAccess.TodaysRouteSettings.ShiftStart = shiftStartDateTime;
			// Invoiced deliveries count distinct invoice headers, and invoiced gallons add
			// absolute quantities, so negative lines count as positive.
			DataAccess.TodaysRouteSettings.ShiftInvoicedDeliveries = invoicedTransfers.Select(d => d.TransactionInvoiceHeaderGuid).Distinct().Count();
			DataAccess.TodaysRouteSettings.ShiftInvoicedTotalNet = invoicedTransfers.Sum(d => Math.Abs(d.Quantity));
			DataAccess.TodaysRouteSettings.ShiftCreepTestCount = creepTestTransfers.Count();
			DataAccess.TodaysRouteSettings.ShiftCreepTestTotalNet = (creepTestTransfers.Any() ? creepTestTransfers.Sum(d => d.Gallons) : 0.0m);
			DataAccess.TodaysRouteSettings.ShiftTransferCount = tankTransfers.Count();
			DataAccess.TodaysRouteSettings.ShiftTransferTotalNet = (tankTransfers.Any() ? tankTransfers.Sum(d => d.QuantityDriver) : 0.0m);

			// Settings are written to the database only after the meter accepts the clear; the
			// fields set above stay changed in memory either way.
			if (!DataAccess.TodaysRouteSettings.ShiftPrintComplete && SetShiftClear())
			{
				ret = true;
				DataAccess.TodaysRouteSettings.ShiftPrintComplete = true;
				DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
			}
			else
				AddStatus("Unable to clear shift information, please try again!  If shift data is not cleared, your next reconcilliation will be affected with additional deliveries and gallons!");

			activity.RunOnUiThread(() =>
			{

				TextView startDate = activity.FindViewById<TextView>(Resource.Id.text_view_shift_start_date);
				startDate.Text = shiftStart;

				TextView endDate = activity.FindViewById<TextView>(Resource.Id.textViewShiftFinishDate);
				endDate.Text = DataAccess.TodaysRouteSettings.ShiftFinish.ToString();

				TextView net = activity.FindViewById<TextView>(Resource.Id.text_view_shift_net_value);
				net.Text = shiftNet.ToString("F1");

				TextView gross = activity.FindViewById<TextView>(Resource.Id.text_view_shift_gross_value);
				gross.Text = shiftGross.ToString("F1");

				TextView totalNet = activity.FindViewById<TextView>(Resource.Id.text_view_shift_total_net_value);
				totalNet.Text = shiftTotalNet.ToString("F1");

				TextView totalGross = activity.FindViewById<TextView>(Resource.Id.text_view_shift_total_gross_value);
				totalGross.Text = shiftTotalGross.ToString("F1");

				TextView deliveries = activity.FindViewById<TextView>(Resource.Id.text_view_shift_deliveries_value);
				deliveries.Text = shiftDeliveries.ToString();

				TextView deliveriesGrossValue = activity.FindViewById<TextView>(Resource.Id.text_view_shift_total_deliveries_value);
				deliveriesGrossValue.Text = shiftDeliveries.ToString();

				TextView invoicedDeliveriesValue = activity.FindViewById<TextView>(Resource.Id.text_view_shift_invoiced_deliveries_value);
				invoicedDeliveriesValue.Text = DataAccess.TodaysRouteSettings.ShiftInvoicedDeliveries.ToString();

				TextView unaccountedDeliveriesValue = activity.FindViewById<TextView>(Resource.Id.text_view_shift_unaccounted_deliveries_value);
				// Worked example: 10 meter deliveries with 6 invoiced, 1 creep test and 2
				// transfers show 3 unaccounted and 1 without invoice. Gallons use the same
				// subtraction from the shift net.
				unaccountedDeliveriesValue.Text = (DataAccess.TodaysRouteSettings.ShiftCreepTestCount + DataAccess.TodaysRouteSettings.ShiftTransferCount).ToString();

				TextView noninvodcedDeliveriesValue = activity.FindViewById<TextView>(Resource.Id.textViewShiftNoInvoiceDeliveriesValue);
				noninvodcedDeliveriesValue.Text = (shiftDeliveries - DataAccess.TodaysRouteSettings.ShiftInvoicedDeliveries - DataAccess.TodaysRouteSettings.ShiftCreepTestCount - DataAccess.TodaysRouteSettings.ShiftTransferCount).ToString();

				TextView netGallons = activity.FindViewById<TextView>(Resource.Id.text_view_shift_total_gross_gallons);
				netGallons.Text = shiftNet.ToString("F1");

				TextView invoicedGallons = activity.FindViewById<TextView>(Resource.Id.text_view_shift_invoiced_gallons_value);
				invoicedGallons.Text = DataAccess.TodaysRouteSettings.ShiftInvoicedTotalNet.ToString("F1");

				TextView unaccountedGallons = activity.FindViewById<TextView>(Resource.Id.text_view_shift_total_unaccounted_gallons_value);
				unaccountedGallons.Text = (DataAccess.TodaysRouteSettings.ShiftCreepTestTotalNet + DataAccess.TodaysRouteSettings.ShiftTransferTotalNet).ToString("F1");

				TextView noninvoicedGallons = activity.FindViewById<TextView>(Resource.Id.text_view_shift_no_invoice_gallons_value);
				noninvoicedGallons.Text = (shiftNet - DataAccess.TodaysRouteSettings.ShiftInvoicedTotalNet - DataAccess.TodaysRouteSettings.ShiftCreepTestTotalNet - DataAccess.TodaysRouteSettings.ShiftTransferTotalNet).ToString("F1");

				if ((DataAccess.TodaysRouteSettings.ShiftCreepTestCount + DataAccess.TodaysRouteSettings.ShiftTransferCount) == 0)
				{
					TextView unaccountedTransactionsShiftTextView = activity.FindViewById<TextView>(Resource.Id.textViewLCRUnaccountedTransactionsShift);
					unaccountedTransactionsShiftTextView.Visibility = Android.Views.ViewStates.Invisible;
				}
			});




			if (DataAccess.HandheldClassSettings.UseLCRIIDirectPrinter)
			{
				// Waits for a status reply, then polls the delivery count up to 120 times at 250
				// ms (about 30 seconds) until it reads 0 or less; int.MinValue marks a rejected
				// reply and polling continues.
				LCRIIStatus status = GetDeviceStatus();
				while (!status.Success && !worker.CancellationPending)
				{
					Thread.Sleep(250);
					status = GetDeviceStatus();
				}
				int i = 0;
				while (i < 120)
				{
					int deliveries = GetShiftDeliveriesCount();
					if (deliveries <= 0 && deliveries != int.MinValue)
						break;
					Thread.Sleep(250);
					i++;
				}
				if (i < 120)
					AddStatus("Shift Cleared!");
				else
					AddStatus("Unable to clear shift!");
			}
			else
				AddStatus((ret ? "Shift Cleared!" : "Unabled to clear shift!"));

			return ret;
		}
		
		/// <summary>
		/// Makes up to five attempts and stops at the first return code 0.
		/// </summary>
		private static bool SetShiftClear()
		{
			bool success = false;
			int tries = 0;
			try
			{
				for (; (!success && tries < 5); tries++)
				{
					if (SendLCRMessage(SetShiftClearMessage))
					{
						LCRMessageData data = ReceiveLCRMessage();
						if (data.ReturnCode == 0)
						{
							success = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.AppGeneral, "Error in SetShiftClear", ex, true);
			}

			return success;
		}

		/// <summary>
		/// Returns 0 when the send fails, int.MinValue when the meter rejects the request, and
		/// otherwise the count read high byte first.
		/// </summary>
		private static int GetShiftDeliveriesCount()
		{
			int count = 0;
			if (SendLCRMessage(GetShiftDeliveriesMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					byte[] byteCount = new byte[4];
					Array.Copy(data.Data, 2, byteCount, 0, 4);
					count = ConvertToSignedInt32(byteCount);
				}
				else
					count = int.MinValue;
			}
			return count;
		}

		/// <summary>
		/// Reads the shift net volume through GetVolume and returns 0 on failure; the three methods
		/// below differ only in the field they request.
		/// </summary>
		private static decimal GetShiftNetVolume()
		{
			decimal volume = 0.0m;
			if (SendLCRMessage(GetShiftNetMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					byte[] volumeBytes = new byte[4];
					Array.Copy(data.Data, 2, volumeBytes, 0, 4);
					volume = GetVolume(volumeBytes);
				}
			}

			return volume;
		}

		private static decimal GetShiftTotalNetVolume()
		{
			decimal volume = 0.0m;
			if (SendLCRMessage(GetShiftTotalNetMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					byte[] volumeBytes = new byte[4];
					Array.Copy(data.Data, 2, volumeBytes, 0, 4);
					volume = GetVolume(volumeBytes);
				}
			}

			return volume;
		}

		private static decimal GetShiftGrossVolume()
		{
			decimal volume = 0.0m;
			if (SendLCRMessage(GetShiftGrossMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					byte[] volumeBytes = new byte[4];
					Array.Copy(data.Data, 2, volumeBytes, 0, 4);
					volume = GetVolume(volumeBytes);
				}
			}

			return volume;
		}

		private static decimal GetShiftTotalGrossVolume()
		{
			decimal volume = 0.0m;
			if (SendLCRMessage(GetShiftTotalGrossMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					byte[] volumeBytes = new byte[4];
					Array.Copy(data.Data, 2, volumeBytes, 0, 4);
					volume = GetVolume(volumeBytes);
				}
			}

			return volume;
		}

		/// <summary>
		/// Takes the ASCII text after the return code and field byte, without the last byte. A
		/// reply shorter than three bytes makes GetString throw; the error is logged and an empty
		/// string is returned.
		/// </summary>
		private static string GetShiftUnitId()
		{
			string id = "";
			if (SendLCRMessage(GetShiftUnitIdMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					try
					{
						id = Encoding.ASCII.GetString(data.Data, 2, data.Data.Length - 3);
					}
					catch (Exception ex)
					{
						SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.AppGeneral, "Error getting Shift Unit Id", ex, true);
					}
				}
			}
			return id;
		}

		/// <summary>
		/// Uses the same reply layout as GetShiftUnitId; ShiftPrint parses the text as a date.
		/// </summary>
		private static string GetShiftStart()
		{
			string date = "";
			if (SendLCRMessage(GetShiftStartMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();

				if (data.ReturnCode == 0)
				{
					try
					{
						date = Encoding.ASCII.GetString(data.Data, 2, data.Data.Length - 3);
					}
					catch (Exception ex)
					{
						SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.AppGeneral, "Error getting Shift Start Date/Time", ex, true);
					}
				}
			}
			return date;
		}


		/// <summary>
		/// The values equal the byte the meter stores for the ticket-required setting, as the last
		/// byte of the set messages shows, so a reply byte can be cast straight to this enum.
		/// </summary>
		internal enum ConfigurationType
		{
			TicketRequiredYes = 0,
			TicketRequiredNo = 1,
			TicketRequiredSkip = 2
		}
		/// <summary>
		/// Takes over the shared state in calibration mode and sends one set message; an undefined
		/// type returns false without sending anything.
		/// </summary>
		internal static bool ConfigureRegister(ConfigurationType configurationType, BackgroundWorker backgroundWorker, IBluetoothCommunications btCommunications, Android.App.Activity activity)
		{
			bool success = false;
			calibrationMode = true;
			worker = backgroundWorker;
			communicationPort = btCommunications;
			LCRIIDirect.activity = activity;
            byte[] message = null;

            switch (configurationType)
            {
                case (ConfigurationType.TicketRequiredNo):
                    message = SetTicketRequiredNoMessage;
                    break;
                case (ConfigurationType.TicketRequiredSkip):
                    message = SetTicketRequiredSkipMessage;
                    break;
                case (ConfigurationType.TicketRequiredYes):
                    message = SetTicketRequiredYesMessage;
                    break;
            }

            if (message == null)
                return false;

			if (SendLCRMessage(message))
			{
				LCRMessageData data = ReceiveLCRMessage();
				if (data.ReturnCode == 0)
					success = true;
			}

			return success;
		}


		/// <summary>
		/// Reads the meter's date format once and caches it in dateMDY: 0x00 selects en-US (month
		/// first), anything else en-GB (day first). If the format cannot be read, null is returned
		/// and the next call asks again. Text that does not parse throws to the caller.
		/// </summary>
		private static DateTime? CalculateDate(string date)
		{
			DateTime? dateTime = null;
			if (dateMDY == null)
			{
				if (SendLCRMessage(GetDateFormatMessage))
				{
					LCRMessageData data = ReceiveLCRMessage();

					if (data.ReturnCode == 0)
					{
						dateMDY = (data.Data[2] == 0x00);
					}
				}
			}
			if (dateMDY != null)
			{
				System.Globalization.CultureInfo format = new System.Globalization.CultureInfo("en-US");
				if (!(bool)dateMDY)
				{
					format = new System.Globalization.CultureInfo("en-GB");
				}
				dateTime = Convert.ToDateTime(date, format);
			}

			return dateTime;
		}


		/// <summary>
		/// Makes up to five reads and returns TicketRequiredNo when all fail. A reply byte outside
		/// 0 to 2 becomes a ConfigurationType value with no name.
		/// </summary>
		public static ConfigurationType GetPrintTicketRequiredSetting(BackgroundWorker backgroundWorker, IBluetoothCommunications btCommunications, Android.App.Activity activity)
		{
			ConfigurationType printTicketRequired = ConfigurationType.TicketRequiredNo;
			calibrationMode = true;
			worker = backgroundWorker;
			communicationPort = btCommunications;
			LCRIIDirect.activity = activity;

			bool success = false;
			int tries = 0;
			try
			{
				for (; (!success && tries < 5); tries++)
				{
					if (SendLCRMessage(GetTicketRequiredMessage))
					{
						LCRMessageData data = ReceiveLCRMessage();

						if (data.ReturnCode == 0)
						{
							printTicketRequired = (ConfigurationType)data.Data[2];
							success = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging().Error(LoggingType.AppGeneral, "Error getting PrintTicketRequired setting", ex, false);
			}

			return printTicketRequired;
		}

		/// <summary>
		/// Reads the same setting during sync: 0x00 means a ticket is required, and 0x02 sets
		/// SkipPrinting. Returns false when all five reads fail.
		/// </summary>
		private static bool TicketRequired()
		{
			bool ticketRequired = false;

			bool success = false;
			int tries = 0;
			try
			{
				for (; (!success && tries < 5); tries++)
				{
					if (SendLCRMessage(GetTicketRequiredMessage))
					{
						LCRMessageData data = ReceiveLCRMessage();

						if (data.ReturnCode == 0)
						{
							ticketRequired = (data.Data[2] == 0x00);
							SkipPrinting = (data.Data[2] == 0x02);
							success = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logging.SetupLogging().Error(LoggingType.AppGeneral, "Error getting TicketRequired flag", ex, false);
			}

			return ticketRequired;
		}

		/// <summary>
		/// Takes the raw value (read high byte first), divides it by the divisor, multiplies by the
		/// gallons multiplier when enabled, and rounds half away from zero to decimalPlaces. E.g.
		/// raw 12345 with divisor 100 gives 123.45; a divisor of 0 gives 0.
		/// </summary>
		private static decimal GetVolume(byte[] volumeBytes)
		{
			decimal volume = 0.0m;
			if (divisor != 0)
			{
				int bytes = ConvertToSignedInt32(volumeBytes);
				volume = Math.Round(((decimal)bytes / (decimal)divisor) * (DataAccess.HandheldClassSettings.UseGallonsMultiplier ? DataAccess.HandheldClassSettings.GallonsMultiplier : 1), decimalPlaces, MidpointRounding.AwayFromZero);
			}
			return volume;

		}

		/// <summary>
		/// Fetched from the meter on first use and cached in _divisor: setting 0 gives divisor 100
		/// with 2 places, 1 gives 10 with 1, and 2 gives 1 with 0. Any other setting or a failed
		/// read leaves 0, so the next use asks again, and decimalPlaces keeps the raw setting.
		/// </summary>
		private static int divisor
		{
			get
			{
				if (_divisor == 0 && SendLCRMessage(GetDecimalsMessage))
				{
					LCRMessageData data = ReceiveLCRMessage();

					if (data.ReturnCode == 0)
					{
						decimalPlaces = data.Data[2];
						switch (decimalPlaces)
						{
							case 0:
								{
									_divisor = 100;
									decimalPlaces = 2;
									break;
								}
							case 1:
								{
									_divisor = 10;
									decimalPlaces = 1;
									break;
								}
							case 2:
								{
									_divisor = 1;
									decimalPlaces = 0;
									break;
								}
						}
					}
				}
				return _divisor;
			}
		}

		/// <summary>
		/// Reads four bytes high byte first. On little-endian hosts the array is reversed in place,
		/// so callers pass a copy. E.g. 00 00 30 39 gives 12345.
		/// </summary>
		private static int ConvertToSignedInt32(byte[] volumeBytes)
		{
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(volumeBytes);
			}
			int bytes = BitConverter.ToInt32(volumeBytes, 0);
			return bytes;
		}

		/// <summary>
		/// Clears a preset that was set, sends the activate message, then sets Sync so the next
		/// session syncs again with the toggle restarting at 0.
		/// </summary>
		public static void EndMeterCommunication(bool completeTransaction = false)
		{
			if (usingPreset)
			{
				SetPresetQuantity(0.0m);//Set preset to 0
			}
			if (SendLCRMessage(GetActivatePumpAndPrintMessage))
			{
				LCRMessageData data = ReceiveLCRMessage();
				if (data.ReturnCode == 0)
				{
					AddStatus("Meter Communication Complete");
				}
			}
			Sync = true;
			ToggleOn = false;
		}

		/// <summary>
		/// Feeds one byte into the CRC a bit at a time, high bit first: the register shifts left,
		/// takes the data bit into its low bit, and is XORed with 4129 (0x1021) when a 1 was
		/// shifted out of the top.
		/// </summary>
		private static short UpdateCRC(short crc, byte newByte)
		{
			bool shiftMSbOut;

			for (int j = 7; j >= 0; j--)
			{
				//  Is the topbit of the crc set ?
				shiftMSbOut = (crc & 0x8000) != 0;
				//  Shift the crc by one bit
				crc <<= 1;
				//  Mask with 0x00ff and byte Bit j

				crc |= (short)((newByte >> j) & 0x01);
				if (shiftMSbOut)
					crc ^= (short)(4129);
			}
			return crc;
		}

		/// <summary>
		/// Escapes each 0x1B or 0x7E from index 3 onward by putting 0x1B before it, then appends
		/// the CRC of the escaped frame. The two start bytes and the node address at index 2 are
		/// never escaped.
		/// </summary>
		private static byte[] AddCRC(byte[] LCPMessage)
		{
			ArrayList tempMessage = new ArrayList();

			for (int index = 0; index < LCPMessage.Length; index++)
			{
				if (index > 2 && (LCPMessage[index] == 0x1B || LCPMessage[index] == 0x7E))
					tempMessage.Add((byte)0x1B);
				tempMessage.Add(LCPMessage[index]);
			}

			tempMessage.AddRange(CalculateCRC(tempMessage));

			return tempMessage.ToArray(typeof(byte)) as byte[];
		}


		/// <summary>
		/// Runs UpdateCRC from index 2, skipping the two 0x7E start bytes, starting from 0x7E7E.
		/// Returns the low byte, then the high byte, each preceded by 0x1B when it is 0x1B or 0x7E.
		/// </summary>
		private static byte[] CalculateCRC(ArrayList message)
		{
			ArrayList tempMessage = new ArrayList();
			int startCalculation = 2;
			short crc = 0x7E7E;
			for (int x = startCalculation; x < message.Count; x++)
				crc = UpdateCRC(crc, (byte)message[x]);

			byte lowByte = (byte)(crc & 0xFF);
			byte hiByte = (byte)((crc & 0xFF00) >> 8);

			if (lowByte == 0x1B || lowByte == 0x7E)
				tempMessage.Add((byte)0x1B);
			tempMessage.Add(lowByte);
			if (hiByte == 0x1B || hiByte == 0x7E)
				tempMessage.Add((byte)0x1B);
			tempMessage.Add(hiByte);

			return tempMessage.ToArray(typeof(byte)) as byte[];
		}

		/// <summary>
		/// Scans every three-byte window for the byte sequences named in PulseType, records the
		/// last match in pulseType, and reports acknowledged or not for each window through the
		/// worker with progress 1. Once a match is found, all later windows also report
		/// acknowledged.
		/// </summary>
		private static bool CheckForPulse(byte[] buffer)
		{
			bool pulseDetected = false;
			for (int x = 0; x <= buffer.Length - 3; x++)
			{
				if (buffer != null && buffer.Length >= 3)
				{
					if (buffer[x] == 0x1B && buffer[x + 1] == 0x76 && buffer[x + 2] == 0x01)
					{
						pulseDetected = true;
						pulseType = PulseType.ESC_v_1;
					}
					else if (buffer[x] == 0x1D && buffer[x + 1] == 0x72 && buffer[x + 2] == 0x01)
					{
						pulseDetected = true;
						pulseType = PulseType.GS_r_1;
					}

					if (pulseDetected)
						worker.ReportProgress(1, "LCR-II Printer Acknowledged [" + pulseType.ToString() + "]");
					else
						worker.ReportProgress(1, "LCR-II Printer NOT Acknowledged [" + pulseType.ToString() + "]");

				}
			}
			return pulseDetected;
		}

		/// <summary>
		/// Sends a single 0x00 byte on the given port.
		/// </summary>
		private static void WriteNullByte(IBluetoothCommunications port)
		{
			port.Send(new byte[] { 0x00 });
		}

		#region Emulation
		/// <summary>
		/// The worker parameter hides the static worker field. While the port is open and not
		/// cancelled, each pass reads and discards up to 250 bytes, waits 250 ms and answers with a
		/// 0x00 byte; after cancellation the port is drained until a read returns nothing.
		/// </summary>
		internal static void StartEmulation(BackgroundWorker worker, IBluetoothCommunications printerEmulation, Android.App.Activity parent)
		{
                while (worker != null && !worker.CancellationPending && printerEmulation.IsOpen)
                {
                    byte[] buffer = printerEmulation.ReceiveBytes(250);
                    System.Threading.Thread.Sleep(250);
                    WriteNullByte(printerEmulation);
                }


                if (worker.CancellationPending && printerEmulation.IsOpen)
				{
					while (printerEmulation.ReceiveBytes(250).Length > 0)
					{
					}
				}
		}
		#endregion

		/// <summary>
		/// Decoded status filled by GetDeviceStatus or GetDeviceStatusEx; Success stays false
		/// unless the reply had return code 0.
		/// </summary>
		public class LCRIIStatus
		{
			internal LCRIISwitchPosition SwitchPosition { get; set; }
			internal byte PrinterStatus { get; set; }
			internal PumpStatus PumpStatus { get; set; }
			internal LCRDeliveryCode DeliveryCode { get; set; }
			internal LCRDeliveryStatus DeliveryStatus { get; set; }
			internal LCRDeviceStatus MachineStatus { get; set; }
			internal bool Success { get; set; }
		}

		/// <summary>
		/// Bit flags of the 16-bit delivery code; several can be set at once and are combined with
		/// |= in SetDeliveryCode.
		/// </summary>
		public enum LCRDeliveryCode
		{
			LCRSc_DEL_TICKET_PENDING = 0x0001,
			LCRSc_SHIFT_TICKET_PENDING = 0x0002,
			LCRSc_FLOW_ACTIVE = 0x0004,
			LCRSc_DELIVERY_ACTIVE = 0x0008,
			LCRSc_GROSS_PRESET_ACTIVE = 0x0010,
			LCRSc_NET_PRESET_ACTIVE = 0x0020,
			LCRSc_GROSS_PRESET_STOP = 0x0040,
			LCRSc_NET_PRESET_STOP = 0x0080,
			LCRSc_TVC_ACTIVE = 0x0100,
			LCRSc_S1_CLOSE_REACHED = 0x0200,
			LCRSc_BEGIN_DELIVERY = 0x0400,
			LCRSc_NEW_DELIVERY_QUEUED = 0x0800,
			LCRSc_INIT_WARNING = 0x1000,
			LCRSc_CONFIG_EVENT = 0x2000,
			LCRSc_CALIB_EVENT = 0x4000
		}

		/// <summary>
		/// Bit flags of the 16-bit delivery status, combined the same way in SetDeliveryStatus.
		/// </summary>
		public enum LCRDeliveryStatus
		{
			LCRSd_ROM_CHECKSUM = 0x0001,
			LCRSd_TEMPERATURE = 0x0002,
			LCRSd_WATCHDOG_ERROR = 0x0004,
			LCRSd_VCF_PARAMETER = 0x0008,
			LCRSd_VCF_DOMAIN = 0x0010,
			LCRSd_METER_CALIBRATION = 0x0020,
			LCRSd_PULSER_FAILURE = 0x0040,
			LCRSd_PRESET_STOP = 0x0080,
			LCRSd_NO_FLOW_STOP = 0x0100,
			LCRSd_STOP_REQUEST = 0x0200,
			LCRSd_DELIVERY_END_REQUEST = 0x0400,
			LCRSd_POWER_FAIL = 0x0800,
			LCRSd_PRESET_ERROR = 0x1000,
			LCRSd_LAPPAD_ERROR = 0x2000,
			LCRSd_PRINTER_ERROR = 0x4000,
			LCRSd_DATA_ACCESS_ERROR = 0x8000
		}

		/// <summary>
		/// Mixes values and masks for the device status byte: switch codes 0 to 5 in the low three
		/// bits under mask 0x07, printing bit 0x08, state values under mask 0x70 and error bit
		/// 0x80.
		/// </summary>
		public enum LCRDeviceStatus
		{
			LCRSm_SWITCH_BETWEEN = 0,
			LCRSm_SWITCH_RUN = 1,
			LCRSm_SWITCH_STOP = 2,
			LCRSm_SWITCH_PRINT = 3,
			LCRSm_SWITCH_SHIFT_PRINT = 4,
			LCRSm_SWITCH_CALIBRATE = 5,
			LCRSm_SWITCH = 0x07,
			LCRSm_PRINTING = 0x08,
			LCRSm_STATE_RUN = 0x09,
			LCRSm_STATE_STOP = 0x10,
			LCRSm_STATE_END_DELIVERY = 0x20,
			LCRSm_STATE_AUX = 0x30,
			LCRSm_STATE_SHIFT = 0x40,
			LCRSm_STATE_CALIBRATE = 0x50,
			LCRSm_STATE_WAIT_NOFLOW = 0x60,
			LCRSm_STATE = 0x70,
			LCRSm_ERROR = 0x80
		}

		/// <summary>
		/// The numbering differs from the device's switch codes; SetDeviceStatus translates between
		/// them.
		/// </summary>
		internal enum LCRIISwitchPosition
		{
			Stop = 0,
			Run = 1,
			Print = 2,
			ShiftPrint = 3,
			Calibrate = 4
		}

		/// <summary>
		/// Same bit values that GetPrinterStatus tests.
		/// </summary>
		public enum LCRPrinterStatus
		{
			LCRSp_DELIVERY_TICKET = 0x01,
			LCRSp_SHIFT_TICKET = 0x02,
			LCRSp_DIAGNOSTIC_TICKET = 0x04,
			LCRSp_USER_PRINT = 0x08,
			LCRSp_OUT_OF_PAPER = 0x10,
			LCRSp_OFFLINE = 0x20,
			LCRSp_ERROR_WARNING = 0x40,
			LCRSp_BUSY = 0x80
		}

		/// <summary>
		/// Chosen in SyncCommunications; LCRIINoTicket switches the loop to the delivery status
		/// command and changes texts.
		/// </summary>
		internal enum LCRType
		{
			LCR600 = 0,
			LCRII = 1,
			LCRIQ = 2,
			LCRIINoTicket = 3
		}

		/// <summary>
		/// Error codes start at 32; the other constants at the end reuse 0 to 9 and 128, so a name
		/// looked up by value may not be an error name.
		/// </summary>
		public enum LCR_RETURN_CODES
		{
			LCP02Rd_PARAMID = 32,
			LCP02Rd_FIELDNUM = 33,
			LCP02Rd_FIELDDATA = 34,
			LCP02Rd_NOTSET = 35,
			LCP02Rd_COMMANDNUM = 36,
			LCP02Rd_DEVICEADDR = 37,
			LCP02Rd_REQUESTQUEUED = 38,
			LCP02Rd_NOREQUESTQUEUED = 39,
			LCP02Rd_REQUESTABORTED = 40,
			LCP02Rd_PREVIOUSREQUEST = 41,
			LCP02Rd_ABORTNOTALLOWED = 42,
			LCP02Rd_PARAMBLOCK = 43,
			LCP02Rd_BAUDRATE = 44,
			LCP02Rf_START = 48,
			LCP02Rf_NOACK = 49,
			LCP02Rf_CRC = 50,
			LCP02Rf_PARAMETERS = 51,
			LCP02Rf_PAGEBOUNDARY = 52,
			LCP02Rf_WRITEFAILED = 53,
			LCP02Rt_OVERRANGE = 64,
			LCP02Rt_UNDERRANGE = 65,
			LCP02Rt_VCFTYPE = 67,
			LCP02Rt_PARAMLIMIT = 68,
			LCP02Rt_DOMAIN = 69,
			LCP02Ra_OPEN = 80,
			LCP02Ra_CLOSE = 81,
			LCP02Ra_CONNECT = 82,
			LCP02Ra_MSGSIZE = 83,
			LCP02Ra_DEVICE = 84,
			LCP02Ra_FIELDNUM = 85,
			LCP02Ra_FIELDDATA = 86,
			LCP02Ra_COMMANDNUM = 87,
			LCP02Ra_NODEVICES = 88,
			LCP02Ra_VERSION = 89,
			LCP02Ra_PARAMSTRING = 90,
			LCP02Ra_NOREQUESTQUEUED = 91,
			LCP02Ra_QUEUEDREQUEST = 92,
			LCP02Ra_REQUESTCODE = 93,
			LCP02Ra_NOTOPENED = 94,
			LCP02Ra_ALREADYOPENED = 95,
			LCP02Rp_PRINTERBUSY = 96,
			LCP02Rp_OVERFLOW = 97,
			LCP02Rp_TIMEOUT = 98,
			LCP02Rg_FIELDINIT = 112,
			LCP02Rg_FIELDRANGE = 113,
			LCP02Rg_NOTREAD = 114,
			LCP02Rg_GROSSNOTACTIVE = 115,
			LCP02Rg_NETNOTACTIVE = 116,
			LCP02Rg_NEVERSETTABLE = 117,
			LCP02Rg_FIELDNOTUSED = 118,
			LCP02Rg_BADSWITCH = 119,
			LCP02Rg_BADSTATE = 120,
			LCP02Rg_PENDINGTICKET = 121,
			LCP02Rg_FLASHPROTECTED = 122,
			LCP02Rg_DUPLINEARPOINT = 123,
			LCP02Rg_LINEARRANGE = 124,
			LCP02Rg_ENDOFLIST = 125,
			LCP02Rg_LOSTRANSACTIONS = 126,
			LCP02Rg_CUSTOMERNOTSET = 127,
			LCRM_NO_WAIT = 0,
			LCRM_WAIT = 1,
			LCRM_ABORT = 2,
			LCRS_PAUSE_LEVEL = 0,
			LCRS_DELIVERY_LEVEL = 1,
			LCRS_UNLOCKED_LEVEL = 2,
			LCRS_WM_LEVEL = 3,
			LCRS_FACTORY_LEVEL = 4,
			LCRS_ALWAYS_EDITABLE = 8,
			LCRS_NEVER_EDITABLE = 9,
			LCRS_DELIVERY_ACTIVE = 128
		}

		private enum PulseType
		{
			ESC_v_1 = 0,
			GS_r_1 = 1
		}

		/// <summary>
		/// Derived by the status methods from the delivery status and code bits; Communicate picks
		/// its texts and buttons from it.
		/// </summary>
		internal enum PumpStatus
		{
			PumpNotStarted = 0,
			Pumping = 1,
			PumpingPaused = 2,
			PumpComplete = 3,
			PrintingError = 4,
			TicketPending = 5
		}
	}
}
