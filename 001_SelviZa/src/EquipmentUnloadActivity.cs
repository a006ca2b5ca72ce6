/*
 * Lists equipment loads still waiting to be unloaded, and lets the user print a status report or
 * take one row off the list. It reuses the EquipmentLoadView layout and makes that layout's print
 * button visible. Delete follows the same flow as the driver view: a row click enables the button,
 * and a Yes in the confirm dialog acts on the checked position. Here, though, the row is not
 * removed from the database. It is saved with status DeletedFromRadio, which drops it from the
 * StillNeedToUnload query this screen is built on. The list instance is shared with
 * EquipmentUnloadAdapter, so it is edited and then redrawn.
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
    using SelviZa.Presentation;

    /// <summary>
    /// Equipment Checking Actvity
    /// </summary>
    [Activity(
        Label = "@string/EquipmentUnloadActivity",
        ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.EquipmentUnloadActivityTitle)]
    public class EquipmentUnloadActivity : MangoMobileActivity
    {
        /// <summary>
        /// Read from the "TruckLoadType" intent extra, 0 when absent.
        /// </summary>
        private TruckLoadType truckLoadType;

        // Data Source
        private EquipmentUnloadAdapter equipmentLoadViewAdapter;
        /// <summary>
        /// Shared with the adapter; only rows in StillNeedToUnload status are loaded into it.
        /// </summary>
        private List<EquipmentLoad> transactionEquipmentLoad;

        // Widgets
        private ListView lstEquipment;
        private ImageButton btnDelete;

        /// <summary>
        /// OnCreate override method: to initialize the widget
        /// </summary>
        /// <param name="bundle">Bundle information</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.truckLoadType = (TruckLoadType)this.Intent.GetIntExtra("TruckLoadType", 0);

            // Same layout as the driver view, which also holds the print button found below.
            this.SetContentView(Resource.Layout.EquipmentLoadView);

            // Filtering on status means any row saved with another status is left out the next
            // time this screen opens.
            this.transactionEquipmentLoad = DataAccess.Database.Table<EquipmentLoad>().Where(row => row.Status == EquipmentLoadStatus.StillNeedToUnload).ToList(); // Get the list that meet the condition
            this.equipmentLoadViewAdapter = new EquipmentUnloadAdapter(this, this.transactionEquipmentLoad);

            this.lstEquipment = this.FindViewById<ListView>(Resource.Id.equipmentList);
            this.lstEquipment.FastScrollEnabled = true;
            this.lstEquipment.ChoiceMode = ChoiceMode.Single;
            this.lstEquipment.SetSelector(Resource.Color.standardorange);

            this.lstEquipment.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(this.lstEquipment_ItemClick);
            this.lstEquipment.Adapter = this.equipmentLoadViewAdapter;

            this.btnDelete = this.FindViewById<ImageButton>(Resource.Id.btnDelete);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // Stays off until a row click enables it.
            this.btnDelete.Enabled = false;

            ImageButton btnPrint = this.FindViewById<ImageButton>(Resource.Id.btnPrint);
            btnPrint.Click += this.btnPrint_Click;
            // The print button is shown only from this screen's code.
            btnPrint.Visibility = ViewStates.Visible;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The report is set to StatusReport before InitializePrint is handed this activity.
            PrintEquipmentLoadReport printEquipmentLoadReport = new PrintEquipmentLoadReport();
            printEquipmentLoadReport.ReportingType = PrintEquipmentLoadReport.ReportType.StatusReport;
            printEquipmentLoadReport.InitializePrint(this);       
        }

        private void lstEquipment_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            this.btnDelete.Enabled = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Get the alert dialog to delete the equipload
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            // The dialog message shows the serial number of the currently checked row.
            alert.SetMessage(string.Format(this.GetString(Resource.String.EquipmentLoadViewActivityDelete), this.transactionEquipmentLoad[this.lstEquipment.CheckedItemPosition].SerialNumber));

            alert.SetPositiveButton(Resource.String.GenericYes, (alertDialogSender, alertDialogEventArgs) =>
            {
                // Mark as deleted in database
                this.transactionEquipmentLoad[this.lstEquipment.CheckedItemPosition].Status = EquipmentLoadStatus.DeletedFromRadio;
                // The status change is saved rather than deleting the row, so the record stays in
                // the table.
                DataAccess.Database.SaveItem<EquipmentLoad>(this.transactionEquipmentLoad[this.lstEquipment.CheckedItemPosition]);

                // To remove the list and update the display
                this.transactionEquipmentLoad.Remove(this.transactionEquipmentLoad[this.lstEquipment.CheckedItemPosition]);
                // The item is gone from the shared list, so the redraw drops its row.
                this.equipmentLoadViewAdapter.NotifyDataSetChanged();

                // Set enable is false and it will set to true if only click to the list
                if (this.lstEquipment.CheckedItemPosition >= this.equipmentLoadViewAdapter.Count)
                {
                    // Example: with 2 rows and the last one (position 1) marked, Count drops to 1
                    // and 1 >= 1 disables delete until another click.
                    this.btnDelete.Enabled = false;
                }
            });

            // No closes the dialog without changing status or list.
            alert.SetNegativeButton(Resource.String.GenericNo, (senderAlert, alertDialogEventArgs) =>
            {
            });

            Dialog dialog = alert.Create();
            dialog.Show();
        }
    }
}
