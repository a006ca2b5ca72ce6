/*
 * Keeps the batch codes recorded against one truck load type and lets the driver add, change or
 * remove them. ShowBatches rebuilds the list from the truck inventory and the saved batch codes,
 * and appends one unsaved placeholder row per product. A tap or long tap records its row in
 * editing. OnActivityResult then writes the returned code and quantity to the transaction database
 * and rebuilds the list. A scan reply is not saved directly; it reopens the edit screen with the
 * scanned code filled in.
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
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The production batch codes of a load ("LoadType"): each product loaded that needs batch
    /// numbers, with its loaded and batched totals and its batches. Tapping a batch changes it
    /// (AddProductionBatchActivity; a quantity of 0 removes it), tapping a product's last row adds
    /// one, a long tap scans the code first (InputProductionBatchActivity).
    /// </summary>
    [Activity(Label = "@string/ProductionBatchActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.ProductionBatchActivity)]
    public class ProductionBatchActivity : SelviZaActivity
    {
        /// <summary>
        /// Request codes that tell the edit screen's reply apart from the scan screen's.
        /// </summary>
        private const int RequestBatch = 1, RequestScan = 2;
        private TruckLoadType loadType;
        private List<TransactionInventoryBatchCode> rows;
        /// <summary>
        /// The row the open child screen works on. The rows are rebuilt after every save, so this
        /// reference only matters until the next ShowBatches.
        /// </summary>
        private TransactionInventoryBatchCode editing;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ProductionBatchNumbers);
            loadType = (TruckLoadType)Intent.GetIntExtra("LoadType", 0);
            var lstBatchNumbers = FindViewById<ListView>(Resource.Id.lstBatchNumbers);
            lstBatchNumbers.ItemClick += (s, e) => Edit(rows[e.Position], null);
            lstBatchNumbers.ItemLongClick += (s, e) =>
            {
                editing = rows[e.Position];
                var intent = new Intent(this, typeof(InputProductionBatchActivity));
                intent.PutExtra("Batch", editing.ID == 0 ? "" : editing.Code);
                StartActivityForResult(intent, RequestScan);
            };
            ShowBatches();
        }

        private void ShowBatches()
        {
            // The first ToList loads the load type's inventory rows; the Product check then runs
            // in memory on the loaded rows.
            var loaded = DataAccess.Database.Table<TruckInventory>().Where(d => d.LoadType == loadType).ToList().Where(d => d.Product != null && d.Product.RequireBatchNumber).ToList();
            var batches = DataAccess.TransactionDatabase.Table<TransactionInventoryBatchCode>().Where(d => d.LoadType == loadType).ToList();
            rows = new List<TransactionInventoryBatchCode>();
            foreach (var product in loaded.GroupBy(d => d.ProductID))
            {
                var productRows = batches.Where(d => d.ProductID == product.Key).OrderBy(d => d.Code).ToList();
                // A placeholder row with ID 0 whose Code is the add label; throughout this class,
                // ID 0 is what marks a row as not yet saved.
                productRows.Add(new TransactionInventoryBatchCode { ProductID = product.Key, Bay = product.First().Bay, LoadType = loadType, Code = GetString(Resource.String.AddToBatches) });
                foreach (var row in productRows)
                {
                    // Every row of a product carries the same totals; for example, starting
                    // quantities of 20 and driver quantities of 4 across its bays give 24 loaded.
                    row.TotalQuantityLoaded = product.Sum(d => d.QuantityStarting + d.QuantityDriver);
                    // Only saved rows count toward the batched total, so the placeholder's
                    // quantity never adds to it.
                    row.TotalQuantityBatches = productRows.Where(d => d.ID != 0).Sum(d => d.Quantity);
                }
                rows.AddRange(productRows);
            }
            FindViewById<ListView>(Resource.Id.lstBatchNumbers).Adapter = new ProductionBatchAdapter(this, rows, true);
        }

        private void Edit(TransactionInventoryBatchCode row, string batchNumber)
        {
            editing = row;
            var intent = new Intent(this, typeof(AddProductionBatchActivity));
            intent.PutExtra("ProductID", row.ProductID);
            // A scanned code takes precedence; otherwise a saved row shows its own code and the
            // placeholder shows an empty field.
            intent.PutExtra("BatchNumber", batchNumber ?? (row.ID == 0 ? "" : row.Code));
            intent.PutExtra("Quantity", (double)row.Quantity);
            intent.PutExtra("LoadType", (int)loadType);
            StartActivityForResult(intent, RequestBatch);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A reply arriving while no row is recorded in editing is ignored.
            if (resultCode != Result.Ok || editing == null)
                return;
            if (requestCode == RequestScan)
            {
                Edit(editing, data.GetStringExtra("Input"));
                return;
            }
            string code = data.GetStringExtra("BatchNumber");
            decimal quantity = (decimal)data.GetDoubleExtra("Quantity", 0);
            // Entering, on the placeholder, a code the product already has updates that saved row
            // instead of adding a second one; for example, re-entering an existing code with
            // quantity 5 sets that row to 5.
            var row = editing.ID != 0 ? editing : rows.FirstOrDefault(d => d.ID != 0 && d.ProductID == editing.ProductID && d.Code == code) ?? editing;
            row.Code = code;
            row.Quantity = quantity;
            if (!BayEntry.IsChecked(loadType, false))
                row.CheckerConfirmed = quantity;
            // A quantity of 0 deletes a saved row; on the placeholder, it simply discards the
            // entry without writing anything.
            if (quantity == 0)
            {
                if (row.ID != 0)
                    DataAccess.TransactionDatabase.Delete(row);
            }
            else
                DataAccess.TransactionDatabase.SaveItem(row);
            ShowBatches();
        }
    }
}
