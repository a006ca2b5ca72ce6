/*
 * Edits one regulator record in the hosting PropaneInspectionActivity's PropaneRegulators list, or
 * creates one when no index is given and index stays -1. OnCreateView loads regulator types,
 * regulator manufacturers and pressure units from the database and binds them to spinners. When
 * editing, it fills the form from the stored record and locks the serial number and manufacturer
 * if the record matches equipment on the current stop. Comments are edited in InputStringActivity
 * and come back through OnActivityResult. btnSave_Click appends a record if needed, copies every
 * field into it and asks the activity to close the sub-step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using Android.Text;

namespace SelviZa.Presentation
{
    public class PropaneInspectionRegulatorDetailFragment : Fragment
    {

        View view;

        TextView lblSerialNumber;
        EditText txtSerialNumber;
        Button btnAutoSerialNumber;

        Spinner spnType;

        Spinner spnManufacturer;

        EditText txtModelNumber;
        EditText txtCodeDate;

        EditText txtLockupPressure;
        Spinner spnPressureUnit;

        LinearLayout llManufacturedDate;

        LinearLayout llManufacturerText;
        EditText txtManufacturer;

        TextView lblManufacturedYear;
        EditText txtManufacturedYear;

        /// <summary>
        /// Sorted by Code, with a blank entry of ID -1 put first so the spinner can show no type.
        /// </summary>
        List<PropaneRegulatorType> type;

        /// <summary>
        /// Ends with an OTHER entry whose ID is long.MaxValue; that value is the marker for a
        /// manufacturer typed in as free text.
        /// </summary>
        List<Manufacturer> manufacturer;

        /// <summary>
        /// Set only when the edited record matches equipment on the current stop; while it is null,
        /// saving writes EquipmentID -1.
        /// </summary>
        Equipment selectedEquipment;

        /// <summary>
        /// -1 means a new record; the first save replaces it with the position of the appended
        /// record.
        /// </summary>
        int index = -1;
        private List<PropanePressureUnit> units = new List<PropanePressureUnit>();

        /// <summary>
        /// Held here because the text comes back from another activity, and saving a new record
        /// copies it then.
        /// </summary>
        string comments = "";
        // Android recreates a fragment through this constructor; the activity then shows its
        // first step again.
        public PropaneInspectionRegulatorDetailFragment()
        {
        }

        /// <summary>
        /// The index is a position in the activity's PropaneRegulators list.
        /// </summary>
        public PropaneInspectionRegulatorDetailFragment(int index)
        {
            this.index = index;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            base.OnCreateView(inflater, container, savedInstanceState);

            view = inflater.Inflate(Resource.Layout.PropaneInspectionRegulatorDetailFragment, container, false);

            view.FindViewById<ImageButton>(Resource.Id.btnSave).Click += btnSave_Click;

            type = DataAccess.Database.Table<PropaneRegulatorType>().OrderBy(d=>d.Code).ToList();
            // The blank entry goes in after sorting, so it stays at position 0.
            type.Insert(0, new PropaneRegulatorType() { ID = -1, Code = "", Description = "" });

            manufacturer = DataAccess.Database.Table<Manufacturer>().Where(find => find.ForRegulator == true).OrderBy(d=>d.Code).ToList();
            manufacturer.Add(new Manufacturer() { ID = long.MaxValue, Code="", Description = "OTHER" });  

            txtSerialNumber = view.FindViewById<EditText>(Resource.Id.txtSerialNumber);
            // Removing before adding leaves exactly one handler attached; the same pattern is used
            // for the label and the auto button.
            txtSerialNumber.TextChanged -= txtSerialNumber_TextChanged;
            txtSerialNumber.TextChanged += txtSerialNumber_TextChanged;

            lblSerialNumber = view.FindViewById<TextView>(Resource.Id.lblSerialNumber);
            // Tapping the label fills in a generated serial number, just like the button.
            lblSerialNumber.Click -= btnAutoSerialNumber_Click;
            lblSerialNumber.Click += btnAutoSerialNumber_Click;
            btnAutoSerialNumber = view.FindViewById<Button>(Resource.Id.btnAutoSerialNumber);
            btnAutoSerialNumber.Click -= btnAutoSerialNumber_Click;
            btnAutoSerialNumber.Click += btnAutoSerialNumber_Click;

            spnType = view.FindViewById<Spinner>(Resource.Id.spnType);
            spnType.Adapter = new PropaneInspectionRegulatorDetailFragmentTypeAdapter(Activity, type);
            spnType.ItemSelected += spnType_ItemSelected;

            spnManufacturer = view.FindViewById<Spinner>(Resource.Id.spnManufacturer);
            spnManufacturer.Adapter = new PropaneInspectionManufacturerAdapter(Activity, manufacturer);
            spnManufacturer.ItemSelected += spnManufacturer_ItemSelected;


            llManufacturerText = view.FindViewById<LinearLayout>(Resource.Id.llManufacturerText);

            llManufacturedDate = view.FindViewById<LinearLayout>(Resource.Id.llManufacturedDate);

            txtManufacturer = view.FindViewById<EditText>(Resource.Id.txtManufacturer);

            lblManufacturedYear = view.FindViewById<TextView>(Resource.Id.lblManufacturedYear);
            txtManufacturedYear = view.FindViewById<EditText>(Resource.Id.txtManufacturedYear);

            txtModelNumber = view.FindViewById<EditText>(Resource.Id.txtModelNumber);
            txtCodeDate = view.FindViewById<EditText>(Resource.Id.txtCodeDate);
            txtLockupPressure = view.FindViewById<EditText>(Resource.Id.txtLockupPressure);
            new SetInputFilter().Numeric(txtLockupPressure,3, 2, false);

            units = DataAccess.Database.Table<PropanePressureUnit>().ToList();
            spnPressureUnit = view.FindViewById<Spinner>(Resource.Id.spnPressureUnit);
            spnPressureUnit.Adapter = new PropaneInspectionLeakPressureCheckFragmentUnitAdapter(Activity, units);

            view.FindViewById<ImageButton>(Resource.Id.btnComments).Click += btnComments_Click;

            // Editing branch: every value below comes from the stored record at index.
            if(index > -1)
            {
                // Finds the stop's equipment entry with the same EquipmentID as the record; test
                // is -1 when there is none.
                int test = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.FindIndex(find => find.EquipmentID == ((PropaneInspectionActivity)Activity).PropaneRegulators[index].EquipmentID);

                if(test > -1)
                {
                    selectedEquipment = DataAccess.Database.Find<Equipment>(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment[test].EquipmentID);

                    txtSerialNumber.Text = selectedEquipment.SerialNumber;
                    // Serial number and manufacturer come from the equipment, so they are locked.
                    txtSerialNumber.Enabled = false;
                    spnManufacturer.Enabled = false;

                    // The year is shown only when the equipment has a manufactured date; otherwise
                    // the whole date row is hidden.
                    if(selectedEquipment.ManufacturedDate != null)
                    {
                        txtManufacturedYear.Text = ((DateTime)selectedEquipment.ManufacturedDate).ToString("yyyy");
                    }
                    else
                    {
                        llManufacturedDate.Visibility = ViewStates.Gone;
                    }

                }
                else
                {
                    txtSerialNumber.Text = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].SerialNumber;
                    // Without matching equipment, the year is editable text instead of a label.
                    lblManufacturedYear.Visibility = ViewStates.Gone;
                    txtManufacturedYear.Visibility = ViewStates.Visible;
                    txtManufacturedYear.Text = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturedYear;
                }


                // Restores the type by ID; if no match is found, the spinner keeps its first,
                // blank entry.
                int temp1 = type.FindIndex(find => find.ID == ((PropaneInspectionActivity)Activity).PropaneRegulators[index].PropaneRegulatorTypeID);

                if(temp1 > -1)
                {
                    spnType.SetSelection(temp1);
                }

                int temp2 = manufacturer.FindIndex(find => find.ID == ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturerID);

                if(temp2 > -1)
                {
                    spnManufacturer.SetSelection(temp2);
                }

                // For OTHER, the free-text manufacturer box gets the stored code back.
                if(((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturerID == long.MaxValue)
                {
                    txtManufacturer.Text = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturerCode;
                }

                // This runs after both branches, so the record's own serial number is what finally
                // shows.
                txtSerialNumber.Text = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].SerialNumber;
                txtModelNumber.Text = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ModelNumber.ToString();
                txtCodeDate.Text = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].CodeDate;
                txtLockupPressure.Text = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].LockupPressure.ToString();

                // The unit is matched by its Code within the loaded units list; an empty stored
                // unit leaves the spinner as it is.
                if(!string.IsNullOrWhiteSpace(((PropaneInspectionActivity)Activity).PropaneRegulators[index].PressureUnit)) spnPressureUnit.SetSelection(units.Select(d => d.Code).ToList().IndexOf(((PropaneInspectionActivity)Activity).PropaneRegulators[index].PressureUnit));

                comments = ((PropaneInspectionActivity)Activity).PropaneRegulators[index].Comments;

            }
            else
            {
                // A new record starts with an editable year box and no label.
                lblManufacturedYear.Visibility = ViewStates.Gone;
                txtManufacturedYear.Visibility = ViewStates.Visible;
            }


            return view;
        }

        private void btnAutoSerialNumber_Click(object sender, EventArgs e)
        {
            // The serial number is the route id, a dash, then the minutes and seconds of the
            // current time; at 10:05:37 it ends in "-0537".
            txtSerialNumber.Text = string.Format("{0}-{1:mmss}", QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.RouteId, DateHelper.CurrentTime);
        }

        void txtSerialNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The auto button shows only while the serial number is blank, so typing hides it and
            // clearing the text brings it back.
            btnAutoSerialNumber.Visibility = string.IsNullOrWhiteSpace(txtSerialNumber.Text) ? ViewStates.Visible : ViewStates.Gone;
        }



        void btnComments_Click(object sender, EventArgs e)
        {
            // These extras set up the input screen: alphanumeric text, up to 200 characters, one
            // line, mixed case and cancellable, starting from the current comments.
            Intent txtIntent = new Intent(Activity, typeof(InputStringActivity));
            txtIntent.PutExtra("Type", (int)InputStringActivity.InputType.AlphaNumeric);
            txtIntent.PutExtra("Description", Activity.GetString(Resource.String.Regulator_NotesHint));
            txtIntent.PutExtra("Length", 200);
            txtIntent.PutExtra("SingleLine", true);
            txtIntent.PutExtra("ForceUppercase", false);
            txtIntent.PutExtra("Input", comments);
            txtIntent.PutExtra("AllowCancel", true);
            txtIntent.PutExtra("InputTypes", (int)InputTypes.ClassText);

            // The btnComments id doubles as the request code that OnActivityResult checks.
            StartActivityForResult(txtIntent, Resource.Id.btnComments);
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only an Ok result for this request changes the comments; a cancel leaves them as
            // they were.
            if(requestCode == Resource.Id.btnComments && resultCode == Result.Ok)
            {
                comments = data.GetStringExtra("Input");

                // An existing record gets the comments at once, even without a save; a new record
                // picks them up when btnSave_Click runs.
                if(index > -1)
                {
                    ((PropaneInspectionActivity)Activity).PropaneRegulators[index].Comments = comments;
                }
            }
        }

        void spnManufacturer_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The free-text manufacturer row is visible only while the selected item's id is
            // long.MaxValue, the OTHER marker.
            llManufacturerText.Visibility = e.Id == long.MaxValue ? ViewStates.Visible : ViewStates.Gone;
        }


        void spnType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
        }

        void btnSave_Click(object sender, EventArgs e)
        {

            // First save of a new record: an empty record is appended and index points at it, so
            // later saves update the same entry.
            if(index < 0)
            {
                ((PropaneInspectionActivity)Activity).PropaneRegulators.Add(new TransactionPropaneInspectionRegulator());
                index = ((PropaneInspectionActivity)Activity).PropaneRegulators.Count - 1;

                // A pressure test entry named after the serial number is added only here, at
                // creation, and only if a serial number was entered.
                if(!string.IsNullOrWhiteSpace(txtSerialNumber.Text)) ((PropaneInspectionActivity)Activity).PressureTests.Add(new TransactionPropaneInspectionRegulatorTest { Regulator = txtSerialNumber.Text });

            }

            // Without matching equipment the record is marked with EquipmentID -1; the serial
            // number set in either branch is then replaced by the text box value.
            if(selectedEquipment == null)
            {
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].EquipmentID = -1;
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].SerialNumber = txtSerialNumber.Text;
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturedYear = txtManufacturedYear.Text;
            }
            else
            {
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].EquipmentID = selectedEquipment.ID;
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].SerialNumber = selectedEquipment.SerialNumber;
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturedYear = txtManufacturedYear.Text;
            }

            ((PropaneInspectionActivity)Activity).PropaneRegulators[index].PropaneRegulatorTypeID = spnType.SelectedItemId;
            ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturerID = spnManufacturer.SelectedItemId;
            ((PropaneInspectionActivity)Activity).PropaneRegulators[index].SerialNumber = txtSerialNumber.Text;
            ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ModelNumber = txtModelNumber.Text;
            ((PropaneInspectionActivity)Activity).PropaneRegulators[index].ManufacturerCode = txtManufacturer.Text;
            ((PropaneInspectionActivity)Activity).PropaneRegulators[index].Comments = comments;
            ((PropaneInspectionActivity)Activity).PropaneRegulators[index].CodeDate = txtCodeDate.Text;

            // Empty or non-numeric text makes the conversion throw, and the catch saves 0.
            try
            {
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].LockupPressure = Convert.ToDecimal(txtLockupPressure.Text);
            }
            catch
            {
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].LockupPressure = 0m;
            }



            // The unit's Code is read at the selected position; a null entry, or any exception
            // while reading it, saves an empty string.
            try
            {
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].PressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnPressureUnit.Adapter)[spnPressureUnit.SelectedItemPosition]?.Code ?? "";
            }
            catch
            {
                ((PropaneInspectionActivity)Activity).PropaneRegulators[index].PressureUnit = "";
            }

            ((PropaneInspectionActivity)Activity).CloseSubStep();

        }



    }

    /// <summary>
    /// Serves the same list object the fragment built, blank first entry included.
    /// </summary>
    public class PropaneInspectionRegulatorDetailFragmentTypeAdapter : BaseAdapter<PropaneRegulatorType>
    {
        List<PropaneRegulatorType> type;
        Activity context;

        public PropaneInspectionRegulatorDetailFragmentTypeAdapter(Activity activity, List<PropaneRegulatorType> type)
        {

            context = activity;
            this.type = type;
        }

        public override int Count
        {
            get
            {
                return type.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return type[position].ToString();
        }

        /// <summary>
        /// Returns the type's ID rather than its position, which is why SelectedItemId in
        /// btnSave_Click is a type ID.
        /// </summary>
        public override long GetItemId(int position)
        {
            return type.ElementAt(position).ID;
        }

        /// <summary>
        /// A position outside the list gives null instead of throwing.
        /// </summary>
        public override PropaneRegulatorType this[int position]
        {
            get
            {
                return position < 0 || position >= type.Count ? null : type[position];
            }
        }


        /// <summary>
        /// The drop-down and the closed spinner use the same row layout, showing code and
        /// description.
        /// </summary>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.PropaneInspectionRegulatorDetailFragmentRow, parent, false);

            row.FindViewById<TextView>(Resource.Id.txtCode).Text = type[position].Code;
            row.FindViewById<TextView>(Resource.Id.txtDescription).Text = type[position].Description.ToString();

            return row;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.PropaneInspectionRegulatorDetailFragmentRow, parent, false);

            row.FindViewById<TextView>(Resource.Id.txtCode).Text = type[position].Code;
            row.FindViewById<TextView>(Resource.Id.txtDescription).Text = type[position].Description.ToString();

            return row;

        }
    }
}
