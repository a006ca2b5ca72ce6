/*
 * Counts one bay of a truck load by product code. The typed or scanned code is looked up among the
 * products, and a match opens the quantity screen through BayEntry.EnterQuantity. When that screen
 * returns Result.Ok, BayEntry.Save writes the count and the code box is cleared for the next one.
 * Leaving, by the continue button or Back, reports Result.Ok to the caller.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    /// <summary>
    /// One bay of a truck load, product by product code (typed or scanned): each code found asks its
    /// count, kept as the product list screen keeps it.
    /// </summary>
    [Activity(Label = "@string/TruckProductCodeActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.TruckProductCodeActivity)]
    public class TruckProductCodeActivity : SelviZaActivity
    {
        private BayEntry bay;
        private EditText txtProductCode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.TruckProductCode);
            // BayEntry reads the bay, load type, reload and employee from the extras this screen
            // was started with, and is reused for every product.
            bay = new BayEntry(Intent);
            Title = string.Format(GetString(Resource.String.Bay_Number), bay.BayNumber);
            txtProductCode = FindViewById<EditText>(Resource.Id.txtProductCode);
            txtProductCode.SetImeActionLabel(Resources.GetString(Resource.String.OK), ImeAction.Done);
            txtProductCode.EditorAction += txtProductCode_EditorAction;
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) => OnBackPressed();
        }

        private void txtProductCode_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId != ImeAction.Done)
                return;
            e.Handled = true;
            string code = txtProductCode.Text.Trim();
            // A code matches the product's own code, its alternate code or its UPC; with several
            // matches, the first row returned is used.
            var product = DataAccess.Database.Table<Product>().Where(d => d.Code == code || d.AlternateProductCode == code || d.UPC == code).FirstOrDefault();
            if (product == null)
                Toast.MakeText(this, GetString(Resource.String.ProductNotFound) + ": " + code, ToastLength.Short).Show();
            else
                StartActivityForResult(bay.EnterQuantity(this, product.ID), Resource.Id.TruckProductListEnterQuantityActivity);
        }

        public override void OnBackPressed()
        {
            SetResult(Result.Ok);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == Resource.Id.TruckProductListEnterQuantityActivity && resultCode == Result.Ok)
            {
                bay.Save(data);
                // The box is cleared only after a saved count; a cancelled quantity screen leaves
                // the code in place for another try.
                txtProductCode.Text = "";
            }
        }
    }
}
