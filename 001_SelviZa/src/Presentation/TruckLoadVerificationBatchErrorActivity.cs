/*
 * Lets the checker confirm, batch by batch, how much of one product in one bay and load type was
 * counted. OnCreate loads the matching batch codes from the transaction database and shows the
 * required total. A tap stores the batch in editing and opens
 * TruckProductListEnterQuantityActivity with its current confirmed count. OnActivityResult saves
 * the returned count on that batch, and ShowBatches redraws the list, the entered total and
 * whether Continue is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// A product in a bay whose batch codes the checker has not all confirmed: tapping a batch asks
    /// the checker's count of it. Continue (Ok) once every batch's count matches; back is Canceled.
    /// </summary>
    [Activity(Label = "@string/TruckLoadVerificationBatchErrorActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.TruckLoadVerificationBatchErrorActivity)]
    public class TruckLoadVerificationBatchErrorActivity : SelviZaActivity
    {
        private long productID;
        private int bayNumber;
        private TruckLoadType truckLoadType;
        private List<TransactionInventoryBatchCode> batches;
        /// <summary>
        /// The batch whose count entry is open; set on tap and written on return.
        /// </summary>
        private TransactionInventoryBatchCode editing;
        private Product product;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ChooseProductionBatchNumberVerification);
            productID = Intent.GetLongExtra("ProductID", 0);
            bayNumber = Intent.GetIntExtra("BayNumber", 0);
            truckLoadType = (TruckLoadType)Intent.GetIntExtra("TruckLoadType", 0);
            product = DataAccess.Database.Find<Product>(productID);
            // Holds all batch codes of this product, bay and load type; the list order is the row
            // order, so a tap's position indexes it.
            batches = DataAccess.TransactionDatabase.Table<TransactionInventoryBatchCode>()
                .Where(d => d.ProductID == productID && d.Bay == bayNumber && d.LoadType == truckLoadType).ToList();

            FindViewById<TextView>(Resource.Id.txtBayNumber).Text = string.Format(GetString(Resource.String.Bay_Number), bayNumber);
            FindViewById<TextView>(Resource.Id.txtProduct).Text = "[" + product.DisplayCode + "] " + product.Description;
            // The required total comes from the caller's Quantity extra, not from the batches.
            FindViewById<TextView>(Resource.Id.txtTotalRequired).Text = ((decimal)Intent.GetDoubleExtra("Quantity", 0)).ToQuantityString(product);
            var lstBatchNumbers = FindViewById<ListView>(Resource.Id.lstBatchNumbers);
            lstBatchNumbers.ItemClick += (s, e) =>
            {
                editing = batches[e.Position];
                var intent = new Intent(this, typeof(TruckProductListEnterQuantityActivity));
                intent.PutExtra("ProductID", productID);
                intent.PutExtra("BayNumber", bayNumber);
                intent.PutExtra("CurrentQty", (double)editing.CheckerConfirmed);
                intent.PutExtra("EmployeeType", Convert.ToInt32(EmployeeType.Checker));
                intent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
                // StartingQuantity is passed through unchanged from this screen's own extras.
                intent.PutExtra("StartingQuantity", Intent.GetDoubleExtra("StartingQuantity", 0));
                StartActivityForResult(intent, Resource.Id.TruckProductListEnterQuantityActivity);
            };
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (s, e) =>
            {
                SetResult(Result.Ok);
                Finish();
            };
            ShowBatches();
        }

        private void ShowBatches()
        {
            // Each row reads code, expected quantity, then confirmed count, so a batch of 10 with
            // 4 confirmed shows both numbers separated by a slash.
            FindViewById<ListView>(Resource.Id.lstBatchNumbers).Adapter = new TextListAdapter<TransactionInventoryBatchCode>(this, batches,
                d => d.Code + "   " + d.Quantity.ToQuantityString(product) + " / " + d.CheckerConfirmed.ToQuantityString(product));
            FindViewById<TextView>(Resource.Id.txtTotalEntered).Text = batches.Sum(d => d.CheckerConfirmed).ToQuantityString(product);
            // Continue needs every batch to match exactly: 10/10 and 5/4 keep it off, while an
            // empty batch list enables it, since All is true on no items.
            FindViewById<ImageButton>(Resource.Id.btnContinue).Enabled = batches.All(d => d.Quantity == d.CheckerConfirmed);
        }

        public override void OnBackPressed()
        {
            SetResult(Result.Canceled);
            Finish();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only an Ok return for an open batch is saved, and the count goes straight to the
            // transaction database.
            if (requestCode == Resource.Id.TruckProductListEnterQuantityActivity && resultCode == Result.Ok && editing != null)
            {
                editing.CheckerConfirmed = (decimal)data.GetDoubleExtra("Quantity", 0);
                DataAccess.TransactionDatabase.Update(editing);
                ShowBatches();
            }
        }
    }
}
