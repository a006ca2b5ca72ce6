/*
 * Lists the appliances held on the hosting PropaneInspectionActivity in a single-choice list with
 * add, edit and delete buttons. OnCreateView wires the controls and calls GetData, which disables
 * edit and delete and binds a new adapter over the activity's PropaneAppliances list. Clicking a
 * row enables those buttons again. Add and edit hand a PropaneInspectionApplianceDetailFragment to
 * the activity's SetFragment: add passes -1 and edit passes the checked position. Delete asks for
 * confirmation, removes the checked entry from the shared list and rebinds. Every handler casts
 * Activity to PropaneInspectionActivity, so the fragment only works inside that activity.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation =Android.Content.PM.ScreenOrientation.Portrait)] 
    public class PropaneInspectionApplianceListFragment : Fragment
    {

        /// <summary>
        /// Root of the inflated layout, kept so the delete dialog can be built from its Context.
        /// </summary>
        View view;

        PropaneInspectionApplianceListFragmentRowAdapter applianceAdapter;

        ListView lstAppliances;
        ImageButton btnEdit;
        ImageButton btnDelete;


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            base.OnCreateView(inflater, container, savedInstanceState);

            view = inflater.Inflate(Resource.Layout.PropaneInspectionApplianceListFragment, container, false);

            lstAppliances = view.FindViewById<ListView>(Resource.Id.lstAppliances);
            lstAppliances.FastScrollEnabled = true;
            lstAppliances.ItemClick += lstAppliances_ItemClick;
            // Single choice makes CheckedItemPosition follow the tapped row, which edit and delete
            // read; it is -1 while nothing is checked.
            lstAppliances.ChoiceMode = ChoiceMode.Single;
            lstAppliances.SetSelector(Resource.Color.Transparent);

            view.FindViewById<ImageButton>(Resource.Id.btnAdd).Click += btnAdd_Click;

            btnEdit = view.FindViewById<ImageButton>(Resource.Id.btnEdit);
            btnEdit.Click += btnEdit_Click;

            btnDelete = view.FindViewById<ImageButton>(Resource.Id.btnDelete);
            btnDelete.Click += btnDelete_Click;

            // Runs after the buttons are found, because GetData disables them.
            GetData();

            return view;
        }

        private void GetData()
        {
            // Both stay disabled after each rebind until a row is clicked.
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;

            // The adapter gets a reference to the activity's own list, so removals made through
            // the activity show up on the next bind.
            applianceAdapter = new PropaneInspectionApplianceListFragmentRowAdapter(Activity, ((PropaneInspectionActivity)Activity).PropaneAppliances);

            lstAppliances.Adapter = applianceAdapter;
        }


        /// <summary>
        /// Any row click enables both actions; which row they act on is read from
        /// CheckedItemPosition when the button is pressed.
        /// </summary>
        void lstAppliances_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnEdit.Enabled = true;
            btnDelete.Enabled = true;
        }

        void btnAdd_Click(object sender, System.EventArgs e)
        {
            ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.PropaneInspectionApplianceWorkNotDoneFragment, new PropaneInspectionApplianceDetailFragment(-1), true);
            return;
        }

        void btnEdit_Click(object sender, System.EventArgs e)
        {
            if(lstAppliances.CheckedItemPosition > -1)
            {
                // Read before ClearChoices, which resets the checked position to -1.
                int position = lstAppliances.CheckedItemPosition;
                lstAppliances.ClearChoices();
                ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.PropaneInspectionApplianceList, new PropaneInspectionApplianceDetailFragment(position), true);
            }
        }

        void btnDelete_Click(object sender, System.EventArgs e)
        {

            // With no checked row the button does nothing.
            if(lstAppliances.CheckedItemPosition > -1)
            {
                // The positive action reads CheckedItemPosition again when it is tapped and
                // removes that entry. It then calls GetData to rebind the list and disable the
                // buttons.
                new AlertDialog.Builder(view.Context)
                        .SetMessage(GetString(Resource.String.Instruction_Revert, GetString(Resource.String.Information_Record)))
                        .SetPositiveButton(Resource.String.Label_Revert , (alertDialogSender, alertDialogEventArgs) =>
                        {
                            ((PropaneInspectionActivity)Activity).PropaneAppliances.Remove(((PropaneInspectionActivity)Activity).PropaneAppliances[lstAppliances.CheckedItemPosition]);
                            GetData();
                            return;
                        })
                        .SetNegativeButton(Resource.String.Label_ExitTDP, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            // Leaves the list unchanged.
                            return;
                        })
                        .SetCancelable(true)
                        .Create()
                        .Show();
            }
        }
    }

    /// <summary>
    /// Supplies list rows straight from the shared appliance list; Count and the indexer read it
    /// live.
    /// </summary>
    public class PropaneInspectionApplianceListFragmentRowAdapter : BaseAdapter<TransactionPropaneInspectionAppliance>
    {
        Activity activity;
        List<TransactionPropaneInspectionAppliance> applianceList;

        public PropaneInspectionApplianceListFragmentRowAdapter(Activity activity, List<TransactionPropaneInspectionAppliance> applianceList)
        {
            this.activity = activity;
            this.applianceList = applianceList;
        }

        public override TransactionPropaneInspectionAppliance this[int position]
        {
            get { return applianceList[position]; }
        }

        public override int Count
        {
            get { return applianceList.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// The position doubles as the row id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {


            // A recycled row is reused instead of inflating a new one.
            View row = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.PropaneInspectionApplianceListFragmentRow, null);

            long? lookupID = applianceList[position].PropaneApplianceID;

            PropaneAppliance description = DataAccess.Database.Find<PropaneAppliance>(find => find.ID == lookupID.Value);

            if(description != null) row.FindViewById<TextView>(Resource.Id.lblType).Text = description.Description;

            lookupID = applianceList[position].ManufacturerID;

            // Manufacturer text comes from the database record when the ID is set and found;
            // otherwise the row shows the stored ManufacturerCode, such as text typed for an
            // unlisted manufacturer.
            Manufacturer manufacturerDescription = lookupID != null ? DataAccess.Database.Find<Manufacturer>(find => find.ID == lookupID.Value) : null;
            row.FindViewById<TextView>(Resource.Id.lblManufacturer).Text = manufacturerDescription != null ? manufacturerDescription.Description : applianceList[position].ManufacturerCode;
            row.FindViewById<TextView>(Resource.Id.lblVented).Text =  applianceList[position].Vented.ToString();

            return row;
        }
    }
}
