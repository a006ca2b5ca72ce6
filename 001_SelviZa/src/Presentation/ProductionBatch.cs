/*
 * Provides two Android adapters and two activities for choosing or typing a production batch code.
 * ProductionBatchAdapter draws batch rows for a list, with a product header on the first row of
 * each product. AddProductionBatchActivity reads a product, batch number, quantity and load type
 * from its intent. It fills a spinner through InventoryBatchCodeAdapter and returns ProductID,
 * BatchNumber and Quantity extras with Result.Ok. InputProductionBatchActivity takes typed or
 * scanned text under the configured mask and returns it as the "Input" extra.
 */
using Android.App;
using Android.OS;
using Environment = System.Environment;
using Android.Content;
using Android.Content.PM;
using System.Collections.Generic;
using System.Linq;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Presentation;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;
using static Android.Widget.TextView;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using System;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Binds TransactionInventoryBatchCode rows to ListRow_ProductionBatchCode and can show a
    /// header for each product.
    /// </summary>
    public class ProductionBatchAdapter : BaseAdapter<TransactionInventoryBatchCode>
    {
        Activity activity;
        private bool showQuantity;
        List<TransactionInventoryBatchCode> batches = new List<TransactionInventoryBatchCode>();

        /// <summary>
        /// The list is kept by reference, not copied, so later changes the caller makes to it show
        /// up in the rows. showQuantity defaults to false, which hides the quantity column.
        /// </summary>
        public ProductionBatchAdapter(Activity activity, List<TransactionInventoryBatchCode> batches, bool showQuantity = false)
        {
            this.activity = activity;
            this.batches = batches;
            this.showQuantity = showQuantity;
        }

        public override TransactionInventoryBatchCode this[int position] { get { return batches[position]; } }

        public override int Count { get { return batches.Count; } }

        public override long GetItemId(int position)
        {
            return batches[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Android passes recycled rows back as convertView, and they keep the visibility and
            // text of their old position. Every branch below therefore sets visibility both ways.
            View v = convertView;
            if (v == null)
            {
                v = activity.LayoutInflater.Inflate(Resource.Layout.ListRow_ProductionBatchCode, parent, false);
            }

            // A product header is drawn only on the first row of each run of the same product
            // code, so later rows for the product take the else branch. The list is therefore
            // expected to be grouped by product code.
            // Rows with a blank product code never get a header.
            if (!string.IsNullOrWhiteSpace(batches[position].ProductCode) && (position == 0 || batches[position - 1].ProductCode != batches[position].ProductCode))
            {
                v.FindViewById<LinearLayout>(Resource.Id.productHeader).Visibility = ViewStates.Visible;
                v.FindViewById<LinearLayout>(Resource.Id.productHeaderAmounts).Visibility = ViewStates.Visible;

                // The header text comes from the related Product object, but grouping compares the
                // ProductCode string.
                v.FindViewById<TextView>(Resource.Id.inventoryForProduct).Text = batches[position].Product.Code + " - " + batches[position].Product.Description;
                v.FindViewById<TextView>(Resource.Id.loadedQty).Text = "Loaded Qty: " + batches[position].TotalQuantityLoaded.ToString();
                v.FindViewById<TextView>(Resource.Id.batchQty).Text = "Batch Qty: " + batches[position].TotalQuantityBatches.ToString();
            }
            else
            {
                v.FindViewById<LinearLayout>(Resource.Id.productHeader).Visibility = ViewStates.Gone;
                v.FindViewById<LinearLayout>(Resource.Id.productHeaderAmounts).Visibility = ViewStates.Gone;
            }

            v.FindViewById<TextView>(Resource.Id.code).Text = batches[position].Code;
            if (showQuantity)
            {
                v.FindViewById<TextView>(Resource.Id.quantity).Visibility = ViewStates.Visible;
                // "F2" gives two decimals, so a quantity of 3.5 shows as "3.50".
                v.FindViewById<TextView>(Resource.Id.quantity).Text = batches[position].Quantity.ToString("F2");                
            }
            else
            {
                v.FindViewById<TextView>(Resource.Id.quantity).Visibility = ViewStates.Gone;
            }

            return v;
        }
    }

    /// <summary>
    /// Feeds the batch spinner. Each closed item shows only the code, and each drop-down row shows
    /// the code, expiration and available quantity.
    /// </summary>
    class InventoryBatchCodeAdapter : BaseAdapter<InventoryBatchCode>
    {
        List<InventoryBatchCode> batchCodes;
        Activity activity;
        public InventoryBatchCodeAdapter(Activity activity, List<InventoryBatchCode> batchCodes)
        {
            this.activity = activity;
            this.batchCodes = batchCodes;
        }
        public override int Count => batchCodes.Count;
        /// <summary>
        /// GetItem returns the code's string form, not the entity. Callers that need the
        /// InventoryBatchCode use the indexer.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => batchCodes[position].ToString();
        public override long GetItemId(int position) => batchCodes.ElementAt(position).ID;
        /// <summary>
        /// An out-of-range position, such as -1 when nothing is selected, returns null instead of
        /// throwing.
        /// </summary>
        public override InventoryBatchCode this[int position]
        {
            get
            {
                if ((position < 0) || (position >= batchCodes.Count))
                { return null; }
                else
                { return batchCodes[position]; }
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.ListRow_BatchCode, null);
            // Only the first drop-down row shows the heading row, so it works as a single column
            // header above the list. The else branch clears it on recycled views.
            v.FindViewById<LinearLayout>(Resource.Id.headingRow).Visibility = position == 0 ? ViewStates.Visible : ViewStates.Gone;
            v.FindViewById<TextView>(Resource.Id.code).Text = batchCodes[position].Code;
            // Expiration shows as a two-digit month, a slash, then the third and fourth characters
            // of the year, so month 7 shows as "07". A missing date shows as an empty string.
            v.FindViewById<TextView>(Resource.Id.expdate).Text = batchCodes[position].ExpirationDate.HasValue ? batchCodes[position].ExpirationDate.Value.Month.ToString().PadLeft(2, '0') + "/" + batchCodes[position].ExpirationDate.Value.Year.ToString().Substring(2, 2) : "";
            v.FindViewById<TextView>(Resource.Id.available).Text = batchCodes[position].QuantityAvailable.ToString();
            // The drop-down row is made at least twice as wide as the spinner so the extra columns
            // fit.
            v.SetMinimumWidth(Convert.ToInt32(parent.Width * 2));
            return v;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.SpinnerItem_BatchCode, null);
            v.FindViewById<TextView>(Resource.Id.code).Text = batchCodes[position].Code;
            return v;
        }

    }

    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "@string/AddProductionBatchActivity")]
    [SelviZaActivityAttribute(TitleResourceId = Resource.String.AddProductionBatchActivity)]
    public class AddProductionBatchActivity : SelviZaActivity
    {
        private Spinner spnBatchNumber;
        private TextView lblProduct;
        TruckLoadType loadType;
        private EditText txtQuantity;
        /// <summary>
        /// Zero until OnCreate reads the "ProductID" extra, which also falls back to 0 when the
        /// extra is missing.
        /// </summary>
        long productID = 0;

        private ImageButton btnContinue;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.AddProductionBatchActivity);

            productID = this.Intent.GetLongExtra("ProductID", 0);
            string batchNumber = this.Intent.GetStringExtra("BatchNumber");
            // The caller sends Quantity as a double, and it is converted to decimal here. A
            // missing extra gives 0.
            decimal quantity = Convert.ToDecimal(this.Intent.GetDoubleExtra("Quantity", 0));
            string productDescription = Product.Get(productID)?.Description ?? "<Invalid Product>";
            // The integer extra is cast to TruckLoadType, so a missing extra gives the enum value
            // 0.
            loadType = (TruckLoadType)this.Intent.GetIntExtra("LoadType", 0);

            // ToList comes before OrderBy so that sorting with the EmptyDatesAreLast comparer runs
            // in memory on the fetched rows.
            List<InventoryBatchCode> batchCodes = DataAccess.Database.Table<InventoryBatchCode>()
                .Where(d => d.ProductID == productID)
                .ToList()
                .OrderBy(d => d.ExpirationDate, new EmptyDatesAreLast()).ToList();

            // The batched total is summed from the transaction database for this product and load
            // type. It is queried only when the product has batch codes and is zero otherwise.
            decimal totalBatched = batchCodes.Count > 0 ? DataAccess.TransactionDatabase.Table<TransactionInventoryBatchCode>()
                .Where(d => d.ProductID == productID && d.LoadType == loadType)
                .ToList()
                .Sum(d => d.Quantity) : decimal.Zero;

            // The loaded total sums Manifest and Prebuild truck rows for this product. With a
            // Manifest load type each row adds QuantityStarting plus QuantityDriver, and otherwise
            // only QuantityDriver. For example, starting 10 and driver 2 give 12 for Manifest and
            // 2 for any other load type.
            decimal totalLoaded = DataAccess.Database.Table<TruckInventory>()
                .Where(d => (d.LoadType == TruckLoadType.Manifest || d.LoadType == TruckLoadType.Prebuild) && d.ProductID == productID)
                .ToList()
                .Sum(d => (loadType == TruckLoadType.Manifest ? d.QuantityStarting : decimal.Zero) + d.QuantityDriver);

            lblProduct = FindViewById<TextView>(Resource.Id.lblProduct);
            spnBatchNumber = FindViewById<Spinner>(Resource.Id.spinner);
            spnBatchNumber.Adapter = new InventoryBatchCodeAdapter(this, batchCodes);

            // Stays -1 when no batch number was passed or none matches. Both sides are trimmed, so
            // " B1 " matches "B1".
            int index = -1;
            if (!string.IsNullOrWhiteSpace(batchNumber))
            { index = batchCodes.FindIndex(d => d.Code.Trim() == batchNumber.Trim()); }
            spnBatchNumber.SetSelection(index);
            lblProduct.Text = productDescription + Environment.NewLine + "Loaded Qty: " + totalLoaded.ToString() + " / Batch Total: " + totalBatched.ToString();

            txtQuantity = FindViewById<EditText>(Resource.Id.NumPad);
            txtQuantity.Text = quantity.ToString();
            txtQuantity.SetSelectAllOnFocus(true);
            txtQuantity.SetImeActionLabel(this.Resources.GetString(Resource.String.Done), ImeAction.Done);
            txtQuantity.EditorAction += txtQuantity_EditorAction;
            new SetInputFilter().Numeric(txtQuantity, 5, 2, false);

            btnContinue = FindViewById<ImageButton>(Resource.Id.advanced_button);
            btnContinue.Click += AddProductionBatchActivity_Click;

            // Starts with the keyboard hidden and resizes the layout when the keyboard opens.
            this.Window.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateAlwaysHidden);
        }

        private void AddProductionBatchActivity_Click(object sender, EventArgs e)
        {
            // Save is reached only with a spinner selection. Without one, a toast is shown and the
            // activity stays open.
            if (spnBatchNumber.SelectedItemPosition >= 0)
            {
                this.Save();
            }
            else
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.NoSelectedBatchCode), ToastLength.Short).Show();
            }
        }

        void txtQuantity_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                // Pressing Done on the keyboard goes through the same button click, so both paths
                // run the same selection check.
                this.FindViewById<ImageButton>(Resource.Id.advanced_button).PerformClick();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds the result for the caller. If the quantity does not parse, it shows a toast and
        /// returns before SetResult, leaving the activity open.
        /// </summary>
        private void Save()
        {
            Intent intent = new Intent();
            intent.PutExtra("ProductID", productID);
            intent.PutExtra("BatchNumber", ((InventoryBatchCodeAdapter)spnBatchNumber.Adapter)[spnBatchNumber.SelectedItemPosition].Code);
            double enteredQuantity;
            if (!double.TryParse(txtQuantity.Text, out enteredQuantity))
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.PleaseEnterAQuantity), ToastLength.Short).Show();
                return;
            }
            // The quantity is sent as a double, the same type OnCreate reads from its own intent.
            intent.PutExtra("Quantity", enteredQuantity);

            SetResult(Result.Ok, intent);
            Finish();
        }

        public override void Finish()
        {
            base.Finish();
        }
    }

    /// <summary>
    /// A free-text batch entry screen. It returns whatever is in the box when the keyboard's Done
    /// action fires.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Label = "@string/BatchCodeAddActivity")]
    [SelviZaActivityAttribute(TitleResourceId = Resource.String.AddProductionBatchActivity)]
    public class InputProductionBatchActivity : SelviZaActivity
    {
        private EditText txtInput;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.InputBatchActivity);

            // The mask hint is added below the prompt only when a production batch code mask is
            // configured.
            this.FindViewById<TextView>(Resource.Id.lblProduct).Text = GetString(Resource.String.ScanBatchCode) +
                (DataAccess.HandheldClassSettings.ProductionBatchCodeMask.Length > 0 ? Environment.NewLine + string.Format(GetString(Resource.String.ScanBatchCode_Mask), DataAccess.HandheldClassSettings.ProductionBatchCodeMask) : "");
            txtInput = FindViewById<EditText>(Resource.Id.txtBatchInput);
            // With no configured mask, the filter gets the fixed default pattern string instead.
            new SetInputFilter().Text(this, txtInput, DataAccess.HandheldClassSettings.ProductionBatchCodeMask.Length > 0 ? DataAccess.HandheldClassSettings.ProductionBatchCodeMask : "AAAAAAAAAAAAAAAA");
            txtInput.SetSingleLine(true);
            txtInput.SetImeActionLabel("Done", ImeAction.Done);
            txtInput.EditorAction += txtInput_EditorAction;

            // A "Batch" extra pre-fills the box so an existing value can be edited.
            string s = this.Intent.GetStringExtra("Batch");
            if (!string.IsNullOrEmpty(s))
            {
                txtInput.Text = s;
            }

            // Invisible keeps the button's space in the layout but removes it as a way to submit.
            // The keyboard's Done action is the only way to return a result.
            this.FindViewById<ImageButton>(Resource.Id.advanced_button).Visibility = ViewStates.Invisible;

            this.Window.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateAlwaysHidden);
        }

        private void txtInput_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other editor actions are ignored and left unhandled.
            switch (e.ActionId)
            {
                case ImeAction.Done:
                    Intent intent = new Intent();
                    // The text is returned as typed, with no trimming; only the input filter set
                    // above limits it.
                    intent.PutExtra("Input", txtInput.Text);

                    SetResult(Result.Ok, intent);
                    Finish();
                    break;
            }
        }

    }
}
