/*
 * Lists the regulators held in the hosting PropaneInspectionActivity's PropaneRegulators list and
 * lets the user add, edit or delete them. The row adapter gets that same list instance, so any
 * change to it shows after the adapter is rebuilt. Tapping a row enables Edit and Delete. Add and
 * Edit open PropaneInspectionRegulatorDetailFragment through the activity's SetFragment, passing
 * -1 for a new entry or the checked position for an existing one. Delete asks for confirmation,
 * removes the regulator and its pressure tests, then rebuilds the list. Every handler casts
 * Activity to PropaneInspectionActivity, so only that activity can host this fragment.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.BusinessLayer;
using System;
using System.Collections.Generic;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Presentation
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PropaneInspectionRegulatorListFragment : Fragment
    {
        View view;
        PropaneInspectionRegulatorListFragmentRowAdapter regulatorAdapter;
        ListView lstRegulators;
        ImageButton btnEdit, btnDelete;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.propane_inspection_regulator_listing, container, false);

            lstRegulators = view.FindViewById<ListView>(Resource.Id.got_activitylist_listview);
            lstRegulators.FastScrollEnabled = true;

            lstRegulators.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(lstRegulators_ItemClick);

            // Single choice makes CheckedItemPosition follow the tapped row; the Edit and Delete
            // handlers read it, and it is -1 while no row is checked.
            lstRegulators.ChoiceMode = ChoiceMode.Single;
            lstRegulators.SetSelector(Resource.Drawable.listview_selected_background);

            // Add
            var btnAdd = view.FindViewById<ImageButton>(Resource.Id.btnAdd);
            btnAdd.Click += btnAdd_Click;

            // Edit
            btnEdit = view.FindViewById<ImageButton>(Resource.Id.btnEdit);
            btnEdit.Click += btnEdit_Click;

            // Delete
            btnDelete = view.FindViewById<ImageButton>(Resource.Id.btnDelete);
            btnDelete.Click += btnDelete_Click;

            GetData();
            return view;
        }

        private void GetData()
        {
            // Edit and Delete are turned off on every rebuild, so after a delete the user must tap
            // a row again before either acts.
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;
            // The adapter reads the activity's list directly rather than a snapshot, so a new
            // adapter shows the list as it is now.
            regulatorAdapter = new PropaneInspectionRegulatorListFragmentRowAdapter(Activity, ((PropaneInspectionActivity)Activity).PropaneRegulators);
            lstRegulators.Adapter = regulatorAdapter;
        }

        private void lstRegulators_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btnEdit.Enabled = true;
            btnDelete.Enabled = true;
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.ActionBarAdd, new PropaneInspectionRegulatorDetailFragment(-1), true);
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            // Guards against a click while no row is checked, which could happen if the buttons
            // were enabled without a selection.
            if (lstRegulators.CheckedItemPosition > -1)
            {
                int index = lstRegulators.CheckedItemPosition;
                // Drops the checked row before switching fragments; the index has already been
                // copied for the detail fragment.
                lstRegulators.ClearChoices();
                ((PropaneInspectionActivity)Activity).SetFragment(Resource.String.ActionBarEdit, new PropaneInspectionRegulatorDetailFragment(index), true);
            }
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (lstRegulators.CheckedItemPosition > -1)
            {
                new Android.App.AlertDialog.Builder(view.Context).SetMessage(this.GetString(Resource.String.error_delete, this.GetString(Resource.String.equipment)))
                    .SetPositiveButton(Resource.String.prompt_yes, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            // The position is read when Yes is tapped, not when the dialog opened.
                            // Pressure tests are linked to a regulator by serial number, so every
                            // test whose Regulator equals this serial is removed with it.
                            TransactionPropaneInspectionRegulator regulator = ((PropaneInspectionActivity)Activity).PropaneRegulators[lstRegulators.CheckedItemPosition];
                            ((PropaneInspectionActivity)Activity).PropaneRegulators.Remove(regulator);
                            ((PropaneInspectionActivity)Activity).PressureTests.RemoveAll(d => d.Regulator == regulator.SerialNumber);
                            // Rebuilds the adapter so the removed row disappears and the buttons
                            // are disabled again.
                            GetData();
                        })
                        .SetNegativeButton(Resource.String.prompt_no, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            // No leaves both lists untouched; the dialog just closes.
                            return;
                        }).SetCancelable(true).Create().Show();
            }
        }

    }

    /// <summary>
    /// Supplies one row per regulator from the list passed in, so Count follows that list as it
    /// grows or shrinks.
    /// </summary>
    public class PropaneInspectionRegulatorListFragmentRowAdapter : BaseAdapter<TransactionPropaneInspectionRegulator>
    {
        Activity activity;
        List<TransactionPropaneInspectionRegulator> regulatorList;

        public PropaneInspectionRegulatorListFragmentRowAdapter(Activity activity, List<TransactionPropaneInspectionRegulator> regulatorList)
        {
            this.activity = activity;
            this.regulatorList = regulatorList;
        }

        public override TransactionPropaneInspectionRegulator this[int position]
        {
            get
            {
                return regulatorList[position];
            }
        }


        public override int Count
        {
            get
            {
                return regulatorList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // The row id is just the position, which matches the index the fragment passes to the
            // detail fragment.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Inflates a row only when the ListView has no recycled view to reuse.
            View view = convertView ?? activity.LayoutInflater.Inflate


                                                (Resource.Layout.propane_inspection_regulator_listing_row, null);

            view.FindViewById<TextView>(Resource.Id.txtRegSerial).Text = regulatorList[position].SerialNumber;
            long lookupID = regulatorList[position].PropaneRegulatorTypeID;
            // Looks up the type description by ID and shows an empty string when no
            // PropaneRegulatorType row matches.
            view.FindViewById<TextView>(Resource.Id.txtRegType).Text = DataAccess.Database.Find<PropaneRegulatorType>(find => find.ID == lookupID)?.Description ?? "";
            lookupID = regulatorList[position].ManufacturerID;
            // If no Manufacturer row has this ID, the regulator's stored ManufacturerCode is shown
            // instead, so a typed-in manufacturer still appears.
            view.FindViewById<TextView>(Resource.Id.txtRegManufacturer).Text = DataAccess.Database.Find<Manufacturer>(find => find.ID == lookupID)?.Description ?? regulatorList[position].ManufacturerCode;


            return view;
        }
    }
}
