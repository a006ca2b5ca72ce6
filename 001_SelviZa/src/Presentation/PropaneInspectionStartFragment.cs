/*
 * Builds the first page of a propane inspection. It shows the customer stop from the
 * QuickEntryInvoice singleton's primary stop, and fills a spinner with every PropaneStructureType
 * row from the database. It also loads the current values of the activity's Header into the type,
 * completed-check and location controls. StructureTypeAdapter binds each structure type to a
 * one-line spinner row showing its Description.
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
using System.Linq;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PropaneInspectionStartFragment : Fragment
    {
        private List<StructureType> structureTypes;

        /// <summary>
        /// Public, so code outside this fragment can read the edited values from these controls;
        /// OnCreateView seeds them from Header.
        /// </summary>
        public Spinner spnType;
        public CheckBox chkCompletedCheck;
        public EditText txtPhysicalLocation;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.PropaneInspection_Start, container, false);
            view.FindViewById<TextView>(Resource.Id.textViewCompanyName).Text = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.Name;
            view.FindViewById<TextView>(Resource.Id.txtStreet).Text = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.Address1;
            // Builds "City, State ZIP"; for example City "Austin", State "TX" and ZIP "78701" give
            // "Austin, TX 78701".
            view.FindViewById<TextView>(Resource.Id.txtCityStateZip).Text = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.City + ", " + QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.State + " " + QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.ZIP;
            view.FindViewById<TextView>(Resource.Id.txtPhone).Text = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop.Phone;

            // The rows keep the order the table returns them in. The same list backs the adapter,
            // so list index equals spinner position.
            var structureTypes = DataAccess.Database.Table<PropaneStructureType>().ToList();
            spnType = view.FindViewById<Spinner>(Resource.Id.spnType);
            spnType.Adapter = new StructureTypeAdapter(Activity, structureTypes);
            chkCompletedCheck = view.FindViewById<CheckBox>(Resource.Id.chkCompletedCheck);
            txtPhysicalLocation = view.FindViewById<EditText>(Resource.Id.txtPhysicalLocation);

            if (((PropaneInspectionActivity)Activity).Header.StructureTypeID.HasValue)
            {
                // Maps the stored ID to a spinner position by its index among the loaded IDs. For
                // example, IDs [3, 7, 9] with StructureTypeID 7 give position 1. If the ID is not
                // among the rows, IndexOf yields -1.
                spnType.SetSelection(structureTypes.Select(d => d.ID).ToList().IndexOf(((PropaneInspectionActivity)Activity).Header.StructureTypeID.Value));
            }
            // These two controls are filled from Header unconditionally, unlike the spinner, which
            // is set only when StructureTypeID has a value.
            chkCompletedCheck.Checked = ((PropaneInspectionActivity)Activity).Header.CompletedCheck;
            txtPhysicalLocation.Text = ((PropaneInspectionActivity)Activity).Header.PhysicalLocation;

            return view;
        }
    }

    /// <summary>
    /// Presents PropaneStructureType rows in a spinner, holding a reference to the caller's list
    /// rather than a copy.
    /// </summary>
    public class StructureTypeAdapter : BaseAdapter<PropaneStructureType>
    {
        private Activity activity;
        private List<PropaneStructureType> structureTypes;

        public StructureTypeAdapter(Activity activity, List<PropaneStructureType> structureTypes)
        {
            this.activity = activity;
            this.structureTypes = structureTypes;
        }

        public override PropaneStructureType this[int position]
        {
            get { return structureTypes[position]; }
        }

        public override int Count
        {
            get { return structureTypes.Count; }
        }

        public override long GetItemId(int position)
        {
            // Uses the database ID as the item ID, so the spinner's selected ID is the structure
            // type's ID, not its position.
            return structureTypes[position].ID;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses a recycled row when one is offered and only inflates the platform's simple
            // spinner item otherwise; the closed spinner and its drop-down rows both show
            // Description.
            View view = convertView ?? activity.LayoutInflater.Inflate(Android.Resource.Layout.SimpleSpinnerItem, null);
            view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = structureTypes[position].Description;
            return view;
        }
    }
}
