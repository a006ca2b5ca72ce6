/*
 * Shows every stored equipment load as a multi-select list where tapping a row flips its checker
 * tick and writes the row back to the database. OnCreate loads all EquipmentLoad rows into one
 * list and hands that same list instance to EquipmentLoadCheckerAdapter, so the click handler
 * changes items in place and redraws the list with NotifyDataSetChanged. The "X" in each row comes
 * from the item's Checker value, not from the ListView's own checked state. The status update only
 * moves a row between New and Verified.
 */
namespace SelviZa
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;

    using SelviZa.Common.DataLayer.Data;
    using SelviZa.Common.DataLayer.Utility;
    using SelviZa.Data.Enum;

    /// <summary>
    /// Equipment Checking Actvity
    /// </summary>
    [Activity(
        Label = "@string/EquipmentLoadCheckerActivity",
        ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.EquipmentLoadCheckerActivityTitle)]
    public class EquipmentLoadCheckerActivity : MangoMobileActivity
    {
        /// <summary>
        /// Read from the "TruckLoadType" intent extra in OnCreate.
        /// </summary>
        private TruckLoadType truckLoadType;

        // Data Source
        private EquipmentLoadCheckerAdapter equipmentLoadCheckerAdapter;
        /// <summary>
        /// Same list object the adapter reads, so an index from a click maps straight to an item
        /// here.
        /// </summary>
        private List<EquipmentLoad> transactionEquipmentLoad;

        // Widgets
        private ListView lstEquipment;

        /// <summary>
        /// OnCreate override method: to initialize the widget
        /// </summary>
        /// <param name="bundle">Bundle information</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The extra defaults to 0 when the intent does not carry it, and that number is cast
            // to TruckLoadType.
            this.truckLoadType = (TruckLoadType)this.Intent.GetIntExtra("TruckLoadType", 0);
            this.SetContentView(Resource.Layout.EquipmentLoadChecker);

            // No filter is applied: driver-loaded and other rows are all listed.
            this.transactionEquipmentLoad = DataAccess.Database.Table<EquipmentLoad>().ToList();
            this.equipmentLoadCheckerAdapter = new EquipmentLoadCheckerAdapter(this, this.transactionEquipmentLoad);

            this.lstEquipment = this.FindViewById<ListView>(Resource.Id.equipmentList);
            this.lstEquipment.FastScrollEnabled = true;
            this.lstEquipment.ChoiceMode = ChoiceMode.Multiple;

            this.lstEquipment.ItemClick += this.lstEquipment_ItemClick;
            this.lstEquipment.Adapter = this.equipmentLoadCheckerAdapter;
        }

        private void lstEquipment_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Clicks without a valid row position are ignored.
            if (e.Position > -1)
            {
                // Toggle - from check -> not check & not check -> check
                this.transactionEquipmentLoad[e.Position].Checker = !this.transactionEquipmentLoad[e.Position].Checker;

                // Equipment the driver loaded is verified once the checker has ticked it too.
                EquipmentLoad equipmentLoad = this.transactionEquipmentLoad[e.Position];
                // Rows in any other status keep it, and the tap only flips Checker. For New or
                // Verified rows the status follows the item's Verified value after the toggle, so
                // unticking a Verified row can send it back to New.
                if (equipmentLoad.Status == EquipmentLoadStatus.New || equipmentLoad.Status == EquipmentLoadStatus.Verified)
                {
                    equipmentLoad.Status = equipmentLoad.Verified ? EquipmentLoadStatus.Verified : EquipmentLoadStatus.New;
                }

                // Notify change
                this.equipmentLoadCheckerAdapter.NotifyDataSetChanged();

                // Update checker back to database
                DataAccess.Database.SaveItem<EquipmentLoad>(this.transactionEquipmentLoad[e.Position]);
            }
        }
    }
}
