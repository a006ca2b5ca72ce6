/*
 * Edits one tank's sediment-and-water reading for the current stop: base product, water and
 * sediment levels, color tier, clarity, particulates, foreign liquids and quantity. The tank
 * number from the intent is the index into the current stop's SedimentAndWater list. If an entry
 * exists at that index its values prefill the form; otherwise save appends a new one. Save writes
 * every field into that shared entry and returns Ok so the tank list relabels its buttons. The
 * camera button opens the photo list for the same tank, and backing out of a never-saved tank
 * deletes its photos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using static SelviZa.BusinessLayer.InputFilters;
using SelviZa.Common.BusinessLayer;
using Java.Lang;
using SelviZa.Common.DataLayer.Data;
using Math = System.Math;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    [Activity (Label = "@string/SedimentAndWaterCaptureActivity", ScreenOrientation = ScreenOrientation.SensorPortrait)]
    public class SedimentAndWaterCaptureActivity : MangoMobileActivity
    {
        /// <summary>
        /// Zero-based tank index, equal to the reading's position in the current stop's
        /// SedimentAndWater list; the tank list enables buttons only up to the list's count, so it
        /// is at most one past the end.
        /// </summary>
        private int tank;

        private Spinner spnBaseTierProduct;
        private EditText txtWater;
        private Spinner spnColor;
        private Spinner spnClarity;
        private CheckBox chkParticulates;
        private CheckBox chkForeignLiquids;
        private EditText txtSediment;
        private EditText txtQuantity;

        /// <summary>
        /// Filtered copies of the invoice's default products holding only Code and Description; on
        /// save the spinner's selected position indexes this list.
        /// </summary>
        private List<DefaultProductListItem> baseTierProducts = new List<DefaultProductListItem>();
        private bool enableQuantity;
        public override void OnBackPressed()
        {
            // An index at or beyond the list's count means this tank was never saved, so the
            // photos taken for it are removed before leaving.
            if(this.tank >= QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater.Count)
            {
                string routeId = "";
                if (QuickEntryInvoice.Instance.ScheduledStop != null)
                    routeId = QuickEntryInvoice.Instance.ScheduledStop.RouteId;
                else
                    routeId = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.RouteId;

                // With the new customer wizard, the new-customer stop's photos are filed under the
                // new account number instead of a route id, so the lookup has to use the same key.
                if(QuickEntryNewCustomer.NewCustomer != null && DataAccess.HandheldClassSettings.UseNewCustomerWizard == true && QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID == DataAccess.HandheldClassSettings.NewCustomerStopID)
                    routeId = QuickEntryNewCustomer.NewCustomer.AccountNumber;

                // Photos are matched on note type, route key and tank number, then deleted one row
                // at a time.
                List<TransactionNote> photos = DataAccess.TransactionDatabase.Table<TransactionNote>().Where(data => data.Type == Data.Enum.NoteType.Photo && data.RouteId == routeId && data.Tank == this.tank).ToList();
                foreach (var photo in photos)
                    DataAccess.TransactionDatabase.Delete(photo);
            }

            base.OnBackPressed();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.SedimentAndWaterCaptureActivity);
            // Defaults to 0, the first tank, when no extra is passed.
            this.tank = this.Intent.GetIntExtra("TankNumber", 0);
            this.enableQuantity = this.Intent.GetBooleanExtra("EnableQuantity", false);
            // Appends the localized T string and the one-based tank number, so tank index 2 shows
            // as 3.
            this.Title = this.Title + this.GetString(Resource.String.T) + " " + (this.tank + 1).ToString();

            // product list box
            this.spnBaseTierProduct = this.FindViewById<Spinner>(Resource.Id.spnBaseTierProduct);
            this.txtWater = this.FindViewById<EditText>(Resource.Id.txtWater);
            this.spnColor = this.FindViewById<Spinner>(Resource.Id.spnColor);
            this.spnClarity = this.FindViewById<Spinner>(Resource.Id.spnClarity);
            this.chkParticulates = this.FindViewById<CheckBox>(Resource.Id.chkParticulates);
            this.chkForeignLiquids = this.FindViewById<CheckBox>(Resource.Id.chkForeignLiquids);
            this.txtSediment = this.FindViewById<EditText>(Resource.Id.txtSediment);
            this.txtQuantity = this.FindViewById<EditText>(Resource.Id.txtQuantity);
            // When quantity is off the field is still shown but disabled, and its text is still
            // read on save.
            this.txtQuantity.Enabled = this.enableQuantity;

            foreach (DefaultProductListItem q in QuickEntryInvoice.Instance.CustomerInvoice.AllDefaultProducts)
            {
                // Keeps only codes of up to three characters that parse to 100 through 199: "150"
                // is kept, "1500" fails the length check, and "AB1" fails to parse, becomes 0 and
                // is dropped.
                if (q.Code.Length < 4)
                {
                    int number;
                    if (!int.TryParse(q.Code, out number))
                        number = 0;

                    if (number >= 100 && number <= 199)
                        this.baseTierProducts.Add(new DefaultProductListItem
                        {
                            Code = q.Code,
                            Description = q.Description
                        });
                }
            }

            this.spnBaseTierProduct.Adapter = new SedimentAndWaterBaseTierProductAdapter(this, this.baseTierProducts);

            // color
            string[] color = new string[]{"Clear Tier 1", "Tier 2", "Tier 3", "Tier 4", "Tier 5"};
            // Color is stored as the selected position, so this order defines the stored values: 0
            // for "Clear Tier 1" through 4 for "Tier 5".
            this.spnColor.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, color);

            // clarity
            string[] clarity = new string[] { "Clear", "Cloudy", "Can't see thru"};
            // Clarity is also stored by position, from 0 for "Clear" to 2 for "Can't see thru".
            this.spnClarity.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, clarity);

            // numeric input filter
            this.txtWater.SetFilters(new Android.Text.IInputFilter[] { new InputFilterNumericMask(3, 0)});
            this.txtSediment.SetFilters(new Android.Text.IInputFilter[] { new InputFilterNumericMask(3, 0)});
            this.txtQuantity.SetFilters(new Android.Text.IInputFilter[] { new InputFilterNumericMask(5, 0)});

            // Prefills only when a saved reading exists for this tank; a new tank starts with
            // spinners on their first item and fields empty.
            if(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater.Count > this.tank)
            {
                // If the saved code is not among the filtered base products, the spinner keeps its
                // default selection.
                int index = this.baseTierProducts.FindIndex(find => find.Code == QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].ProductCode);
                if(index > -1)
                    this.spnBaseTierProduct.SetSelection(index);

                this.txtWater.Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].WaterLevel.ToString();
                // Color and clarity are restored by position, matching how btnSave_Click stores
                // them.
                this.spnColor.SetSelection(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Color);
                this.spnClarity.SetSelection(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Clarity);
                this.chkParticulates.Checked = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Particulates;
                this.chkForeignLiquids.Checked = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].ForeignLiquids;
                this.txtSediment.Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].SedimentLevel.ToString();
                this.txtQuantity.Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Quantity.ToString();
            }

            ImageButton cameraButton = this.FindViewById<ImageButton>(Resource.Id.btnCamera);
            cameraButton.Click += this.btnCamera_Click;

            ImageButton saveButton = this.FindViewById<ImageButton>(Resource.Id.btnSave);
            saveButton.Click += this.btnSave_Click;
        }

        private void btnCamera_Click(object sender, EventArgs e)
        {
            Android.Content.Intent gallery = new Android.Content.Intent(this, typeof(PhotoListActivity));
            gallery.PutExtra("TankNumber", this.tank);
            // Started without a result, so returning from the photo list leaves this form
            // unchanged.
            this.StartActivity(gallery);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The appended entry lands at index Count, which equals this.tank only when the tank
            // is the next one in order, as the tank list ensures by enabling buttons.
            if(this.tank >= QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater.Count)
            {
                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater.Add(new TransactionSedimentAndWater());
                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Tank = this.tank;
            }

            // SEDIMENT AND WATER ARRAY
            if (this.spnBaseTierProduct.SelectedItemPosition > -1)
                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].ProductCode = this.baseTierProducts[this.spnBaseTierProduct.SelectedItemPosition].Code;
            // Empty or non-numeric text makes Convert.ToInt32 throw, and the value is then stored
            // as 0; sediment and quantity below are handled the same way.
            try
            { QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].WaterLevel = Convert.ToInt32(this.txtWater.Text); }
            catch
            { QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].WaterLevel = 0; }
            // Spinner positions are stored as they are, so the arrays built in OnCreate give them
            // meaning.
            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Color = this.spnColor.SelectedItemPosition;
            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Clarity = this.spnClarity.SelectedItemPosition;
            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Particulates = this.chkParticulates.Checked;
            QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].ForeignLiquids = this.chkForeignLiquids.Checked;
            try
            { QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].SedimentLevel = Convert.ToInt32(this.txtSediment.Text);}
            catch
            { QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].SedimentLevel = 0;}
            try
            { QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Quantity = Convert.ToInt32(this.txtQuantity.Text);}
            catch
            { QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater[this.tank].Quantity = 0;}

            // Ok makes the tank list relabel its buttons from the updated entry.
            this.SetResult(Result.Ok, null);
            this.Finish();
        }
    }
}
