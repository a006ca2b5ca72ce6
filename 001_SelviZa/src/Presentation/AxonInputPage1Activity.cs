using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using SelviZa.Common;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Timers;

namespace SelviZa.Presentation
{
	[Activity(Label = "@string/AxonInputPage1Activity", ScreenOrientation = ScreenOrientation.Portrait)]
	[MangoMobileActivity(TitleResourceId = Resource.String.AxonInputPage1TitleBar)]

	public class AxonInputPage1Activity : MangoMobileActivity
	{
		RadioButton btnOil;
		RadioButton btnWater;

		RadioButton btnPackingGroup1;
		RadioButton btnPackingGroup2;
		RadioButton btnPackingGroup3;

		Spinner spnHazard;
		Spinner spnControl;
		Spinner spnUN;

		CheckBox chkNoLoad;
		CheckBox chkBFL;
		CheckBox chkRB;

		TextView txtGaugeStart1;
		TextView txtGaugeStart2;
		TextView txtGaugeStart3;
		TextView txtGaugeFinal1;
		TextView txtGaugeFinal2;
		TextView txtGaugeFinal3;
		TextView txtGaugeTotal;
		TextView txtTemperature;
		TextView txtHourly;

		TextView currentTextView;

		ImageButton btnPrint;
		ImageButton btnNotes;
		ImageButton btnContinue;

		RadioGroup radProduct;
		RadioGroup radPackingGroup;

		List<string> Hazards = new List<string>();
		List<string> Controls = new List<string>();
		List<string> UNNumbers = new List<string>();

		bool inGetAxonData;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.AxonInputPage1);

			// This must run before GetAxonData, which looks up saved values in these lists by
			// IndexOf.
			SetupSpinners();

			btnOil = FindViewById<RadioButton>(Resource.Id.AxonInput1BtnOil);
			btnWater = FindViewById<RadioButton>(Resource.Id.AxonInput1BtnWater);
			radProduct = FindViewById<RadioGroup>(Resource.Id.AxonInput1OSW);
			radProduct.CheckedChange += radProduct_CheckedChange;

			btnPackingGroup1 = FindViewById<RadioButton>(Resource.Id.AxonInput1BtnPG1);
			btnPackingGroup2 = FindViewById<RadioButton>(Resource.Id.AxonInput1BtnPG2);
			btnPackingGroup3 = FindViewById<RadioButton>(Resource.Id.AxonInput1BtnPG3);
			radPackingGroup = FindViewById<RadioGroup>(Resource.Id.AxonInput1PackingGroup);
			radPackingGroup.CheckedChange += radPackingGroup_CheckedChange;

			chkNoLoad = FindViewById<CheckBox>(Resource.Id.AxonInput1ChkNoLoad);
			chkBFL = FindViewById<CheckBox>(Resource.Id.AxonInput1ChkBFL);
			chkRB = FindViewById<CheckBox>(Resource.Id.AxonInput1ChkRB);

			txtGaugeFinal1 = FindViewById<TextView>(Resource.Id.AxonInput1TxtFinalGauge1);
			txtGaugeFinal2 = FindViewById<TextView>(Resource.Id.AxonInput1TxtFinalGauge2);
			txtGaugeFinal3 = FindViewById<TextView>(Resource.Id.AxonInput1TxtFinalGauge3);

			txtGaugeStart1 = FindViewById<TextView>(Resource.Id.AxonInput1TxtStartGauge1);
			txtGaugeStart2 = FindViewById<TextView>(Resource.Id.AxonInput1TxtStartGauge2);
			txtGaugeStart3 = FindViewById<TextView>(Resource.Id.AxonInput1TxtStartGauge3);

			txtGaugeTotal = FindViewById<TextView>(Resource.Id.AxonInput1TxtTotalGauge);
			txtTemperature = FindViewById<TextView>(Resource.Id.AxonInput1TxtTemperature);
			txtHourly = FindViewById<TextView>(Resource.Id.AxonInput1TxtHourly);

			btnContinue = FindViewById<ImageButton>(Resource.Id.AxonInput1Continue);
			btnPrint = FindViewById<ImageButton>(Resource.Id.AxonInput1Print);
			btnNotes = FindViewById<ImageButton>(Resource.Id.AxonInput1BtnNotes);

			chkNoLoad.Click += new System.EventHandler(chkNoLoad_Click);
			txtGaugeStart1.Click += new System.EventHandler(txtGaugeStart1_Click);
			txtGaugeStart2.Click += new System.EventHandler(txtGaugeStart2_Click);
			txtGaugeStart3.Click += new System.EventHandler(txtGaugeStart3_Click);
			txtGaugeFinal1.Click += new System.EventHandler(txtGaugeFinal1_Click);
			txtGaugeFinal2.Click += new System.EventHandler(txtGaugeFinal2_Click);
			txtGaugeFinal3.Click += new System.EventHandler(txtGaugeFinal3_Click);
			txtTemperature.Click += new System.EventHandler(txtTemperature_Click);
			txtHourly.Click += new System.EventHandler(txtHourly_Click);
			btnNotes.Click += new System.EventHandler(btnNotes_Click);
			btnPrint.Click += new System.EventHandler(btnPrint_Click);
			btnContinue.Click += new System.EventHandler(btnContinue_Click);

			// The keyboard is kept hidden because numbers and notes are entered through
			// InputStringActivity.
			Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
			GetAxonData();
			ValidateForm();
		}

		private void radPackingGroup_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
		{
			if (btnPackingGroup1.Checked && string.IsNullOrWhiteSpace(Axon.Data.Customer.UNNumber) && Axon.Data.Customer.PackingGroup == 0)
			{
				Toast.MakeText(this, "Packing Group I is an invalid selection!", ToastLength.Long).Show();
				radPackingGroup.ClearCheck();
			}
			this.ValidateForm();
		}

		private void radProduct_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
		{
			this.ValidateForm();
		}

		public override void OnBackPressed()
		{

			// Entries are kept even when leaving with Back, but the caller receives Canceled.
			SetAxonData();
			SetResult(Android.App.Result.Canceled);
			base.OnBackPressed();
		}

		private void btnContinue_Click(object sender, EventArgs e)
		{
			// ValidateForm comes first and always runs, updating the button state.
			// ValidateGaugeInput runs only if it passes.
			if (ValidateForm() && ValidateGaugeInput())
			{
				SetAxonData();
				SetResult(Android.App.Result.Ok);
				this.Finish();
			}
			return;
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			if (ValidateGaugeInput())
			{
				// The form is saved before printing so the ticket uses the current values.
				// Validating afterwards lets Continue become enabled once the ticket counts as
				// printed.
				SetAxonData();
				Axon.PrintWellTicket(this);
				this.ValidateForm();
			}
		}

		private void btnNotes_Click(object sender, EventArgs e)
		{
			// Notes are limited to 254 characters. The result comes back under the notes button's
			// id.
			InputStringActivity.GetString(this, Resource.Id.AxonInput1BtnNotes, Resource.String.AxonInputPage1LabelNotes, 254, false, false, Axon.Data.Transaction.Notes, true, Android.Text.InputTypes.ClassText);
		}

		private void GetAxonData()
		{
			// While this flag is set, SetAxonData does nothing. Checking the radio buttons below
			// fires CheckedChange, which runs ValidateForm and then SetAxonData. Without the
			// guard, controls that are still only partly filled would be written back over the
			// transaction.
			inGetAxonData = true;

			if (Axon.Data != null)
			{
				if (Axon.Data.Transaction.ProductCode.Equals("100"))
				{
					btnOil.Checked = true;
				}
				else if (Axon.Data.Transaction.ProductCode.Equals("200"))
				{
					btnWater.Checked = true;
				}
				else
				{
					radProduct.ClearCheck();
				}

				// A transaction packing group of 0 means unset. In that case the customer's
				// packing group picks the button, and anything other than 1 to 3 leaves the group
				// cleared.
				if (Axon.Data.Transaction.PackingGroup == 1 ||
				  (Axon.Data.Transaction.PackingGroup == 0 && Axon.Data.Customer.PackingGroup == 1))
				{
					btnPackingGroup1.Checked = true;
				}
				else if (Axon.Data.Transaction.PackingGroup == 2 ||
				  (Axon.Data.Transaction.PackingGroup == 0 && Axon.Data.Customer.PackingGroup == 2))
				{
					btnPackingGroup2.Checked = true;
				}
				else if (Axon.Data.Transaction.PackingGroup == 3 ||
				  (Axon.Data.Transaction.PackingGroup == 0 && Axon.Data.Customer.PackingGroup == 3))
				{
					btnPackingGroup3.Checked = true;
				}
				else
				{
					radPackingGroup.ClearCheck();
				}

				// IndexOf returns -1 when the saved text is not in the list.
				int i = Hazards.IndexOf(Axon.Data.Transaction.Hazard);
				spnHazard.SetSelection(i);

				int c = Controls.IndexOf(Axon.Data.Transaction.Control);
				spnControl.SetSelection(c);

				int u = UNNumbers.IndexOf(Axon.Data.Transaction.UNNumber);
				// If the transaction has no matching UN number, the customer's default is used.
				if (u < 0 && !string.IsNullOrWhiteSpace(Axon.Data.Customer.UNNumber))
				{
					u = UNNumbers.IndexOf(Axon.Data.Customer.UNNumber);
				}

				spnUN.SetSelection(u);

				chkNoLoad.Checked = Axon.Data.Transaction.NoLoad;

				txtGaugeStart1.Text = Axon.Data.Transaction.GaugeStart1.ToString();
				txtGaugeStart2.Text = Axon.Data.Transaction.GaugeStart2.ToString();
				txtGaugeStart3.Text = Axon.Data.Transaction.GaugeStart3.ToString();

				txtGaugeFinal1.Text = Axon.Data.Transaction.GaugeFinal1.ToString();
				txtGaugeFinal2.Text = Axon.Data.Transaction.GaugeFinal2.ToString();
				txtGaugeFinal3.Text = Axon.Data.Transaction.GaugeFinal3.ToString();

				txtTemperature.Text = Axon.Data.Transaction.Temperature.ToString();

				chkBFL.Checked = Axon.Data.Transaction.BFL;
				chkRB.Checked = Axon.Data.Transaction.RB;

				// Hourly is the sum of the three charged times with two decimals, e.g. 1.5 + 0.25
				// + 0 shows "1.75".
				txtHourly.Text = (Axon.Data.Transaction.TimeCharged1 + Axon.Data.Transaction.TimeCharged2 + Axon.Data.Transaction.TimeCharged3).ToString("N2");

				SetGaugeTotal();

				// The waybill number is the current invoice number when it is non-empty, otherwise
				// the next invoice number from today's route settings.
				SpannableString title = new SpannableString(Axon.Data.CustomerStop.Name + " - Waybill No. " +
					(QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber.Length > 0 ?
					QuickEntryInvoice.Instance.CustomerInvoice.Header.InvoiceNumber :
					DataAccess.TodaysRouteSettings.NextInvoiceNumber.ToString()));

				SpannableString subtitle = new SpannableString("Location: " + Axon.Data.Location.LoadAt);

				TitleFormatted = title;
				ActionBar.SubtitleFormatted = subtitle;
			}

			inGetAxonData = false;
		}

		private void SetAxonData()
		{
			if (!inGetAxonData)
			{
				int gs1 = txtGaugeStart1.Text.ToInt();
				int gs2 = txtGaugeStart2.Text.ToInt();
				int gs3 = txtGaugeStart3.Text.ToInt();
				int gf1 = txtGaugeFinal1.Text.ToInt();
				int gf2 = txtGaugeFinal2.Text.ToInt();
				int gf3 = txtGaugeFinal3.Text.ToInt();
				int t = txtTemperature.Text.ToInt();

				// If neither product is checked, the previous ProductCode is kept.
				if (btnOil.Checked)
				{
					Axon.Data.Transaction.ProductCode = "100";
				}
				else if (btnWater.Checked)
				{
					Axon.Data.Transaction.ProductCode = "200";
				}

				// 0 is stored when no packing group is checked.
				Axon.Data.Transaction.PackingGroup = btnPackingGroup1.Checked ? 1 : btnPackingGroup2.Checked ? 2 : btnPackingGroup3.Checked ? 3 : 0;

				// Index 0 is the placeholder text, and it is saved as is. A position below 0 saves
				// an empty string.
				Axon.Data.Transaction.Hazard = spnHazard.SelectedItemPosition >= 0 ? Hazards[spnHazard.SelectedItemPosition] : "";
				Axon.Data.Transaction.Control = spnControl.SelectedItemPosition >= 0 ? Controls[spnControl.SelectedItemPosition] : "";
				Axon.Data.Transaction.UNNumber = spnUN.SelectedItemPosition >= 0 ? UNNumbers[spnUN.SelectedItemPosition] : "";

				Axon.Data.Transaction.NoLoad = chkNoLoad.Checked;
				Axon.Data.Transaction.GaugeStart1 = gs1;
				Axon.Data.Transaction.GaugeStart2 = gs2;
				Axon.Data.Transaction.GaugeStart3 = gs3;
				Axon.Data.Transaction.GaugeFinal1 = gf1;
				Axon.Data.Transaction.GaugeFinal2 = gf2;
				Axon.Data.Transaction.GaugeFinal3 = gf3;
				Axon.Data.Transaction.Temperature = t;

				Axon.Data.Transaction.BFL = chkBFL.Checked;
				Axon.Data.Transaction.RB = chkRB.Checked;
			}
		}

		private void chkNoLoad_Click(object sender, EventArgs e)
		{
			Axon.Data.Transaction.NoLoad = chkNoLoad.Checked;
			// With No Load, the final gauges cannot be edited. Validation then needs only start
			// gauge 1.
			txtGaugeFinal1.Enabled = !chkNoLoad.Checked;
			txtGaugeFinal2.Enabled = !chkNoLoad.Checked;
			txtGaugeFinal3.Enabled = !chkNoLoad.Checked;
			this.ValidateForm();
		}

		private void txtGaugeStart1_Click(object sender, EventArgs e)
		{
			GetGaugeInput("Input Gauge 1 Start Volume", txtGaugeStart1);
		}

		private void txtGaugeStart2_Click(object sender, EventArgs e)
		{
			GetGaugeInput("Input Gauge 2 Start Volume", txtGaugeStart2);
		}

		private void txtGaugeStart3_Click(object sender, EventArgs e)
		{
			GetGaugeInput("Input Gauge 3 Start Volume", txtGaugeStart3);
		}

		private void txtGaugeFinal1_Click(object sender, EventArgs e)
		{
			GetGaugeInput("Input Gauge 1 Final Volume", txtGaugeFinal1);
		}

		private void txtGaugeFinal2_Click(object sender, EventArgs e)
		{
			GetGaugeInput("Input Gauge 2 Final Volume", txtGaugeFinal2);
		}

		private void txtGaugeFinal3_Click(object sender, EventArgs e)
		{
			GetGaugeInput("Input Gauge 3 Final Volume", txtGaugeFinal3);
		}

		private void GetGaugeInput(string description, TextView textViewtControl)
		{
			currentTextView = textViewtControl;
			// A stored 0 is shown as an empty input, so the user does not have to delete it first.
			string s = currentTextView.Text.Equals("0") ? "" : currentTextView.Text;
			// All six gauges share one request code. currentTextView decides which field gets the
			// result, so it must be set before launching the input.
			InputStringActivity.GetNumber(this, Resource.Id.AxonInput1TxtFinalGauge1, description, 3, 0, false, s, true);
		}

		private void txtTemperature_Click(object sender, EventArgs e)
		{
			string s = txtTemperature.Text.Equals("0") ? "" : txtTemperature.Text;
			InputStringActivity.GetNumber(this, Resource.Id.AxonInput1TxtTemperature, "Input Temperature", 2, 0, true, s, true);
		}

		private void txtHourly_Click(object sender, EventArgs e)
		{
			StartActivityForResult(typeof(AxonInputWaitTimesActivity), Resource.Id.AxonInput1TxtHourly);
		}

		private void SetupSpinners()
		{
			Hazards.Add("(Select a Hazard)");
			Hazards.Add("00 - Other");
			Hazards.Add("01 - Valves, fittings, taps, hoses poor");
			Hazards.Add("02 - Ladders, walkways");
			Hazards.Add("03 - Lease conditions poor");
			Hazards.Add("04 - Road conditions poor");
			Hazards.Add("05 - Fluid temperature");
			Hazards.Add("06 - Hazardous vapours, fumes");
			Hazards.Add("07 - Weather conditions");

			Controls.Add("(Select a Control)");
			Controls.Add("00 - See notes");
			Controls.Add("01 - Hazard Id, plugs and caps installed");
			Controls.Add("02 - 3 point contact");
			Controls.Add("03 - Use discretion, watch positioning around well heads and containments");
			Controls.Add("04 - Slow down, drive with caution, check in more frequently");
			Controls.Add("05 - Over 85C call dispatch, wear all PPE");
			Controls.Add("06 - Personal Monitor, vent position");
			Controls.Add("07 - Stop and pull over in safe area, shut down until weather is satisfactory");

			UNNumbers.Add("(Select a UN #)");
			UNNumbers.Add("1267");
			UNNumbers.Add("1267 (Sour)");
			UNNumbers.Add("1268");
			UNNumbers.Add("3256");
			UNNumbers.Add("3494");
			UNNumbers.Add("None");

			spnHazard = FindViewById<Spinner>(Resource.Id.AxonInput1SpnHazard);
			spnControl = FindViewById<Spinner>(Resource.Id.AxonInput1SpnControl);
			spnUN = FindViewById<Spinner>(Resource.Id.AxonInput1SpnUN);

			spnHazard.Adapter = new AxonSpinnerAdapter(this, Hazards);
			spnControl.Adapter = new AxonSpinnerAdapter(this, Controls);
			spnUN.Adapter = new AxonSpinnerAdapter(this, UNNumbers);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			switch (requestCode)
			{
				// This request code is used for every gauge, start and final. The result goes into
				// whichever view GetGaugeInput stored last, and that view's entered flag is set.
				case Resource.Id.AxonInput1TxtFinalGauge1:
					if (resultCode == Android.App.Result.Ok)
					{
						SetFlag(currentTextView, true);
						currentTextView.Text = data.GetStringExtra("Input").ToInt().ToString();
						SetGaugeTotal();
					}
					break;
				case Resource.Id.AxonInput1TxtTemperature:
					if (resultCode == Android.App.Result.Ok)
					{
						// The temperature is written straight to the transaction, as well as to
						// the text field.
						Axon.Data.Transaction.Temperature = data.GetStringExtra("Input").ToInt();
						txtTemperature.Text = Axon.Data.Transaction.Temperature.ToString();
					}
					break;
				case Resource.Id.AxonInput1BtnNotes:
					if (resultCode == Android.App.Result.Ok)
					{
						Axon.Data.Transaction.Notes = data.GetStringExtra("Input");
					}
					break;
				// This is refreshed whatever the result code, because the wait-times page is not
				// checked for Ok.
				case Resource.Id.AxonInput1TxtHourly:
					txtHourly.Text = (Axon.Data.Transaction.TimeCharged1 + Axon.Data.Transaction.TimeCharged2 + Axon.Data.Transaction.TimeCharged3).ToString("N2");
					break;
			}
			this.ValidateForm();
		}

		private void SetFlag(TextView currentTextView, bool entered)
		{
			// Views are compared as references. A view that is not one of the six gauges sets no
			// flag.
			if (currentTextView.Equals(txtGaugeStart1))
			{
				Axon.EnteredStartGauge1 = entered;
			}
			else if (currentTextView.Equals(txtGaugeStart2))
			{
				Axon.EnteredStartGauge2 = entered;
			}
			else if (currentTextView.Equals(txtGaugeStart3))
			{
				Axon.EnteredStartGauge3 = entered;
			}
			else if (currentTextView.Equals(txtGaugeFinal1))
			{
				Axon.EnteredFinalGauge1 = entered;
			}
			else if (currentTextView.Equals(txtGaugeFinal2))
			{
				Axon.EnteredFinalGauge2 = entered;
			}
			else if (currentTextView.Equals(txtGaugeFinal3))
			{
				Axon.EnteredFinalGauge3 = entered;
			}
		}

		private void SetGaugeTotal()
		{
			int sg1 = txtGaugeStart1.Text.ToInt();
			int sg2 = txtGaugeStart2.Text.ToInt();
			int sg3 = txtGaugeStart3.Text.ToInt();
			int fg1 = txtGaugeFinal1.Text.ToInt();
			int fg2 = txtGaugeFinal2.Text.ToInt();
			int fg3 = txtGaugeFinal3.Text.ToInt();

			if (fg1 > sg1)
			{
				Toast.MakeText(this, "Invalid entry for Gauge 1.  Final Gauge must be less than Start Gauge!", ToastLength.Long).Show();
			}
			if (fg2 > sg2)
			{
				Toast.MakeText(this, "Invalid entry for Gauge 2.  Final Gauge must be less than Start Gauge!", ToastLength.Long).Show();
			}
			if (fg3 > sg3)
			{
				Toast.MakeText(this, "Invalid entry for Gauge 3.  Final Gauge must be less than Start Gauge!", ToastLength.Long).Show();
			}

			// Total = starts minus finals, e.g. starts 120, 80, 0 and finals 20, 30, 0 give 200 -
			// 50 = 150. The toasts above only warn, so the total can come out negative.
			txtGaugeTotal.Text = ((sg1 + sg2 + sg3) - (fg1 + fg2 + fg3)).ToString();
		}

		private bool ValidateGaugeInput()
		{
			bool ok = true;

			// The entered flags are only ever set to true on this page, by OnActivityResult. A
			// start or final value counts as given only when it was entered and, where checked, is
			// non-zero.
			if (chkNoLoad.Checked)
			{
				if (!Axon.EnteredStartGauge1)
				{
					Toast.MakeText(this, "Please enter a START gauge value.", ToastLength.Long).Show();
					ok = false;
				}
			}
			else
			{

				// The start and final values of each gauge must be given together. A lone non-zero
				// final or a lone non-zero start blocks the action.
				if (!Axon.EnteredStartGauge1 && Axon.EnteredFinalGauge1 && txtGaugeFinal1.Text.ToInt() != 0)
				{
					Toast.MakeText(this, "Please enter a START gauge value, or clear the final gauge value, for Gauge 1.", ToastLength.Long).Show();
					ok = false;
				}
				if (Axon.EnteredStartGauge1 && txtGaugeStart1.Text.ToInt() != 0 && !Axon.EnteredFinalGauge1)
				{
					Toast.MakeText(this, "Please enter a FINAL gauge value, or clear the start gauge value, for Gauge 1.", ToastLength.Long).Show();
					ok = false;
				}

				if (!Axon.EnteredStartGauge2 && Axon.EnteredFinalGauge2 && txtGaugeFinal2.Text.ToInt() != 0)
				{
					Toast.MakeText(this, "Please enter a START gauge value, or clear the final gauge value, for Gauge 2.", ToastLength.Long).Show();
					ok = false;
				}
				if (Axon.EnteredStartGauge2 && txtGaugeStart2.Text.ToInt() != 0 && !Axon.EnteredFinalGauge2)
				{
					Toast.MakeText(this, "Please enter a FINAL gauge value, or clear the start gauge value, for Gauge 2.", ToastLength.Long).Show();
					ok = false;
				}

				if (!Axon.EnteredStartGauge3 && Axon.EnteredFinalGauge3 && txtGaugeFinal3.Text.ToInt() != 0)
				{
					Toast.MakeText(this, "Please enter a START gauge value, or clear the final gauge value, for Gauge 3.", ToastLength.Long).Show();
					ok = false;
				}
				if (Axon.EnteredStartGauge3 && txtGaugeStart3.Text.ToInt() != 0 && !Axon.EnteredFinalGauge3)
				{
					Toast.MakeText(this, "Please enter a FINAL gauge value, or clear the start gauge value, for Gauge 3.", ToastLength.Long).Show();
					ok = false;
				}
			}

			return ok;
		}
		private bool ValidateForm()
		{
			// Validation reads the transaction rather than the controls, so the current screen
			// state is copied in first. As a result, every ValidateForm call also saves the form.
			SetAxonData();
			// Continue stays disabled until a ticket has been printed. A positive gauge total is
			// also required unless No Load is checked. Each spinner must be past its placeholder
			// at index 0, and the temperature must be above 0.
			bool ok = Axon.TicketPrinted && (Axon.Data.Transaction.GaugeTotal > 0 || chkNoLoad.Checked) &&
				(spnHazard.SelectedItemPosition > 0 && spnControl.SelectedItemPosition > 0 && spnUN.SelectedItemPosition > 0) && Axon.Data.Transaction.Temperature > 0;

			if (ok)
			{
				// With No Load, only start gauge 1 must be positive, and the start/final order of
				// gauge 1 is not checked. Gauges 2 and 3 must still have start at least final.
				if (chkNoLoad.Checked)
				{
					ok = Axon.Data.Transaction.GaugeStart1 > 0;
				}
				else
				{
					if (Axon.Data.Transaction.GaugeStart1 < Axon.Data.Transaction.GaugeFinal1)
					{
						ok = false;
					}
				}

				if (Axon.Data.Transaction.GaugeStart2 < Axon.Data.Transaction.GaugeFinal2)
				{
					ok = false;
				}

				if (Axon.Data.Transaction.GaugeStart3 < Axon.Data.Transaction.GaugeFinal3)
				{
					ok = false;
				}

				if (!btnWater.Checked && !btnOil.Checked)
				{
					ok = false;
				}
				if (!btnPackingGroup1.Checked && !btnPackingGroup2.Checked && !btnPackingGroup3.Checked)
				{
					ok = false;
				}
			}

			btnContinue.Enabled = ok;
			return ok;
		}
	}

	/// <summary>
	/// Spinner adapter over a list shared with the activity. Changes to that list show up on the
	/// next Count or GetView.
	/// </summary>
	public class AxonSpinnerAdapter : BaseAdapter<string>
	{
		private Activity activity;
		private List<string> items;

		public AxonSpinnerAdapter(Activity activity, List<string> items)
		{
			this.activity = activity;
			this.items = items;
		}

		public override string this[int position]
		{
			get
			{
				return items[position];
			}
		}

		public override int Count
		{
			get
			{
				return items.Count;
			}
		}

		public override long GetItemId(int position)
		{
			// The position doubles as the id. The activity reads selections by
			// SelectedItemPosition.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// convertView is reused when given. Otherwise a new item view is inflated with no
			// parent.
			var view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.AxonInputPage1SpinnerItem, null);
			view.FindViewById<TextView>(Resource.Id.AxonInputTxtSpinItem).Text = items[position];
			return view;
		}
	}
}
