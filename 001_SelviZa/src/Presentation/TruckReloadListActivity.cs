/*
 * Shows every stored TruckInventoryReload in a single-choice list and opens
 * TruckReloadWarehouseMenu in one of three ways: editing the checked reload, starting one with
 * zero extras from the Warehouse button, or creating a new reload for a truck picked in
 * TruckListActivity. The activity and its TruckReloadListAdapter share the same reloadList
 * instance, so a checked position in the ListView indexes straight into it. Any return from the
 * warehouse menu re-runs GetData, which rebuilds the list and adapter from the database.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Data;
using System.Linq;
using Android.Content;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using Android.Content.PM;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/TruckReloadListActivity", ScreenOrientation = ScreenOrientation.Landscape)]
    [MangoMobileActivity(TitleResourceId = Resource.String.TruckReloadListActivity)]
    public class TruckReloadListActivity : MangoMobileActivity
    {
        private ListView lstReload;
        /// <summary>
        /// The adapter holds this same instance, so btnEdit_Click can index it by
        /// lstReload.CheckedItemPosition.
        /// </summary>
        private List<TruckInventoryReload> reloadList;
        private TruckReloadListAdapter reloadAdapter;
        private ImageButton btnWarehouse;
        private ImageButton btnTruck;
        private ImageButton btnEdit;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TruckReloadList);

            btnWarehouse = (ImageButton)FindViewById(Resource.Id.Warehouse);
            btnWarehouse.Click += btnWarehouse_Click;
            btnTruck = (ImageButton)FindViewById(Resource.Id.Truck);
            btnTruck.Click += btnTruck_Click;
            btnEdit = (ImageButton)FindViewById(Resource.Id.Edit);
            btnEdit.Click += btnEdit_Click;

            lstReload = FindViewById<ListView>(Resource.Id.lstReload);
            lstReload.FastScrollEnabled = true;
            lstReload.ChoiceMode = ChoiceMode.Single;
            lstReload.SetSelector(Resource.Drawable.BlueListGradient);
            lstReload.ItemClick += lstReload_ItemClick;

            // Must run after lstReload and btnEdit are assigned, because GetData uses both.
            GetData();
        }

        /// <summary>
        /// Re-queries the whole table and builds a fresh adapter. It disables Edit because any
        /// earlier selection does not carry over to the new list.
        /// </summary>
        private void GetData()
        {
            reloadList = DataAccess.Database.Table<TruckInventoryReload>().ToList();
            reloadAdapter = new TruckReloadListAdapter(this, reloadList);
            lstReload.Adapter = reloadAdapter;

            btnEdit.Enabled = false;
        }

        #region Events
        /// <summary>
        /// Edit is enabled only after an item click, so CheckedItemPosition should point into
        /// reloadList. The stored row is re-read only to refresh its LastModification. The extras
        /// come from the in-memory list entry.
        /// </summary>
        void btnEdit_Click(object sender, EventArgs e)
        {
            TruckInventoryReload reload = DataAccess.Database.Find<TruckInventoryReload>(reloadList[lstReload.CheckedItemPosition].ID);
            if (reload != null)
            {
                reload.LastModification = DateHelper.CurrentTime;
                DataAccess.Database.SaveItem(reload);
            }

            var intent = new Intent(this, typeof(TruckReloadWarehouseMenu));
            intent.PutExtra("TruckInventoryReloadID", reloadList[lstReload.CheckedItemPosition].ID);
            intent.PutExtra("TruckNumber", reloadList[lstReload.CheckedItemPosition].TruckNumber);
            // Using Resource.Id.Warehouse as the request code sends the return to the refresh
            // branch of OnActivityResult.
            StartActivityForResult(intent, Resource.Id.Warehouse);
        }

        void btnTruck_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(TruckListActivity));
            intent.PutExtra("HideCurrentTruck", true);
            // A successful pick comes back to OnActivityResult under the btnTruckNumber request
            // code.
            StartActivityForResult(intent, Resource.Id.btnTruckNumber);
        }

        void btnWarehouse_Click(object sender, EventArgs e)
        {
            // Passes 0 for both extras, so the menu receives no existing reload ID.
            var intent = new Intent(this, typeof(TruckReloadWarehouseMenu));
            intent.PutExtra("TruckInventoryReloadID", 0);
            intent.PutExtra("TruckNumber", 0);
            StartActivityForResult(intent, Resource.Id.Warehouse);
        }

        private void lstReload_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnEdit.Enabled = true;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only an Ok result from the truck picker creates a reload. If the picker is
            // cancelled, nothing is saved.
            if (requestCode == Resource.Id.btnTruckNumber && resultCode == Result.Ok)
            {
                // A missing ID extra reads as 0. If no truck is found, no reload is created and no
                // menu opens.
                var truck = Truck.Get(data.GetLongExtra("ID", 0));
                if (truck != null)
                {
                    var reload = new TruckInventoryReload();
                    reload.TruckNumber = truck.Code;
                    reload.LastModification = DateHelper.CurrentTime;
                    // reload.ID is read after SaveItem, so the menu receives the ID as the save
                    // left it on the object.
                    DataAccess.Database.SaveItem(reload);
                    var intent = new Intent(this, typeof(TruckReloadWarehouseMenu));
                    intent.PutExtra("TruckInventoryReloadID", reload.ID);
                    intent.PutExtra("TruckNumber", reload.TruckNumber);
                    StartActivityForResult(intent, Resource.Id.Warehouse);
                }
            }
            else if (requestCode == Resource.Id.Warehouse)
            {
                // This runs for any result code, including cancel, so changes made in the menu
                // show up in the list.
                GetData();
            }
        }
        #endregion
    }
}
