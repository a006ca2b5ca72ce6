/*
 * Lists only the equipment loads flagged as loaded by the driver and lets the user delete one
 * selected row. The delete button starts disabled and is turned on by the first row click. Tapping
 * it opens a confirm dialog, and Yes removes the row from the database and from the list shared
 * with EquipmentLoadViewAdapter before redrawing. Because the Yes handler reads
 * CheckedItemPosition when it runs, every index in it refers to the row checked at that moment.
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
        Label = "@string/EquipmentLoadViewActivity",
        ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.EquipmentLoadViewActivityTitle)]
    public class EquipmentLoadViewActivity : MangoMobileActivity
    {
        /// <summary>
        /// Read from the "TruckLoadType" intent extra, 0 when absent.
        /// </summary>
        private TruckLoadType truckLoadType;

        // Data Source
        private EquipmentLoadViewAdapter equipmentLoadViewAdapter;
        /// <summary>
        /// Shared with the adapter; removing an item here removes its row after
        /// NotifyDataSetChanged.
        /// </summary>
        private List<EquipmentLoad> transactionEquipmentLoad;

        // Widgets
        private ListView lstEquipment;
        /// <summary>
        /// Enabled only after a row has been clicked.
        /// </summary>
        private ImageButton btnDelete;

        /// <summary>
        /// OnCreate override method: to initialize the widget
        /// </summary>
        /// <param name="bundle">Bundle information</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.truckLoadType = (TruckLoadType)this.Intent.GetIntExtra("TruckLoadType", 0);

            this.SetContentView(Resource.Layout.EquipmentLoadView);

            // Rows whose Driver flag is false never appear on this screen.
            this.transactionEquipmentLoad = DataAccess.Database.Table<EquipmentLoad>().Where(row => row.Driver == true).ToList(); // Get only for driver to see the list
            this.equipmentLoadViewAdapter = new EquipmentLoadViewAdapter(this, this.transactionEquipmentLoad);

            this.lstEquipment = this.FindViewById<ListView>(Resource.Id.equipmentList);
            this.lstEquipment.FastScrollEnabled = true;
            // Single choice gives one CheckedItemPosition for the delete handler to act on.
            this.lstEquipment.ChoiceMode = ChoiceMode.Single;
            this.lstEquipment.SetSelector(Resource.Color.standardorange);

            this.lstEquipment.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(this.lstEquipment_ItemClick);
            this.lstEquipment.Adapter = this.equipmentLoadViewAdapter;

            this.btnDelete = this.FindViewById<ImageButton>(Resource.Id.btnDelete);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // With no row picked yet, delete stays off.
            this.btnDelete.Enabled = false;
        }

        private void lstEquipment_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            this.btnDelete.Enabled = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Without a checked row the position is -1 and the tap does nothing.
            if (this.lstEquipment.CheckedItemPosition > -1)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                // The resource string is a format string; the checked row's serial number fills
                // its placeholder.
                alert.SetMessage(string.Format(this.GetString(Resource.String.EquipmentLoadViewActivityDelete), this.transactionEquipmentLoad[this.lstEquipment.CheckedItemPosition].SerialNumber));

                alert.SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    // Delete from database
                    DataAccess.Database.Delete(this.transactionEquipmentLoad[this.lstEquipment.CheckedItemPosition]);

                    // Delete from list
                    this.transactionEquipmentLoad.Remove(this.transactionEquipmentLoad[this.lstEquipment.CheckedItemPosition]);

                    // Update display
                    this.equipmentLoadViewAdapter.NotifyDataSetChanged();

                    // Example: with 3 rows and position 2 checked, deleting leaves Count 2, and 2
                    // >= 2 disables the button. Deleting position 0 leaves 0 < 2, so the button
                    // stays enabled.
                    if (this.lstEquipment.CheckedItemPosition >= this.equipmentLoadViewAdapter.Count)
                    {
                        this.btnDelete.Enabled = false;
                    }
                });

                // No only closes the dialog and leaves the data as it was.
                alert.SetNegativeButton(Resource.String.GenericNo, (senderAlert, alertDialogEventArgs) =>
                {
                });

                Dialog dialog = alert.Create();
                dialog.Show();
            }
        }
    }
}
