/*
 * Shows a product whose truck-load verification for one bay failed, and lets the driver and the
 * checker each re-enter their counts after a password check. OnCreate reads the product, bay, load
 * type and optional reload ID from the intent, loads the matching TruckInventory row and fills the
 * labels. A tap on a driver or checker control first opens LoginActivity. When that returns Ok,
 * OnActivityResult opens the quantity entry screen, and its result is written back to the shared
 * truckInventory row, which is then saved or deleted. Continue ends the activity with Ok, and Back
 * ends it with Canceled.
 */
using System;
using Android.OS;
using Android.App;
using Android.Widget;
using Android.Views;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.Utilities;

using Android.Content;
using Android.Views.InputMethods;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/TruckLoadVerificationErrorActivity",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    [SelviZaActivity(TitleResourceId = Resource.String.TruckLoadVerification)]
    public class TruckLoadVerificationErrorActivity : SelviZaActivity
    {
        private long productID;
        private int bayNumber;
        private TruckLoadType truckLoadType;
        /// <summary>
        /// Stays null when the extra is missing or zero, and the lookup in OnCreate then compares
        /// the row's reload ID against null.
        /// </summary>
        private long? truckInventoryReloadID;

        private Product product;
        private TruckInventory truckInventory;

        private TextView lblDriverQuantity;
        private TextView lblCheckerQuantity;

        private TextView lblDriverBrokenQuantity;
        private TextView lblCheckerBrokenQuantity;

        private ImageButton btnContinue;

        /// <summary>
        /// Used only to judge, after each edit, whether the driver's and checker's counts agree
        /// well enough to enable Continue.
        /// </summary>
        private SelviZa.Common.BusinessLayer.Load load = new SelviZa.Common.BusinessLayer.Load();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Missing extras fall back to 0, so a caller that omits ProductID or BayNumber looks
            // up product 0 or bay 0.
            productID = Intent.GetLongExtra("ProductID", 0L);
            bayNumber = Intent.GetIntExtra("BayNumber", 0);
            truckLoadType = (TruckLoadType)Intent.GetIntExtra("TruckLoadType", 0);
            var id = Intent.GetLongExtra("TruckInventoryReloadID", 0);
            // Zero is read as "no reload", which keeps truckInventoryReloadID null rather than 0.
            if (id != 0) {
                truckInventoryReloadID = id;
            }

            SetContentView(SelviZa.Resource.Layout.TruckLoadVerificationError);

            // The caller must pass the IDs of an existing product and inventory row, because both
            // objects are used below without a null check.
            product = DataAccess.Database.Find<Product>(productID);

            // A row is identified by product, bay, load type and reload ID together, so the same
            // product can have separate rows for other bays or reloads.
            truckInventory = DataAccess.Database.Find<TruckInventory>(data => data.ProductID == productID
                && data.Bay == bayNumber && data.LoadType == truckLoadType && data.TruckInventoryReloadID == truckInventoryReloadID);

            FindViewById<TextView>(Resource.Id.txtBayNumber).Text = string.Format(GetString(Resource.String.Bay_Number), bayNumber);
            FindViewById<TextView>(Resource.Id.txtProduct).Text = "[" + product.DisplayCode + "] " + product.Description;

            // The checker can always edit, while the driver's plain quantity controls are wired
            // only further down, depending on MeterSaleNumber.
            FindViewById<TextView>(Resource.Id.btnCheckerQuantity).Click += btnCheckerQuantity_Click;

            var llDriverBroken = FindViewById<LinearLayout>(Resource.Id.llDriverBroken);
            var llCheckerBroken = FindViewById<LinearLayout>(Resource.Id.llCheckerBroken);
            lblDriverBrokenQuantity = FindViewById<TextView>(Resource.Id.lblDriverBrokenQuantity);
            // The broken labels are looked up even when their rows are hidden, because
            // OnActivityResult sets their text on every edit.
            lblCheckerBrokenQuantity = FindViewById<TextView>(Resource.Id.lblCheckerBrokenQuantity);

            // Broken-bottle counts are offered only when the handheld setting allows them and the
            // load type is Bay or ProductLoad. Otherwise both rows are made Invisible, which hides
            // them but keeps their space in the layout.
            if (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.AllowEntryOfBrokenBottles && (truckLoadType == TruckLoadType.Bay || truckLoadType == TruckLoadType.ProductLoad))
            {
                // The broken controls use the same handlers as the plain quantity, because the
                // entry screen returns both counts in one result.
                FindViewById<TextView>(Resource.Id.btnDriverQuantityBroken).Click += btnDriverQuantity_Click;
                FindViewById<TextView>(Resource.Id.btnCheckerQuantityBroken).Click += btnCheckerQuantity_Click;
                lblDriverBrokenQuantity.Text = truckInventory.BrokenQuantityDriver.ToQuantityString(product);
                lblDriverBrokenQuantity.Click += btnDriverQuantity_Click;
                lblCheckerBrokenQuantity.Text = truckInventory.BrokenQuantityChecker.ToQuantityString(product);
                lblCheckerBrokenQuantity.Click += btnCheckerQuantity_Click;
            }
            else
            {
                llDriverBroken.Visibility = ViewStates.Invisible;
                llCheckerBroken.Visibility = ViewStates.Invisible;
            }

            lblDriverQuantity = FindViewById<TextView>(Resource.Id.lblDriverQuantity);
            lblDriverQuantity.Text = truckInventory.QuantityDriver.ToQuantityString(product);

            // The driver may edit only when MeterSaleNumber is zero; otherwise the driver's button
            // and label are disabled. The broken-quantity controls wired above are not affected by
            // this check.
            if (truckInventory.MeterSaleNumber == 0)
            {
                FindViewById<TextView>(Resource.Id.btnDriverQuantity).Click += btnDriverQuantity_Click;
                lblDriverQuantity.Click += btnDriverQuantity_Click;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.btnDriverQuantity).Enabled = false;
                lblDriverQuantity.Enabled = false;
            }


            lblCheckerQuantity = FindViewById<TextView>(Resource.Id.lblCheckerQuantity);
            lblCheckerQuantity.Text = truckInventory.QuantityChecker.ToQuantityString(product);
            lblCheckerQuantity.Click += btnCheckerQuantity_Click;

            btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += btnContinue_Click;
            // Continue starts disabled and is enabled only after a returned count passes
            // VerifyValues in OnActivityResult.
            btnContinue.Enabled = false;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Ok tells the calling screen that the counts now verify. The edits have already been
            // saved as each one was entered.
            SetResult(Result.Ok);
            Finish();
        }

        public override void OnBackPressed()
        {
            // Back reports Canceled, but any counts already saved or deleted in OnActivityResult
            // stay in the database.
            SetResult(Result.Canceled);
            Finish();
        }

        private void btnDriverQuantity_Click(object sender, EventArgs e)
        {
            // The password check comes first. The request code is the driver password button's ID,
            // so OnActivityResult can tell whose login returned.
            var intent = new Intent(this, typeof(LoginActivity));
            intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Driver));
            StartActivityForResult(intent, Resource.Id.btnDriverPassword);
        }


        private void btnCheckerQuantity_Click(object sender, EventArgs e)
        {
            // Same two-step flow as for the driver, keyed by the checker password button's ID.
            var intent = new Intent(this, typeof(LoginActivity));
            intent.PutExtra("CheckPasswordType", Convert.ToInt32(EmployeeType.Checker));
            StartActivityForResult(intent, Resource.Id.btnCheckerPassword);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A canceled login or entry changes nothing and leaves Continue as it was.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case Resource.Id.btnDriverPassword:
                        // The second stage opens the entry screen with the driver's current
                        // counts. Decimals are passed as doubles because intent extras have no
                        // decimal type. The request code switches to the quantity button's ID so
                        // the result lands in the save case below.
                        var intentDriver = new Intent(this, typeof(TruckProductListEnterQuantityActivity));
                        intentDriver.PutExtra("ProductID", productID);
                        intentDriver.PutExtra("BayNumber", bayNumber);
                        intentDriver.PutExtra("CurrentQty", (double)truckInventory.QuantityDriver);
                        intentDriver.PutExtra("CurrentDamagedQty", (double)truckInventory.BrokenQuantityDriver);
                        intentDriver.PutExtra("EmployeeType", Convert.ToInt32(EmployeeType.Driver));
                        intentDriver.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
                        intentDriver.PutExtra("StartingQuantity", (double)truckInventory.QuantityStarting);
                        StartActivityForResult(intentDriver, Resource.Id.btnDriverQuantity);
                        break;
                    case Resource.Id.btnCheckerPassword:
                        var intentChecker = new Intent(this, typeof(TruckProductListEnterQuantityActivity));
                        intentChecker.PutExtra("ProductID", productID);
                        intentChecker.PutExtra("BayNumber", bayNumber);
                        intentChecker.PutExtra("CurrentQty", (double)truckInventory.QuantityChecker);
                        intentChecker.PutExtra("CurrentDamagedQty", (double)truckInventory.BrokenQuantityChecker);
                        intentChecker.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
                        intentChecker.PutExtra("StartingQuantity", (double)truckInventory.QuantityStarting);
                        intentChecker.PutExtra("EmployeeType", Convert.ToInt32(EmployeeType.Checker));
                        StartActivityForResult(intentChecker, Resource.Id.btnCheckerQuantity);
                        break;
                    case Resource.Id.btnDriverQuantity:
                        // The counts come back as doubles and are cast to decimal. If either extra
                        // is missing it reads as 0, which can lead to the delete branch below.
                        truckInventory.QuantityDriver = (decimal)data.GetDoubleExtra("Quantity", 0);
                        truckInventory.BrokenQuantityDriver = (decimal)data.GetDoubleExtra("DamagedQuantity", 0);

                        // When both of the driver's entries are zero and the checker's counts are
                        // also zero, the row is removed instead of saved. It is only deleted if it
                        // was already stored (ID > 0), and is then marked unsaved so that a later
                        // entry inserts it again. An unsaved row is not inserted here.
                        if (truckInventory.QuantityDriver == 0 && truckInventory.BrokenQuantityDriver == 0
                            && truckInventory.QuantityChecker == 0 && truckInventory.BrokenQuantityChecker == 0)
                        {
                            if (truckInventory.ID > 0)
                            {
                                DataAccess.Database.Delete(truckInventory);
                                truckInventory.ID = 0;
                            }
                        }
                        else
                        {
                            DataAccess.Database.SaveItem(truckInventory);
                        }
                        // VerifyValues is run again after every edit, so a later edit can disable
                        // Continue again.
                        btnContinue.Enabled = load.VerifyValues(truckInventory.QuantityChecker, truckInventory.QuantityDriver, truckInventory.BrokenQuantityChecker, truckInventory.BrokenQuantityDriver);
                        // The labels are refreshed from the row, so they show the values that were
                        // just stored.
                        lblDriverQuantity.Text = truckInventory.QuantityDriver.ToQuantityString(product);
                        lblDriverBrokenQuantity.Text = truckInventory.BrokenQuantityDriver.ToQuantityString(product);

                        break;
                    case Resource.Id.btnCheckerQuantity:
                        // This mirrors the driver case, updating only the checker's two counts on
                        // the shared row.
                        truckInventory.QuantityChecker = (decimal)data.GetDoubleExtra("Quantity", 0);
                        truckInventory.BrokenQuantityChecker = (decimal)data.GetDoubleExtra("DamagedQuantity", 0);

                        // Same zero rule for the checker. Both people's counts live on the same
                        // row, so it is only removed when the driver's counts are zero too.
                        if (truckInventory.QuantityChecker == 0 && truckInventory.BrokenQuantityChecker == 0
                            && truckInventory.QuantityDriver == 0 && truckInventory.BrokenQuantityDriver == 0)
                        {
                            if (truckInventory.ID > 0)
                            {
                                DataAccess.Database.Delete(truckInventory);
                                truckInventory.ID = 0;
                            }
                        }
                        else
                        {
                            DataAccess.Database.SaveItem(truckInventory);
                        }
                        // The same four-value check is used whichever person edited, with the
                        // checker's values passed first.
                        btnContinue.Enabled = load.VerifyValues(truckInventory.QuantityChecker, truckInventory.QuantityDriver, truckInventory.BrokenQuantityChecker, truckInventory.BrokenQuantityDriver);
                        lblCheckerQuantity.Text = truckInventory.QuantityChecker.ToQuantityString(product);
                        lblCheckerBrokenQuantity.Text = truckInventory.BrokenQuantityChecker.ToQuantityString(product);

                        break;

                }
            }
        }
    }
}
