/*
 * Runs the fuel delivery screen for the current stop's invoice. It records a delivered quantity
 * and a tank's ending fill percentage, or a cylinder quantity when cylinders are filled, and
 * returns them to the caller as intent extras. OnCreate chooses one of several setups from the
 * MeterTransfer setting and from any existing detail named by the "GUID" extra. Meter reads and
 * preset entry run in separate activities, and their results come back through OnActivityResult.
 * CalculateBeginningPercentage keeps the beginning percentage label in step with the capacity,
 * quantity and ending fields. Save checks the inputs, packs the extras and finishes the activity.
 */
namespace SelviZa.Presentation
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using SelviZa.BusinessLayer;
  using SelviZa.Common.BusinessLayer;
  using SelviZa.Common.DataLayer.Data;
  using SelviZa.Common.DataLayer.Utility;
  using SelviZa.Common.Utilities;
  using SelviZa.Data.Enum;

  using Android.App;
  using Android.Content;
  using Android.OS;
  using Android.Runtime;
  using Android.Views;
  using Android.Widget;
  using Android.Views.InputMethods;
  using SelviZa.Common.BusinessLayer.Interface;
  using ProductAdapater = SelviZa.Presentation.ProductAdapter;

  [Activity(Label = "@string/FuelCapacityActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  [MangoMobileActivity(TitleResourceId = Resource.String.ButtonFuelCapacity)]
  public class FuelCapacityActivity : MangoMobileActivity
  {
    /// <summary>
    /// The meter-read request code is the layout resource id. OnActivityResult tells meter results
    /// apart from preset results by this value, because the presets use button ids as their request
    /// codes.
    /// </summary>
    private const int MeterTransferRequestCode = Resource.Layout.MeterTransfer;

    public TextView lblBeginningPercentage { get; set; }

    /// <summary>
    /// Set from the meter result's "DateTime" extra.
    /// </summary>
    private string meterDateTime = "";

    private EditText txtCapacity;
    private EditText txtQuantity;
    private TextView lblBeginningPercentageValue;
    private TextView lblPresets;
    private EditText txtEndingPercentage;

    private Spinner spnProduct;
    private List<Product> meterProducts;
    private List<Product> cylinderProducts;

    private ImageButton btnContinue;
    private ImageButton btnPresetPayment;
    private Button btnReadMeter;
    private Button btnPumpOut;
    private Button btnPresetGallons;

    /// <summary>
    /// Meter start and end values from a prior detail or a meter read. Save overwrites them from
    /// the typed quantity while the read button is still enabled.
    /// </summary>
    private decimal meterBeginningQuantity;
    private decimal meterEndingQuantity;
    /// <summary>
    /// A non-zero sale number means a meter sale already exists for the line. It is sent back as
    /// "SalesNumber".
    /// </summary>
    private int meterSaleNumber;
    private bool meterMultipleDeliveries;
    /// <summary>
    /// Gallons preset that is passed to the LCRIIDirect read screen. It is set from gallons input,
    /// from a payment converted by CalculatePresetGallons, from contract gallons, or from a stored
    /// quantity that has no sale number yet.
    /// </summary>
    private decimal presetQuantity;
    private Spinner spnCylinderProduct;
    private EditText txtCylinderQuantity;
    private RadioButton optFill;
    private RadioButton optCylinder;
    /// <summary>
    /// True while delivered quantities are held as negative values. It is toggled by the pump-out
    /// button and cleared when cylinder mode is chosen.
    /// </summary>
    private bool pumpOut;
    /// <summary>
    /// Stays null until Save parses the cylinder text in cylinder mode.
    /// </summary>
    private decimal? cylinderQuantity = null;
    /// <summary>
    /// Kept because the quantity field's filter is applied again when the selected product's
    /// QuantityDecimals or the pump-out state changes.
    /// </summary>
    private SetInputFilter inputFilter;

    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      // Set our view from the layout resource
      SetContentView(Resource.Layout.FuelCapacityActivity);

      // Initialize variables
      this.txtCapacity = FindViewById<EditText>(Resource.Id.txtCapacity);
      this.txtQuantity = FindViewById<EditText>(Resource.Id.txtQuantity);
      this.lblBeginningPercentageValue = FindViewById<TextView>(Resource.Id.lblBeginningPercentageValue);
      this.txtEndingPercentage = FindViewById<EditText>(Resource.Id.txtEndingPercentage);

      this.spnProduct = FindViewById<Spinner>(Resource.Id.spnProduct);

      this.btnPresetGallons = FindViewById<Button>(Resource.Id.btnPresetGallons);
      btnPresetGallons.Click += btnPresetGallons_Click;

      this.btnPresetPayment = FindViewById<ImageButton>(Resource.Id.btnPresetPayment);
      btnPresetPayment.Click += btnPresetPayment_Click;

      // The preset buttons and label are shown only for LCRIIDirect meter transfer.
      this.btnPresetGallons.Visibility = DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect ? ViewStates.Visible : ViewStates.Invisible;
      this.btnPresetPayment.Visibility = DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect ? ViewStates.Visible : ViewStates.Invisible;

      this.lblPresets = FindViewById<TextView>(Resource.Id.lblPresets);
      this.lblPresets.Visibility = DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect ? ViewStates.Visible : ViewStates.Invisible;

      this.optFill = FindViewById<RadioButton>(Resource.Id.optFill);
      // Fill mode is the default. Checking the cylinder option triggers LoadScreen, which switches
      // which layout sections are visible.
      this.optFill.Checked = true;
      this.optCylinder = FindViewById<RadioButton>(Resource.Id.optPayment);
      optCylinder.CheckedChange += optCylinder_CheckedChange;

      // The fill/cylinder choice is shown only when the settings allow filling cylinders from the
      // meter and the stop has a cylinder product among its default products.
      if (!(DataAccess.HandheldClassSettings.AllowFillCylindersFromLCR && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DefaultProducts.Any(d => d.Product.ProductClass.CylinderProduct)))
      {
        FindViewById<RadioGroup>(Resource.Id.opgFillType).Visibility = ViewStates.Invisible;
      }

      this.spnCylinderProduct = FindViewById<Spinner>(Resource.Id.spnCylinderProduct);
      this.txtCylinderQuantity = FindViewById<EditText>(Resource.Id.txtCylinderQuantity);

      this.btnReadMeter = FindViewById<Button>(Resource.Id.btnReadMeter);
      // The read button starts enabled. It is disabled once a meter sale exists for the line.
      this.btnReadMeter.Enabled = true;
      this.btnPumpOut = FindViewById<Button>(Resource.Id.btnPump);
      // The pump-out button is shown only in the branch below that allows a fresh meter read on an
      // existing line.
      this.btnPumpOut.Visibility = ViewStates.Gone;

      this.btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
      btnContinue.Click += btnContinue_Click;

      // A non-empty GUID names an existing line on the current stop to edit. Otherwise the screen
      // is set up for a new line.
      string guid = Intent.GetStringExtra("GUID");
      TransactionInvoiceDetail detail = null;
      decimal quantity = 0;
      Bluetooth.BluetoothSettings bluetoothSettings = null;

      if (guid != null && guid.Length > 0)
      {
        // Find current detail
        detail = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.Where(data => data.GUID.ToString().Equals(guid)).FirstOrDefault();
        if (detail != null)
        {
          // The product of an existing line cannot be changed.
          spnProduct.Enabled = false;

          // If we need to do meter readings
          if (DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.None && DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.None && DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.Manual)
          {
            // If a preset has been set and it is for gallons and not having gallons preset.
            if (detail.Quantity > 0 && !QuickEntryInvoice.Instance.SetGallonsPreset)
            {
              meterSaleNumber = detail.MeterSalesNumber;
              meterEndingQuantity = detail.MeterEnd;
              meterBeginningQuantity = detail.MeterStart;
              meterMultipleDeliveries = detail.MeterMultipleDeliveries;

              // If no meter sales number then preset hasn't been set for this meter transfer yet.
              if (detail.MeterSalesNumber == 0)
              {
                this.btnReadMeter.Enabled = true;
                this.btnReadMeter.Click += btnReadMeter_Click;

                this.btnPresetGallons.Enabled = true;
                this.btnPresetPayment.Enabled = true;

                if (detail.CylinderTransaction)
                {
                  optCylinder.Checked = true;
                  quantity = detail.Quantity;
                }
                else if (detail.MeterInput)
                {
                  quantity = detail.Quantity;
                }
                else
                {
                  presetQuantity = detail.Quantity;
                }

                // Formats the preset to one decimal place, so 12.34 shows as 12.3.
                lblPresets.Text = String.Format(GetString(Resource.String.FuelCapacityPresetQuantityRequestLabel), presetQuantity.ToString("N1"));

                // If Black Box, or Direct and using CL2 then add the long click to clear the buffer
                if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIBlackbox || (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect && DataAccess.HandheldClassSettings.UseLCRIIDirectPrinter && Bluetooth.Load(Bluetooth.DeviceType.MeterPrinter, ref bluetoothSettings)))
                {
                  this.btnReadMeter.LongClick += btnReadMeter_LongClick;
                }
              }
              else
              {
                // Preset has been set so we can only update quantities.
                quantity = detail.Quantity;

                this.txtQuantity.Enabled = false;
                this.txtQuantity.Focusable = false;

                this.btnReadMeter.Enabled = false;

                this.optCylinder.Enabled = false;
                this.optFill.Enabled = false;
                this.optCylinder.Checked = detail.CylinderTransaction;
              }
            }
            else
            {
              // No quantity, or a gallons preset is in force. The line may be read fresh and
              // pumped out, but manual presets are blocked while the contract gallons preset
              // applies.
              this.btnReadMeter.Enabled = true;
              this.btnReadMeter.Click += btnReadMeter_Click;

              this.btnPresetGallons.Enabled = !QuickEntryInvoice.Instance.SetGallonsPreset;
              this.btnPresetPayment.Enabled = !QuickEntryInvoice.Instance.SetGallonsPreset;

              this.btnPumpOut.Enabled = true;
              this.btnPumpOut.Click += BtnPumpOut_Click;
              this.btnPumpOut.Visibility = ViewStates.Visible;

              if (QuickEntryInvoice.Instance.SetGallonsPreset)
              {
                // With a gallons preset, the preset is the contract's available gallons.
                presetQuantity = QuickEntryInvoice.Instance.CustomerInvoice.ContractGallonsAvailable;

                lblPresets.Text = String.Format(GetString(Resource.String.FuelCapacityPresetQuantityRequestLabel), presetQuantity.ToString("N1"));
              }

              // If Black Box, or Direct and using CL2 then add the long click to clear the buffer
              if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIBlackbox || (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect && DataAccess.HandheldClassSettings.UseLCRIIDirectPrinter && Bluetooth.Load(Bluetooth.DeviceType.MeterPrinter, ref bluetoothSettings)))
              {
                this.btnReadMeter.LongClick += btnReadMeter_LongClick;
              }
            }
          }
        }
      }
      else
      {
        // Without a GUID, the first line on the stop with a non-zero ending reading seeds the
        // percentage fields below. The product spinner stays enabled.
        detail = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.Where(data => data.EndingReadings > 0).FirstOrDefault();

        // A new line's delivery is read from the meter when one is used.
        if (DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.None && DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.Manual)
        {
          this.btnReadMeter.Enabled = true;
          this.btnReadMeter.Click += btnReadMeter_Click;
        }
      }

      // If we have any customer equipment.
      int capacity = 0;
      // Adds up the capacity of every customer equipment record found in the database and joins
      // their serial numbers with ", ". Records that are not found are skipped. For example, tanks
      // of 250 and 500 give a capacity of 750.
      if (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment != null &&
        QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.Count > 0)
      {
        string serialNumber = "";
        bool first = true;

        foreach (CustomerEquipmentListItem customerEquipment in QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment)
        {
          Equipment equipment = DataAccess.Database.Find<Equipment>(customerEquipment.EquipmentID);
          if (equipment != null)
          {
            capacity += equipment.Capacity;

            if (!first)
            {
              serialNumber += ", ";
            }

            serialNumber += equipment.SerialNumber;
            first = false;
          }
        }

        FindViewById<TextView>(Resource.Id.lblEquipment).Text = String.Format(GetString(Resource.String.FuelCapacitySerialNumbersLabel), serialNumber);
      }
      else
      {
        FindViewById<TextView>(Resource.Id.lblEquipment).Text = "No Equipment";
      }

      // If using gallons multiplier
      if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.Manual && DataAccess.HandheldClassSettings.UseGallonsMultiplier)
      {
        FindViewById<TextView>(Resource.Id.lblMultiplier).Text = String.Format(GetString(Resource.String.FuelCapacityMultiplierLabel), DataAccess.HandheldClassSettings.GallonsMultiplier);
      }
      else
      {
        FindViewById<TextView>(Resource.Id.lblMultiplier).Visibility = ViewStates.Gone;
      }

      // Tank capacity text field
      this.txtCapacity.Text = capacity.ToString();
      this.txtCapacity.SetSelectAllOnFocus(true);
      new SetInputFilter().Numeric(this.txtCapacity, 5, 0, false);

      this.txtCylinderQuantity.SetSelectAllOnFocus(true);
      // The cylinder field shares the quantity field's focus handler, so leaving it also reworks
      // txtQuantity's sign and the beginning percentage.
      this.txtCylinderQuantity.FocusChange += this.txtQuantity_FocusChange;
      new SetInputFilter().Numeric(this.txtCylinderQuantity, 7, 0, false);

      txtQuantity.SetSelectAllOnFocus(true);
      txtQuantity.FocusChange += this.txtQuantity_FocusChange;
      inputFilter = new SetInputFilter();
      inputFilter.Numeric(this.txtQuantity, 7, 2, false);

      this.txtEndingPercentage.SetImeActionLabel("Save", ImeAction.Done);
      // The keyboard's Done action on the ending percentage recalculates the beginning percentage
      // and then saves.
      txtEndingPercentage.EditorAction += txtEndingPercentage_EditorAction;
      this.txtEndingPercentage.SetSelectAllOnFocus(true);
      this.txtEndingPercentage.FocusChange += this.txtEndingPercentage_FocusChange;
      new SetInputFilter().Numeric(this.txtEndingPercentage, 3, 0, false);

      // Get a list of products. Only show meter transfer enabled products.
      this.meterProducts = DataAccess.Database.Query<Product>("select Product.* from Product, ProductClass where Product.ProductClassID = ProductClass.ID and ProductClass.DirectMeterTransfer = 1 order by Code").ToList();
      this.spnProduct.Adapter = new ProductAdapater(this, this.meterProducts);

      // Get a list of cylinder products.
      this.cylinderProducts = (from d in QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DefaultProducts where d.Product.ProductClass.CylinderProduct select d.Product).ToList();
      this.spnCylinderProduct.Adapter = new ProductAdapater(this, this.cylinderProducts);

      // If null then adding product.
      if (detail == null)
      {
        // Defaults
        this.lblBeginningPercentageValue.Text = "0";
        this.txtQuantity.Text = "0";
        this.txtCylinderQuantity.Text = "0";
        // A new line starts with the configured default ending percentage.
        this.txtEndingPercentage.Text = DataAccess.HandheldClassSettings.DefaultEndingPercentage.ToString();
      }
      else
      {
        // Product we are changing.
        if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.Manual)
        {
          // In manual mode the stored quantity is always shown. In meter modes, quantity keeps
          // whatever the branches above set, and stays zero otherwise.
          quantity = detail.Quantity;
        }

        // Selections
        this.lblBeginningPercentageValue.Text = detail.BeginningReadings.ToString();
        this.txtQuantity.Text = quantity.ToString();
        // Shows the default ending percentage when the line has neither an ending reading nor a
        // meter sale.
        this.txtEndingPercentage.Text = detail.EndingReadings == 0 && detail.MeterSalesNumber == 0 ? DataAccess.HandheldClassSettings.DefaultEndingPercentage.ToString() : detail.EndingReadings.ToString();

        // Select correct product from spinner.
        int index = this.meterProducts.FindIndex(data => data.ID == detail.ProductID);
        if (index >= 0 && index < this.meterProducts.Count)
        {
          this.spnProduct.SetSelection(index, true);

          // Select input
          this.inputFilter.Numeric(this.txtQuantity, 7, this.meterProducts[this.spnProduct.SelectedItemPosition].QuantityDecimals, false);
        }

        if (optCylinder.Checked)
        {
          // The cylinder values are taken from the first line on the stop whose product is a
          // cylinder product. Zero is shown when there is no such line.
          var cylinderDetail = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Details.FirstOrDefault(d => d.Product.ProductClass.CylinderProduct);

          this.txtCylinderQuantity.Text = cylinderDetail?.Quantity.ToString() ?? "0";

          // Select correct product from spinner.
          index = this.cylinderProducts.FindIndex(data => data.ID == (cylinderDetail?.ProductID ?? 0));
          if (index >= 0 && index < this.cylinderProducts.Count)
          {
            this.spnCylinderProduct.SetSelection(index, true);

            // Select input
            this.inputFilter.Numeric(this.txtQuantity, 7, this.meterProducts[this.spnProduct.SelectedItemPosition].QuantityDecimals, false);
          }
        }
      }

      // Runs after all fields are filled, so the label reflects the loaded capacity, quantity and
      // ending percentage.
      CalculateBeginningPercentage();
    }

    private void BtnPumpOut_Click(object sender, EventArgs e)
    {
      // Toggles pump-out and flips the sign of the current quantity to match. For example, 20
      // becomes -20 when turning pump-out on, and -20 becomes 20 when turning it off. A zero stays
      // zero.
      this.pumpOut = !this.pumpOut;
      var quantity = this.txtQuantity.Text.ToDecimal();
      // The last argument passes the pump-out state to the filter along with the product's
      // decimals.
      this.inputFilter.Numeric(this.txtQuantity, 7, this.meterProducts[this.spnProduct.SelectedItemPosition].QuantityDecimals, this.pumpOut);

      if ((this.pumpOut && quantity > 0) || (!this.pumpOut && quantity < 0))
      {
        this.txtQuantity.Text = (quantity * -1).ToQuantityString(this.meterProducts[this.spnProduct.SelectedItemPosition]);
      }

      // Blue marks pump-out on and green marks it off.
      this.btnPumpOut.SetBackgroundDrawable(GetDrawable(this.pumpOut ? Resource.Drawable.button_blue : Resource.Drawable.button_green));
    }

    private void optCylinder_CheckedChange(object sender, RadioButton.CheckedChangeEventArgs e)
    {
      this.LoadScreen();
    }

    private void btnPresetGallons_Click(object sender, EventArgs e)
    {
      // If a product is selected.
      if (this.spnProduct.SelectedItemPosition >= 0)
      {
        // Open input screen.
        InputStringActivity.GetNumber(this, Resource.Id.btnPresetGallons, Resource.String.FuelCapacityPresetGallonsRequestLabel, 5, 1, false, "0.0", true);
      }
      else
      {
        // Presets need a selected product, because payment is converted to gallons using that
        // product's price and tax.
        new AlertDialog.Builder(this).SetTitle(Resource.String.Alert).SetMessage(Resource.String.FuelCapacityPresetSelectProduct).SetPositiveButton(Resource.String.Ok, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
      }
    }

    private void btnPresetPayment_Click(object sender, EventArgs e)
    {
      // If a product is selected.
      if (this.spnProduct.SelectedItemPosition >= 0)
      {
        // Open input screen.
        InputStringActivity.GetNumber(this, Resource.Id.btnPresetPayment, Resource.String.FuelCapacityPresetPaymentRequestLabel, 12, 2, false, "0.00", true);
      }
      else
      {
        new AlertDialog.Builder(this).SetTitle(Resource.String.Alert).SetMessage(Resource.String.FuelCapacityPresetSelectProduct).SetPositiveButton(Resource.String.Ok, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
      }
    }

    private void btnReadMeter_LongClick(object sender, View.LongClickEventArgs e)
    {
      new AlertDialog.Builder(this).SetTitle(Resource.String.AlertTitle).SetMessage(Resource.String.FuelCapacityBufferClearLabel).SetPositiveButton(Resource.String.FuelCapacityClearBuffer, (alertDialogSender, alertDialogEventArgs) =>
      {
        // Clearing the buffer runs in its own activity, and only after the user confirms.
        this.StartActivity(typeof(MeterClearBufferActivity));
      }).SetNegativeButton(Resource.String.Cancel, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
    }

    private void btnReadMeter_Click(object sender, EventArgs e)
    {
      // Only the LCRIIDirect reader receives the preset, passed as a double. Both readers return
      // under MeterTransferRequestCode.
      if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect)
      {
        Intent intent = new Intent(this, typeof(LCRIIActivity));
        intent.PutExtra("PresetQuantity", (double)this.presetQuantity);
        this.StartActivityForResult(intent, MeterTransferRequestCode);
      }
      else
      {
        this.StartActivityForResult(typeof(MeterTransferActivity), MeterTransferRequestCode);
      }
    }

    public override void OnBackPressed()
    {
      decimal quantity = 0;
      decimal.TryParse(this.txtQuantity.Text, out quantity);

      // Once a read or sale has locked the line, and a positive quantity exists, Back saves
      // through the continue button so the reading is not lost.
      if (!this.btnReadMeter.Enabled && quantity > 0)
      {
        this.btnContinue.PerformClick();
      }
      else
      {
        base.OnBackPressed();
      }
    }

    protected override void OnStart()
    {
      base.OnStart();

      // Hide the soft keyboard when using a meter
      if (DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.None && DataAccess.HandheldClassSettings.MeterTransfer != MeterTransferType.None)
      {
        Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        this.FindViewById<Button>(Resource.Id.btnReadMeter).RequestFocus();
      }
    }

    private void LoadScreen()
    {
      // Cylinder mode hides the percentage, preset and ending fields and shows the fill section.
      // Fill mode does the reverse.
      this.lblBeginningPercentageValue.Visibility = this.optCylinder.Checked ? ViewStates.Invisible : ViewStates.Visible;
      this.lblPresets.Visibility = this.optCylinder.Checked ? ViewStates.Invisible : ViewStates.Visible;
      this.txtEndingPercentage.Visibility = this.optCylinder.Checked ? ViewStates.Invisible : ViewStates.Visible;
      this.btnPresetPayment.Visibility = this.optCylinder.Checked ? ViewStates.Invisible : ViewStates.Visible;
      this.btnPresetGallons.Visibility = this.optCylinder.Checked ? ViewStates.Invisible : ViewStates.Visible;

      this.FindViewById<LinearLayout>(Resource.Id.llFill).Visibility = this.optCylinder.Checked ? ViewStates.Visible : ViewStates.Gone;
      this.FindViewById<LinearLayout>(Resource.Id.llCapacityBeginning).Visibility = this.optCylinder.Checked ? ViewStates.Gone : ViewStates.Visible;

      this.FindViewById<TextView>(Resource.Id.lblCapacityEnd).Visibility = this.optCylinder.Checked ? ViewStates.Invisible : ViewStates.Visible;
      this.FindViewById<TextView>(Resource.Id.lblCapacityBeginning).Visibility = this.optCylinder.Checked ? ViewStates.Invisible : ViewStates.Visible;

      if (this.optCylinder.Checked)
      {
        this.btnPumpOut.Visibility = ViewStates.Gone;
        // Cylinders cannot be pumped out, so pump-out is cleared. Any negative quantity already
        // typed keeps its sign until that field loses focus.
        this.pumpOut = false;
      }
      else
      {
        this.btnPumpOut.Visibility = ViewStates.Visible;
      }
    }

    protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
    {
      base.OnActivityResult(requestCode, resultCode, data);

      switch (requestCode)
      {
        case Resource.Id.btnPresetPayment:
          {
            // If some input.
            if (resultCode == Result.Ok)
            {
              // InputStringActivity returns the number as the "Input" string extra.
              decimal input = decimal.Parse(data.GetStringExtra("Input"));

              // If non-zero.
              if (input > 0)
              {
                // A positive preset locks the product spinner, since the preset was worked out for
                // that product. Zero or less clears the preset.
                spnProduct.Enabled = false;

                // Calculate gallons.
                presetQuantity = CalculatePresetGallons(this.meterProducts[this.spnProduct.SelectedItemPosition], input);

                lblPresets.Text = String.Format(GetString(Resource.String.FuelCapacityPresetQuantityRequestLabel), presetQuantity.ToString("N1"));
              }
              else
              {
                lblPresets.Text = GetString(Resource.String.FuelCapacityPresetNoQuantity);
                presetQuantity = 0;
              }
            }
          }

          break;
        case Resource.Id.btnPresetGallons:
          {
            // If some input.
            if (resultCode == Result.Ok)
            {
              decimal input = decimal.Parse(data.GetStringExtra("Input"));

              // If non-zero.
              if (input > 0)
              {
                spnProduct.Enabled = false;

                // Gallons input is used directly as the preset.
                presetQuantity = input;

                lblPresets.Text = String.Format(GetString(Resource.String.FuelCapacityPresetQuantityRequestLabel), presetQuantity.ToString("N1"));
              }
              else
              {
                lblPresets.Text = GetString(Resource.String.FuelCapacityPresetNoQuantity);
                presetQuantity = 0;
              }
            }
          }

          break;
        case MeterTransferRequestCode:
          {
            // If some input.
            if (resultCode == Result.Ok)
            {
              // Missing or unparsable extras leave these values at zero.
              decimal.TryParse(data.GetStringExtra("BeginningQuantity"), out meterBeginningQuantity);
              decimal.TryParse(data.GetStringExtra("EndingQuantity"), out meterEndingQuantity);
              meterDateTime = data.GetStringExtra("DateTime");

              decimal.TryParse(data.GetStringExtra("FuelQuantity"), out var quantity);
              // In pump-out mode the quantity always ends up zero or negative. For example, a
              // reading of 50 becomes -50, and a reading of -50 flips to 50 and back to -50.
              // Otherwise the reader's sign is kept.
              quantity *= this.pumpOut ? -1 : 1;

              if (this.pumpOut && quantity > 0)
              {
                quantity *= -1;
              }

              this.txtQuantity.Text = quantity.ToQuantityString(this.meterProducts[this.spnProduct.SelectedItemPosition]);

              // Sale number.
              meterSaleNumber = data.GetIntExtra("SaleNumber", 0);
              meterMultipleDeliveries = data.GetBooleanExtra("MultipleDeliveries", false);

              // Calculate beginning percentage.
              CalculateBeginningPercentage();

              // Prevent changes.
              this.txtQuantity.Enabled = false;

              // Prevent focusing on text box.
              this.txtQuantity.Focusable = false;

              // Prevent multiple reads.
              this.btnReadMeter.Enabled = false;
              // After a read, the line's type, quantity and presets are frozen, and with the read
              // button disabled Save keeps the meter start and end values.
              this.btnPumpOut.Visibility = ViewStates.Invisible;
              this.btnPresetGallons.Enabled = false;
              this.btnPresetPayment.Enabled = false;

              this.optCylinder.Enabled = false;
              this.optFill.Enabled = false;

              // Make sure to save it as a meter reading.
              QuickEntryInvoice.Instance.MeterReading = true;
            }
          }

          break;
      }
    }

    /// <summary>
    /// Calculate the gallons.
    /// </summary>
    private decimal CalculatePresetGallons(Product product, decimal amount)
    {
      // Find default product.
      var defaultProduct = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.DefaultProducts.Where(d => d.ProductID == this.meterProducts[this.spnProduct.SelectedItemPosition].ID).FirstOrDefault();

      // Get price.
      decimal price = Pricing.Price(defaultProduct, QuickEntryInvoice.Instance.CustomerInvoice.Customer, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop);

      // Get sales tax rate.
      decimal salesTaxRate = SalesTax.GetSalesTaxAuthorityTotalRate(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SalesTaxCode.ID, product.TaxCode[0] - 'A');

      if (price != 0)
      {
        // Divides the amount by the tax-inclusive unit price, rounded to four places, and
        // truncates to one decimal place. For example, 100 at a price of 2.50 with 8% tax is 100 /
        // 2.7 = 37.037, which floors to 37.0.
        return Math.Floor(amount / (Math.Round(price * (1 + salesTaxRate), 4, MidpointRounding.AwayFromZero)) * 10) / 10;
      }

      // A zero price gives a zero preset, which avoids dividing by zero.
      return 0;
    }

    private void txtEndingPercentage_FocusChange(object sender, View.FocusChangeEventArgs e)
    {
      // Recalculates only when the field loses focus, not on each keystroke.
      if (!e.HasFocus)
      {
        this.CalculateBeginningPercentage();
      }
    }

    private void txtQuantity_FocusChange(object sender, View.FocusChangeEventArgs e)
    {
      if (!e.HasFocus)
      {
        var quantity = this.txtQuantity.Text.ToDecimal();

        // Forces the quantity's sign to match pump-out when focus leaves, then recalculates.
        if ((this.pumpOut && quantity > 0) || (!this.pumpOut && quantity < 0))
        {
          this.txtQuantity.Text = (quantity * -1).ToQuantityString(this.meterProducts[this.spnProduct.SelectedItemPosition]);
        }

        this.CalculateBeginningPercentage();
      }
    }

    private void CalculateBeginningPercentage()
    {
      try
      {
        // Obtain values from texts.
        decimal endingPercentage = 0, capacity = 0, quantity = 0;
        // Unparsable fields count as zero.
        decimal.TryParse(this.txtEndingPercentage.Text, out endingPercentage);
        decimal.TryParse(this.txtCapacity.Text, out capacity);
        decimal.TryParse(this.txtQuantity.Text, out quantity);

        // Calculate quantity.
        decimal existingQuantity = (capacity * endingPercentage) / 100;

        // Find beginning quantity.
        decimal beginningQuantity = existingQuantity - quantity;

        int beginningPercentage = 0;
        if (capacity > 0)
        {
          try
          {
            // The cast truncates toward zero, so 250 of 500 gives 50, and 33.3% shows as 33. A
            // delivery larger than the ending fill gives a negative percentage.
            beginningPercentage = (int)((beginningQuantity / capacity) * 100);
          }
          catch
          {
            beginningPercentage = 0;
          }
        }

        // Update Label.
        lblBeginningPercentageValue.Text = beginningPercentage.ToString();
      }
      catch (Exception ex)
      {
        // Errors are shown briefly to the user and logged. The label keeps its previous value.
        Toast.MakeText(this, "Error CalBegPerc = " + ex.Message, ToastLength.Long).Show();
        ILogging _logging = Logging.SetupLogging();
        _logging.Error(LoggingType.GeneralError, "Error calculation beginning percentage in fuel capacity form!", ex, true);
      }
    }

    private void btnContinue_Click(object sender, EventArgs e)
    {
      this.Save();
    }

    private void txtEndingPercentage_EditorAction(object sender, TextView.EditorActionEventArgs e)
    {
      if (e.ActionId == ImeAction.Done)
      {
        this.CalculateBeginningPercentage();
        this.Save();
      }
    }

    private void Save()
    {
      decimal endingPercentage = 0;

      // Only zero out here if we're not doing a meter read.
      if (this.btnReadMeter.Enabled)
      {
        meterBeginningQuantity = 0;
        decimal.TryParse(this.txtQuantity.Text, out meterEndingQuantity);
      }

      // Grab the percentage, otherwise just assume it's zero.
      try
      {
        // The percentage is stored as a fraction here only for the zero check. The intent gets the
        // raw text converted to an integer.
        endingPercentage = Convert.ToDecimal(this.txtEndingPercentage.Text) / 100;
      }
      catch
      {
        endingPercentage = 0;
      }

      if (this.optCylinder.Checked)
      {
        // A cylinder text that does not parse leaves the earlier cylinder quantity unchanged.
        if (decimal.TryParse(this.txtCylinderQuantity.Text, out var temp))
        {
          cylinderQuantity = temp;
        }
      }

      // A zero ending percentage in fill mode, or a zero cylinder quantity in cylinder mode, shows
      // a message and does not finish, so the user stays on the screen.
      if (endingPercentage == 0 && this.optFill.Checked)
      {
        // If zero ending percentage, prompt user.
        new AlertDialog.Builder(this)
          .SetMessage(Resource.String.FuelCapacityEndingZero)
          .SetPositiveButton(Resource.String.Ok, (alertDialogSender, alertDialogEventArgs) => { })
          .Create().Show();
      }
      else if (cylinderQuantity == 0 && optCylinder.Checked)
      {
        // If zero cylinder quantity, prompt user.
        new AlertDialog.Builder(this)
          .SetMessage(Resource.String.FuelCapacityCylinderQuantity)
          .SetPositiveButton(Resource.String.Ok, (alertDialogSender, alertDialogEventArgs) => { })
          .Create().Show();
      }
      else
      {
        decimal quantity = 0;
        decimal.TryParse(this.txtQuantity.Text, out quantity);

        // Only modify the gallons here if we are able to edit it, because it must still be on the default number.
        if (this.txtQuantity.Enabled && DataAccess.HandheldClassSettings.UseGallonsMultiplier)
        {
          quantity *= DataAccess.HandheldClassSettings.GallonsMultiplier;
        }

        // All good! Set the resulting intent.
        Intent resultIntent = new Intent();
        // A product id of 0 is sent when nothing is selected.
        resultIntent.PutExtra("ProductId", this.spnProduct.SelectedItemPosition >= 0 ? this.meterProducts[this.spnProduct.SelectedItemPosition].ID : 0);
        // Convert.ToInt32 throws if the text is not a whole number. In cylinder mode the ending
        // capacity is sent as zero.
        resultIntent.PutExtra("CapacityEnd", optCylinder.Checked ? 0 : Convert.ToInt32(this.txtEndingPercentage.Text));
        resultIntent.PutExtra("CapacityBeginning", Convert.ToInt32(this.lblBeginningPercentageValue.Text));
        // Decimal values travel as strings, and the caller parses them back.
        resultIntent.PutExtra("QuantityBeginning", meterBeginningQuantity.ToString());
        resultIntent.PutExtra("QuantityEnding", meterEndingQuantity.ToString());
        resultIntent.PutExtra("Quantity", quantity.ToString());
        // Cylinder product and quantity are sent only in cylinder mode, and are zero otherwise.
        resultIntent.PutExtra("CylinderProductId", optCylinder.Checked && spnCylinderProduct.SelectedItemPosition >= 0 ? this.cylinderProducts[this.spnCylinderProduct.SelectedItemPosition].ID : 0);
        resultIntent.PutExtra("CylinderQuantity", optCylinder.Checked ? cylinderQuantity.GetValueOrDefault().ToString() : "0");
        resultIntent.PutExtra("MultipleDeliveries", meterMultipleDeliveries);

        resultIntent.PutExtra("SalesNumber", meterSaleNumber);

        // Returns the extras to the caller and closes the screen.
        SetResult(Result.Ok, resultIntent);
        Finish();
      }
    }
  }
}
