/*
 * Counts one bay of a truck load from a list of inventory products and keeps each count in a
 * TruckInventory row. TruckProductListActivity shows each product with its current count and opens
 * TruckProductListEnterQuantityActivity for the tapped one. On Result.Ok it saves through BayEntry
 * and redraws the list. BayEntry carries what the caller passed (bay, load type, reload, employee,
 * and for load orders the route and date), and finds, reads, prefills and saves the row matching
 * those keys for both bay screens.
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
    /// One bay of a truck load, picked from the product list: tapping a product asks its count
    /// (TruckProductListEnterQuantityActivity), which is kept in the bay's TruckInventory row.
    /// </summary>
    [Activity(Label = "@string/TruckProductListActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.TruckProductListActivity)]
    public class TruckProductListActivity : SelviZaActivity
    {
        private BayEntry bay;
        private List<Product> products;
        private ListView lstProduct;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.TruckProductList);
            bay = new BayEntry(Intent);
            Title = string.Format(GetString(Resource.String.Bay_Number), bay.BayNumber);
            // Non-inventory products and those of type Skip are left out, and the list is ordered
            // by code; ItemClick indexes this list by the adapter position.
            products = DataAccess.Database.Table<Product>().Where(d => !d.NonInventoryProduct && d.Type != ProductType.Skip).OrderBy(d => d.Code).ToList();
            lstProduct = FindViewById<ListView>(Resource.Id.lstProduct);
            lstProduct.FastScrollEnabled = true;
            lstProduct.ItemClick += (sender, e) => StartActivityForResult(bay.EnterQuantity(this, products[e.Position].ID), Resource.Id.TruckProductListEnterQuantityActivity);
            ShowProducts();
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) => OnBackPressed();
        }

        private void ShowProducts()
        {
            // A new adapter is built on each call, so the counts read by bay.Quantity (one query
            // per product) show the latest saved values.
            lstProduct.Adapter = new TextListAdapter<Product>(this, products, d => d.DisplayCode + " - " + d.Description + "   " + bay.Quantity(d.ID).ToQuantityString(d));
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
                ShowProducts();
            }
        }
    }

    /// <summary>
    /// What the bays screen hands to its product list and product code screens, and the saving of
    /// a count into the TruckInventory row of that product, bay, load, reload (and load order).
    /// A driver's count stands for the checker's too where no check of this load follows.
    /// </summary>
    internal class BayEntry
    {
        public int BayNumber;
        private EmployeeType employeeType;
        private TruckLoadType truckLoadType;
        private long? reloadID;
        private bool forceVerification;
        private string loadRoute;
        private DateTime? loadDate;

        public BayEntry(Intent intent)
        {
            BayNumber = intent.GetIntExtra("BayNumber", 1);
            long id = intent.GetLongExtra("TruckInventoryReloadID", 0);
            // A reload ID of 0 is kept as null, so Find matches rows with no reload instead of ID
            // 0.
            reloadID = id == 0 ? (long?)null : id;
            employeeType = (EmployeeType)intent.GetIntExtra("EmployeeType", 0);
            truckLoadType = (TruckLoadType)intent.GetIntExtra("TruckLoadType", 0);
            forceVerification = intent.GetBooleanExtra("ForceVerification", false);
            if (truckLoadType == TruckLoadType.LoadOrder)
            {
                loadRoute = intent.GetStringExtra("LoadRoute");
                // Only the date part is kept, so it compares equal with the LoadDate that Save
                // writes into new rows.
                loadDate = DateTime.Parse(intent.GetStringExtra("LoadDate")).Date;
            }
        }

        /// <summary>
        /// True where a checker's count of the load follows the driver's.
        /// </summary>
        public static bool IsChecked(TruckLoadType truckLoadType, bool forceVerification)
        {
            var settings = DataAccess.HandheldClassSettings;
            switch (truckLoadType)
            {
                // Morning and afternoon loads are checked when verification is required in general
                // and not turned off for that load type.
                case TruckLoadType.Morning: return settings.LoadVerificationRequired && !settings.MorningLoadVerificationNotRequired;
                case TruckLoadType.Afternoon: return settings.LoadVerificationRequired && !settings.AfternoonVerificationNotRequired;
                case TruckLoadType.ReloadIn:
                // Reloads are also checked whenever the caller passes ForceVerification; any other
                // load type, such as Bay or ProductLoad, returns false.
                case TruckLoadType.ReloadOut: return forceVerification || (settings.LoadVerificationRequired && !settings.ReloadVerificationNotRequired);
                default: return false;
            }
        }

        public TruckInventory Find(long productID)
        {
            // Rows are filtered in the database by product, bay, load type and reload. The route
            // and date test then runs in memory and only applies to a load order (loadRoute set);
            // the first match is returned, or null.
            return DataAccess.Database.Table<TruckInventory>().Where(d => d.ProductID == productID && d.Bay == BayNumber && d.LoadType == truckLoadType
                && d.TruckInventoryReloadID == reloadID).ToList().FirstOrDefault(d => loadRoute == null || (d.LoadRouteCode == loadRoute && d.LoadDate == loadDate));
        }

        public decimal Quantity(long productID)
        {
            var row = Find(productID);
            // The checker sees the checker's count and anyone else sees the driver's; no row means
            // 0.
            return row == null ? 0 : employeeType == EmployeeType.Checker ? row.QuantityChecker : row.QuantityDriver;
        }

        public Intent EnterQuantity(Activity activity, long productID)
        {
            // With no row yet, a blank TruckInventory supplies the current and starting counts
            // sent to the quantity screen.
            var row = Find(productID) ?? new TruckInventory();
            bool checker = employeeType == EmployeeType.Checker;
            var intent = new Intent(activity, typeof(TruckProductListEnterQuantityActivity));
            intent.PutExtra("ProductID", productID);
            intent.PutExtra("BayNumber", BayNumber);
            // Quantities travel as doubles because an intent has no decimal extra; the quantity
            // screen converts them back to decimal.
            intent.PutExtra("CurrentQty", (double)(checker ? row.QuantityChecker : row.QuantityDriver));
            intent.PutExtra("CurrentDamagedQty", (double)(checker ? row.BrokenQuantityChecker : row.BrokenQuantityDriver));
            intent.PutExtra("EmployeeType", Convert.ToInt32(employeeType));
            intent.PutExtra("TruckLoadType", Convert.ToInt32(truckLoadType));
            intent.PutExtra("StartingQuantity", (double)row.QuantityStarting);
            return intent;
        }

        public void Save(Intent data)
        {
            long productID = data.GetLongExtra("ProductID", 0);
            decimal quantity = (decimal)data.GetDoubleExtra("Quantity", 0);
            decimal damaged = (decimal)data.GetDoubleExtra("DamagedQuantity", 0);
            // A new row takes every key Find matches on, with an empty route code outside load
            // orders, so a later Find returns this row.
            var row = Find(productID) ?? new TruckInventory { ProductID = productID, ProductCode = Product.Get(productID)?.Code, Bay = BayNumber, LoadType = truckLoadType,
                TruckInventoryReloadID = reloadID, LoadRouteCode = loadRoute ?? "", LoadDate = loadDate };
            // Example: a driver saving 10 on a checked morning load sets only the driver columns,
            // leaving the checker's count to the checker. On an unchecked load, both get 10. A
            // checker's save writes only the checker columns.
            if (employeeType == EmployeeType.Checker || !IsChecked(truckLoadType, forceVerification))
            {
                row.QuantityChecker = quantity;
                row.BrokenQuantityChecker = damaged;
            }
            if (employeeType != EmployeeType.Checker)
            {
                row.QuantityDriver = quantity;
                row.BrokenQuantityDriver = damaged;
            }
            row.Transferred = false;
            row.LastModification = DateHelper.CurrentTime;
            // A row left with all counts and the starting quantity at zero is deleted if it was
            // stored (ID above 0), or not inserted otherwise, so clearing a count leaves no empty
            // row.
            if (row.QuantityDriver == 0 && row.QuantityChecker == 0 && row.BrokenQuantityDriver == 0 && row.BrokenQuantityChecker == 0 && row.QuantityStarting == 0)
            {
                if (row.ID > 0)
                    DataAccess.Database.Delete(row);
            }
            else
                DataAccess.Database.SaveItem(row);
        }
    }
}
