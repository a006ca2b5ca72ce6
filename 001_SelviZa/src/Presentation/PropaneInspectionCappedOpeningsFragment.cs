/*
 * Shows the number of capped openings and the list of opening locations held in the hosting
 * PropaneInspectionActivity's shared Locations list. Add and Edit open
 * PropaneInspectionCappedOpeningsLocationFragment, passing -1 for a new entry or the checked row's
 * position for an existing one, and that fragment writes straight into the same list. Delete asks
 * for confirmation, removes the checked entry and rebuilds the list. Edit and Delete stay disabled
 * until a row is tapped, and are disabled again each time the list is rebuilt.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using System.IO;
using System.Linq.Expressions;
using static Android.Widget.AdapterView;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class PropaneInspectionCappedOpeningsFragment : Fragment
    {
        /// <summary>
        /// Kept as a field so the delete dialog can take its Context after OnCreateView has
        /// returned.
        /// </summary>
        View view;
        /// <summary>
        /// Public, so other classes can reach the entered count; it is filled from the inspection
        /// header when the view is created.
        /// </summary>
        public EditText txtCappedOpenings;
        ListView lstLocations;
        ImageButton btnEdit, btnDelete;
        PropaneInspectionCappedOpeningsLocationListAdapter locationAdapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            view = inflater.Inflate(Resource.Layout.PropaneOpeningLocation_List, container, false);

            txtCappedOpenings = view.FindViewById<EditText>(Resource.Id.txtCappedOpenings);
            // Restricts the box to numeric input through the business-layer filter, with the
            // arguments given as they stand.
            new SelviZa.BusinessLayer.SetInputFilter().Numeric(txtCappedOpenings, 1, 2, false);

            lstLocations = view.FindViewById<ListView>(Resource.Id.lstLocations);
            lstLocations.FastScrollEnabled = true;
            // The tap only enables the buttons; the checked row itself comes from single choice
            // mode and is read later through CheckedItemPosition.
            lstLocations.ItemClick += lstTanks_ItemClick;
            lstLocations.ChoiceMode = ChoiceMode.Single;
            lstLocations.SetSelector(Resource.Drawable.listview_selector);

            ImageButton btnAdd = view.FindViewById<ImageButton>(Resource.Id.btn_Add);
            btnAdd.Click += btnAdd_Click;

            btnEdit = view.FindViewById<ImageButton>(Resource.Id.btn_Edit);
            btnEdit.Click += btnEdit_Click;

            btnDelete = view.FindViewById<ImageButton>(Resource.Id.btn_Delete);
            btnDelete.Click += btnDelete_Click;

            // Every cast to PropaneInspectionActivity assumes that activity hosts the fragment;
            // under any other host the cast gives null and the member access throws.
            txtCappedOpenings.Text = (Activity as PropaneInspectionActivity).Header.CappedOpenings.ToString();

            GetData();

            return view;
        }

        /// <summary>
        /// Builds a new adapter over the activity's live Locations list and disables Edit and
        /// Delete, because after a rebuild no row is known to be checked; it runs at view creation
        /// and after each delete.
        /// </summary>
        private void GetData()
        {
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;

            locationAdapter = new PropaneInspectionCappedOpeningsLocationListAdapter(Activity, (Activity as PropaneInspectionActivity).Locations);
            lstLocations.Adapter = locationAdapter;
        }

        void lstTanks_ItemClick(object sender, ItemClickEventArgs e)
        {
            btnEdit.Enabled = true;
            btnDelete.Enabled = true;
        }

        void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Index -1 makes the location editor append a new entry when saved, rather than
            // overwrite one.
            PropaneInspectionCappedOpeningsLocationFragment frag = new PropaneInspectionCappedOpeningsLocationFragment(-1);
            (Activity as PropaneInspectionActivity).SetFragment(Resource.String.PropaneCappedOpenings, frag, true);
        }

        void btnEdit_Click(object sender, System.EventArgs e)
        {
            // CheckedItemPosition is -1 when no row is checked, so both Edit and Delete do nothing
            // without a selection.
            if (lstLocations.CheckedItemPosition > -1)
            {
                var position = lstLocations.CheckedItemPosition;
                // The position is copied first because ClearChoices resets CheckedItemPosition,
                // and clearing stops the old row from staying checked.
                lstLocations.ClearChoices();

                PropaneInspectionCappedOpeningsLocationFragment frag = new PropaneInspectionCappedOpeningsLocationFragment(position);
                (Activity as PropaneInspectionActivity).SetFragment(Resource.String.PropaneCappedOpenings, frag, true);
            }
        }

        void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (lstLocations.CheckedItemPosition > -1)
            {
                // The checked position is read again only when Yes is pressed, and the entry at
                // that position is removed from the shared list; the negative button and
                // cancelling leave the list untouched.
                Android.App.AlertDialog dialog = new Android.App.AlertDialog.Builder(view.Context)
                    .SetMessage(GetString(Resource.String.string100708, Application.Context.GetString(Resource.String.string100258)))
                    .SetPositiveButton(Resource.String.string100713, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        (Activity as PropaneInspectionActivity).Locations.Remove((Activity as PropaneInspectionActivity).Locations[lstLocations.CheckedItemPosition]);
                        // Rebinding shows the shorter list and disables Edit and Delete again.
                        GetData();
                    })
                    .SetNegativeButton(Resource.String.string100710, (alertDialogSender, alertDialogEventArgs) =>
                    {
                    })
                    .SetCancelable(true)
                    .Create();

                dialog.Show();
            }
        }
    }
}
