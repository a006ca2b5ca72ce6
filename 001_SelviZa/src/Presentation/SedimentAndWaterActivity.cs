/*
 * Shows up to six tank buttons summarising the current stop's sediment-and-water readings, opens
 * the capture screen for a tapped tank, and on continue turns each reading into an invoice detail
 * line. The readings live in the shared QuickEntryInvoice singleton's current stop, whose
 * SedimentAndWater list the capture screen appends to and edits. This activity reads that list to
 * label buttons and, on continue, to price and add products. The capture screen is started for a
 * result so that an Ok return can relabel the buttons.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/SedimentAndWaterActivity", ScreenOrientation = ScreenOrientation.SensorPortrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.TitleSedimentAndWater)]
    public class SedimentAndWaterActivity: MangoMobileActivity
    {
        /// <summary>
        /// Fixed at six buttons; each button's index doubles as its tank number through its Tag.
        /// </summary>
        private Button[] btnTank = new Button[6];
        /// <summary>
        /// A layout resource id reused only as the request code that OnActivityResult matches
        /// against.
        /// </summary>
        private const int RequestTakeSedimentAndWaterEntity = Resource.Layout.SedimentAndWaterCaptureActivity;
        /// <summary>
        /// Read from the launching intent and passed on unchanged to the capture screen, where it
        /// enables the quantity field.
        /// </summary>
        private bool enableQuantity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            this.SetContentView(Resource.Layout.SedimentAndWaterActivity);

            this.enableQuantity = this.Intent.GetBooleanExtra("EnableQuantity", false);

            this.btnTank[0] = this.FindViewById<Button>(Resource.Id.btnTank1);
            this.btnTank[1] = this.FindViewById<Button>(Resource.Id.btnTank2);
            this.btnTank[2] = this.FindViewById<Button>(Resource.Id.btnTank3);
            this.btnTank[3] = this.FindViewById<Button>(Resource.Id.btnTank4);
            this.btnTank[4] = this.FindViewById<Button>(Resource.Id.btnTank5);
            this.btnTank[5] = this.FindViewById<Button>(Resource.Id.btnTank6);

            ImageButton btn = this.FindViewById<ImageButton>(Resource.Id.btnContinue);
            btn.Click += this.btnContinue_Click;

            for (int i = 0; i < 6; i++)
            {
                this.btnTank[i].Click += this.btnTankClick;

                // The tag holds the zero-based index so btnTankClick can send it as TankNumber.
                this.btnTank[i].Tag = i;
            }

            SetTankButtons();
        }

        private void SetTankButtons()
        {
            // Buttons are labelled in list order, so list entry n labels button n; water 3,
            // sediment 1 and quantity 40 on the first entry read "Tank 1", "W: 3 S: 1", "Qty:  40"
            // on three lines.
            int tankCount = 0;
            foreach (TransactionSedimentAndWater sw in QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater)
            {
                this.btnTank[tankCount].Text = "Tank " + (tankCount + 1).ToString() + System.Environment.NewLine +
                    "W: " + sw.WaterLevel.ToString() + " S: " + sw.SedimentLevel.ToString() + System.Environment.NewLine +
                    "Qty:  " + sw.Quantity.ToString();

                tankCount++;
            }

            // Enables every filled tank plus the next empty one so tanks are captured in order;
            // with two saved readings, buttons 0 to 2 are enabled and 3 to 5 disabled.
            for (int i = 0; i < 6; i++)
                this.btnTank[i].Enabled = (i <= tankCount);

        }

        private void btnTankClick(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            if (btn != null)
            {
                Android.Content.Intent sedimentAndWaterCaptureIntent = new Android.Content.Intent(this, typeof(SedimentAndWaterCaptureActivity));
                // Convert.ToInt32 turns the boxed index stored in Tag during OnCreate back into
                // the tank number.
                sedimentAndWaterCaptureIntent.PutExtra("TankNumber", Convert.ToInt32(btn.Tag));
                sedimentAndWaterCaptureIntent.PutExtra("EnableQuantity", this.enableQuantity);
                this.StartActivityForResult(sedimentAndWaterCaptureIntent, RequestTakeSedimentAndWaterEntity);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only an Ok result from the capture screen refreshes the labels; a back press returns
            // no Ok, so the labels stay as they were.
            if (requestCode == RequestTakeSedimentAndWaterEntity)
            {
                if (resultCode == Result.Ok)
                {
                    SetTankButtons();
                }
            }
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            foreach (TransactionSedimentAndWater tswala in QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.SedimentAndWater)
            {
                // The product looked up is the reading's base product code joined to its tier for
                // the customer's master account, so code "150" at tier 3 gives "150-3".
                string tierProductCode = tswala.ProductCode + "-" + tswala.Tier(QuickEntryInvoice.Instance.CustomerInvoice.Customer.MasterAccountNumber).ToString();
                Product product = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<Product>(find => find.Code == tierProductCode);
                // Readings whose tiered code has no matching product are skipped and get no
                // invoice detail.
                if(product != null)
                {
                    tswala.TransactionInvoiceHeaderGUID = QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID;
                    tswala.MasterAccountNumber = QuickEntryInvoice.Instance.Customer.MasterAccountNumber;
                    // Price comes from the pricing rules for this customer, stop and tiered
                    // product at the reading's quantity; the GUID of the detail line returned by
                    // Add is then stored on the reading to link the two.
                    decimal price = SelviZa.Common.BusinessLayer.Pricing.Price(QuickEntryInvoice.Instance.Customer, QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop, product, null, Convert.ToDecimal(tswala.Quantity));
                    SelviZa.Common.DataLayer.Data.TransactionInvoiceDetail detail = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(product.ID, tswala.Quantity, price);
                    tswala.TransactionInvoiceDetailGUID = detail.GUID;
                }
            }

            // Ok tells the caller the readings have been turned into invoice lines.
            this.SetResult(Result.Ok, null);
            this.Finish();
        }
    }

}
