/*
 * Lists the inspection's propane tanks from the hosting PropaneInspectionActivity, with Add, Edit
 * and Delete buttons. Rows get their text from PropaneInspectionTankListFragmentRowAdapter, which
 * resolves each tank's manufacturer from the database. Add and Edit open
 * PropaneInspectionTankDetailFragment through the activity's SetFragment, with -1 meaning a new
 * tank. Delete confirms, removes the selected tank from the activity's list and rebinds through
 * GetData, which also disables Edit and Delete.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Presentation;
using System;
using System.Collections.Generic;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PropaneInspectionTankListFragment : Fragment
    {
        private View view;

        /// <summary>
        /// Wraps the activity's PropaneTanks list directly, so rebinding after a removal shows the
        /// shorter list.
        /// </summary>
        private PropaneInspectionTankListFragmentRowAdapter tankAdapter;
        private ListView lstTanks;
        private ImageButton btnEdit;
        private ImageButton btnDelete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.PropaneInspectionTank_List, container, false);

            lstTanks = view.FindViewById<ListView>(Resource.Id.lstTanks);
            lstTanks.FastScrollEnabled = true;
            lstTanks.ItemClick += lstTanks_ItemClick;
            // With single choice, CheckedItemPosition holds the tapped row, or -1 when nothing is
            // selected.
            lstTanks.ChoiceMode = ChoiceMode.Single;
            lstTanks.SetSelector(Resource.Color.mango_menu_background_select_highlight);
            view.FindViewById<ImageButton>(Resource.Id.btnAdd).Click += btnAdd_Click;
            btnEdit = view.FindViewById<ImageButton>(Resource.Id.btnEdit);
            btnEdit.Click += btnEdit_Click;
            btnDelete = view.FindViewById<ImageButton>(Resource.Id.btnDelete);
            btnDelete.Click += btnDelete_Click;

            GetData();

            return view;
        }

        /// <summary>
        /// Called on creation and after each delete; it rebuilds the adapter and forces the user to
        /// tap a row before editing or deleting.
        /// </summary>
        private void GetData()
        {
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;
            tankAdapter = new PropaneInspectionTankListFragmentRowAdapter(Activity, ((PropaneInspectionActivity)Activity).PropaneTanks);
            lstTanks.Adapter = tankAdapter;
        }

        private void lstTanks_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnEdit.Enabled = true;
            // Both buttons are enabled for any tapped tank, whatever its EquipmentID.
            btnDelete.Enabled = true;
        }

        /// <summary>
        /// Passing -1 tells the detail fragment to create a new tank rather than edit an index.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_AddTank, new PropaneInspectionTankDetailFragment(-1), true);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lstTanks.CheckedItemPosition > -1)
            {
                // Read before ClearChoices, which resets CheckedItemPosition to -1.
                int selectedIndex = lstTanks.CheckedItemPosition;
                lstTanks.ClearChoices();
                ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.propaneInspection_EditTank, new PropaneInspectionTankDetailFragment(selectedIndex), true);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lstTanks.CheckedItemPosition > -1)
            {
                // The item noun is passed as format arguments to GetString, which fills the
                // prompt's placeholder.
                Dialog alertDialog = new AlertDialog.Builder(view.Context).SetMessage(GetString(Resource.String.message_Prompt_AreYouSure, GetString(Resource.String.propaneInspection_Tank))).SetPositiveButton(Resource.String.button_Yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    ((PropaneInspectionActivity)Activity).PropaneTanks.Remove(((PropaneInspectionActivity)Activity).PropaneTanks[lstTanks.CheckedItemPosition]);
                    GetData();
                }).SetNegativeButton(Resource.String.button_No, (alertDialogSender, alertDialogEventArgs) => { }).SetCancelable(true).Create();
                alertDialog.Show();
            }
        }
    }

    /// <summary>
    /// Binds inspection tanks to list rows showing serial number, manufacturer and distance.
    /// </summary>
    public class PropaneInspectionTankListFragmentRowAdapter : BaseAdapter<TransactionPropaneInspectionTank>
    {
        private Activity activity;
        private List<TransactionPropaneInspectionTank> tankList;

        public PropaneInspectionTankListFragmentRowAdapter(Activity activity, List<TransactionPropaneInspectionTank> tankList)
        {
            this.activity = activity;
            this.tankList = tankList;
        }

        public override TransactionPropaneInspectionTank this[int position]
        {
            get { return tankList[position]; }
        }

        public override int Count
        {
            get { return tankList.Count; }
        }

        /// <summary>
        /// Returns no Java object, so callers reach tanks through the typed indexer instead of
        /// GetItem.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// The row position serves as the ID, so IDs shift when an earlier tank is removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.PropaneInspectionTank_ListRow, null);
            // Copied into a local so the Find predicate compares against a plain value.
            var lookupID = tankList[position].ManufacturerID;
            // Queries the database every time a row is bound, including when a recycled view is
            // rebound while scrolling.
            var tankMfg = DataAccess.Database.Find<Manufacturer>(find => find.ID == lookupID);
            view.FindViewById<TextView>(Resource.Id.txtSerial).Text = tankList[position].SerialNumber;
            // Shows the manufacturer's Description when a Manufacturer row matches and otherwise
            // falls back to the tank's own ManufacturerCode.
            view.FindViewById<TextView>(Resource.Id.txtMake).Text = tankMfg != null ? tankMfg.Description : tankList[position].ManufacturerCode;
            view.FindViewById<TextView>(Resource.Id.txtDistance).Text = tankList[position].Distance.ToString();

            return view;
        }
    }
}
