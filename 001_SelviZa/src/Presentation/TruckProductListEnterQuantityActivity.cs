/*
 * Asks for the count of one product in one bay and returns it to the bay screen that started it.
 * OnCreate reads the product and prefilled values from the extras and shows the starting quantity
 * only when it isn't zero. It also decides, from the settings and the load type, whether to ask
 * for the broken count. Save, or Done in the count box, checks the count and returns ProductID,
 * Quantity and DamagedQuantity with Result.Ok. Back returns Result.Canceled, so the caller saves
 * nothing.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Asks one count (and its broken count, where broken bottles are entered) of a product in a
    /// bay; an empty count is refused. Returns Quantity and DamagedQuantity, as doubles.
    /// </summary>
    [Activity(Label = "@string/TruckProductListEnterQuantityActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.TruckProductListEnterQuantityActivity)]
    public class TruckProductListEnterQuantityActivity : SelviZaActivity
    {
        private long productID;
        private EditText txtQuantity;
        private EditText txtDamagedQty;
        private bool broken;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.TruckProductListEnterQuantity);
            productID = Intent.GetLongExtra("ProductID", 0);
            // The product's display code, description and quantity decimals drive the labels and
            // input filters below.
            var product = DataAccess.Database.Find<Product>(productID);
            decimal starting = (decimal)Intent.GetDoubleExtra("StartingQuantity", 0);

            FindViewById<TextView>(Resource.Id.txtBayNumber).Text = string.Format(GetString(Resource.String.Bay_Number), Intent.GetIntExtra("BayNumber", 0));
            FindViewById<TextView>(Resource.Id.txtProduct).Text = "[" + product.DisplayCode + "] " + product.Description;
            var lblStartQty = FindViewById<TextView>(Resource.Id.lblStartQty);
            lblStartQty.Text = starting.ToQuantityString(product);
            lblStartQty.Visibility = starting == 0 ? ViewStates.Gone : ViewStates.Visible;

            txtQuantity = FindViewById<EditText>(Resource.Id.txtQuantity);
            // The format 0.## shows at most two decimals: 12.50 appears as 12.5 and 3 as 3.
            txtQuantity.Text = ((decimal)Intent.GetDoubleExtra("CurrentQty", 0)).ToString("0.##");
            // The allowed length grows with the product's quantity decimals, and the broken count
            // gets the same limits.
            new SetInputFilter().Numeric(txtQuantity, 5 + product.QuantityDecimals, product.QuantityDecimals);
            txtQuantity.SetImeActionLabel(Resources.GetString(Resource.String.OK), ImeAction.Done);
            txtQuantity.EditorAction += txtQuantity_EditorAction;

            txtDamagedQty = FindViewById<EditText>(Resource.Id.txtDamagedQty);
            txtDamagedQty.Text = ((decimal)Intent.GetDoubleExtra("CurrentDamagedQty", 0)).ToString("0.##");
            new SetInputFilter().Numeric(txtDamagedQty, 5 + product.QuantityDecimals, product.QuantityDecimals);
            // Broken counts are entered for the load types the verification screen shows them for.
            var truckLoadType = (TruckLoadType)Intent.GetIntExtra("TruckLoadType", 0);
            // Example: with broken bottles allowed, a Bay load shows the broken count and a
            // Morning load hides it. When it is hidden, its value is not read and 0 is returned.
            broken = DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles && (truckLoadType == TruckLoadType.Bay || truckLoadType == TruckLoadType.ProductLoad);
            FindViewById<LinearLayout>(Resource.Id.llBrokenQuantity).Visibility = broken ? ViewStates.Visible : ViewStates.Gone;

            FindViewById<ImageButton>(Resource.Id.btnSave).Click += btnSave_Click;
            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }

        private void txtQuantity_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                btnSave_Click(this, null);
                e.Handled = true;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            decimal quantity, damaged = 0;
            // An empty or unparsable count is refused with a message and the screen stays open; a
            // count of 0 is accepted and lets BayEntry.Save drop the row.
            if (!decimal.TryParse(txtQuantity.Text, out quantity))
            {
                Toast.MakeText(this, Resource.String.PleaseEnterAQuantity, ToastLength.Short).Show();
                return;
            }
            if (broken)
                decimal.TryParse(txtDamagedQty.Text, out damaged);
            var data = new Intent();
            data.PutExtra("ProductID", productID);
            data.PutExtra("Quantity", (double)quantity);
            data.PutExtra("DamagedQuantity", (double)damaged);
            SetResult(Result.Ok, data);
            Finish();
        }

        public override void OnBackPressed()
        {
            SetResult(Result.Canceled);
            Finish();
        }
    }
}
