/*
 * Edits one capped-opening location of the current propane inspection. It fills a spinner with
 * every appliance-location master row plus an extra OTHER row whose ID is long.MaxValue and which
 * reveals a free-text description box. Given an index, it preselects that entry's stored location
 * and restores the typed text for OTHER. Saving appends a new entry when the index is negative or
 * overwrites the indexed one in the activity's Locations list, then closes the sub-step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using static Android.Widget.AdapterView;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using Java.Util;

namespace SelviZa.Presentation
{
    public class PropaneInspectionCappedOpeningsLocationFragment : Fragment
    {
        private Spinner spnLocation;
        private EditText txtLocationDescription;
        /// <summary>
        /// Master rows loaded from the database, with the OTHER row added last.
        /// </summary>
        private List<PropaneApplianceLocation> applianceLocation;
        /// <summary>
        /// A negative value means a new entry; otherwise it is a position in the activity's
        /// Locations list.
        /// </summary>
        private int index = -1;

        // Android recreates a fragment through this constructor; the activity then shows its
        // first step again.
        public PropaneInspectionCappedOpeningsLocationFragment()
        {
        }

        public PropaneInspectionCappedOpeningsLocationFragment(int index)
        {
            this.index = index;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // use this to return your custom view for this Fragment
            View view = inflater.Inflate(Resource.Layout.PropaneOpeningLocation_Manual_Fragment, container, false);

            ImageButton btnSave = view.FindViewById<ImageButton>(Resource.Id.btn_SAVE);
            btnSave.Click += btnSave_Click;

            // Reloaded each time the view is created, so the OTHER row is added to a fresh list
            // and never twice.
            applianceLocation = DataAccess.Database.Table<PropaneApplianceLocation>().ToList();
            // Sentinel row: ID long.MaxValue marks a free-text location, with an empty code and
            // OTHER shown as its description.
            applianceLocation.Add(new PropaneApplianceLocation() { ID = long.MaxValue, Code = "", Description = "OTHER" });

            spnLocation = view.FindViewById<Spinner>(Resource.Id.spnLocation);
            spnLocation.Adapter = new PropaneInspectionCappedOpeningsLocationAdapter(Activity, applianceLocation);
            spnLocation.ItemSelected += spnLocation_ItemSelected;

            txtLocationDescription = view.FindViewById<EditText>(Resource.Id.txtLocationDescription);

            if (index > -1)
            {
                // Maps the stored LocationID back to a spinner row by ID; a stored long.MaxValue
                // finds the last row, OTHER.
                int selectedIndex = applianceLocation.FindIndex(find => find.ID == (Activity as PropaneInspectionActivity).Locations[index].LocationID);
                // If no master row matches, the spinner keeps its default first row.
                if (selectedIndex > -1)
                    spnLocation.SetSelection(selectedIndex);

                // Typed text is restored only for OTHER entries; for the others the description
                // comes from the master row.
                if ((Activity as PropaneInspectionActivity).Locations[index].LocationID == long.MaxValue)
                    txtLocationDescription.Text = (Activity as PropaneInspectionActivity).Locations[index].Location;
            }

            return view;
        }

        void spnLocation_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            // Invisible hides the box but keeps its space in the layout, so the layout does not
            // shift when switching to and from OTHER.
            txtLocationDescription.Visibility = (e.Id == long.MaxValue ? ViewStates.Visible : ViewStates.Invisible);
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Only a non-negative item id leads to a write; CloseSubStep below runs in either
            // case, so leaving without a selection saves nothing.
            if (spnLocation.SelectedItemId > -1)
            {
                if (index < 0)
                {
                    (Activity as PropaneInspectionActivity).Locations.Add(new TransactionPropaneInspectionLocation());
                    // After appending, index points at the new entry, so a later save from this
                    // same fragment overwrites it instead of adding again.
                    index = ((PropaneInspectionActivity)Activity).Locations.Count - 1;
                }

                (Activity as PropaneInspectionActivity).Locations[index].LocationID = spnLocation.SelectedItemId;
                (Activity as PropaneInspectionActivity).Locations[index].Location = (spnLocation.SelectedItemId == long.MaxValue ? txtLocationDescription.Text : applianceLocation[spnLocation.SelectedItemPosition].Description);
            }

            (Activity as PropaneInspectionActivity).CloseSubStep();
        }
    }
}
