/*
 * Edits one tank in the hosting PropaneInspectionActivity's PropaneTanks list: index -1 creates a
 * new entry, otherwise index is the tank's position. OnCreateView loads the manufacturers sorted
 * by code, adds an "OTHER" entry with ID Int64.MaxValue, and fills the fields from the tank. When
 * the tank's EquipmentID matches customer equipment on the current stop, the serial number and
 * manufacturer come from that Equipment record. Comments are edited in InputStringActivity and
 * come back through OnActivityResult. Save requires a serial number, adds a row for a new tank,
 * writes every field, then calls the activity's CloseSubStep. A second adapter shows Equipment
 * serial numbers, and capacity in its drop-down rows.
 */
using Android.App;
using Android.Content;
using System.Linq;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer;
using System;
using System.Collections.Generic;

namespace SelviZa.Presentation
{
	public class PropaneInspectionTankDetailFragment : Fragment
	{
	    private EditText txtSerialNumber;
	    private EditText txtDistance;
	    private EditText txtTagNumber;
	    private EditText txtSize;
	    private Spinner spnManufacturer;
	    private LinearLayout llManufacturedDate, llManufacturerText;
	    private EditText txtManufacturer;
	    private TextView lblManufacturedYear;
	    private EditText txtManufacturedYear;

        /// <summary>
        /// Spinner source list; its last entry is always the appended OTHER manufacturer, which
        /// code below selects by position.
        /// </summary>
        System.Collections.Generic.List<Manufacturer> manufacturer = new System.Collections.Generic.List<Manufacturer>();
        /// <summary>
        /// Set only in edit mode when the tank links to customer equipment on the current stop;
        /// null means the tank is saved as unlinked.
        /// </summary>
        Equipment selectedEquipment = null;
	    /// <summary>
	    /// -1 means a new tank; Save replaces it with the new row's position, so saving again
	    /// updates that row instead of adding another.
	    /// </summary>
	    private int index = -1;
	    /// <summary>
	    /// Holds the comment text between the comments activity and Save, for new tanks that have
	    /// no row to write to yet.
	    /// </summary>
	    private string comments = "";

        // Android recreates a fragment through this constructor; the activity then shows its
        // first step again.
        public PropaneInspectionTankDetailFragment()
        {
        }

        /// <summary>
        /// Called with -1 for a new tank or with the tank's position in PropaneTanks for an edit.
        /// </summary>
        public PropaneInspectionTankDetailFragment(int index)
	    {
            this.index = index;
	    }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View v = inflater.Inflate(Resource.Layout.propane_inspection_tank_detail, container, false);

            // Save
            var btnSave = v.FindViewById<ImageButton>(Resource.Id.btnHeaderSave);
            btnSave.Click += btnSave_Click;

            manufacturer = DataAccess.Database.Table <Manufacturer>().OrderBy(d => d.Code).ToList();
            // The OTHER entry is added after sorting, so it stays last; Int64.MaxValue is its
            // marker for a free-text manufacturer.
            manufacturer.Add(new Manufacturer()
            {
                ID = Int64.MaxValue,
                Code = "",
                Description = "OTHER"
            });

            txtSerialNumber = v.FindViewById<EditText>(Resource.Id.tankSerialNumber);
            txtDistance = v.FindViewById<EditText>(Resource.Id.tankDistance);
            new SetInputFilter().Numeric(txtDistance, 3, 2);
            txtTagNumber = v.FindViewById<EditText>(Resource.Id.tankTagNumber);
            txtSize = v.FindViewById<EditText>(Resource.Id.tankSize);
            new SetInputFilter().Numeric(txtSize, 5, 2);

            spnManufacturer = v.FindViewById<Spinner>(Resource.Id.tankSpnManufacturer);
            spnManufacturer.Adapter = new PropaneInspectionManufacturerAdapter(this.Activity, manufacturer);
            // The handler compares the selected item id with Int64.MaxValue to show or hide the
            // free-text manufacturer row.
            spnManufacturer.ItemSelected += spnManufacturer_ItemSelected;
            llManufacturerText = v.FindViewById<LinearLayout>(Resource.Id.tankLLManufacturerText);
            llManufacturedDate = v.FindViewById<LinearLayout>(Resource.Id.tankLLManufacturedDate);
            txtManufacturer = v.FindViewById<EditText>(Resource.Id.tankTxtManufacturer);
            lblManufacturedYear = v.FindViewById<TextView>(Resource.Id.tankLblManufacturedYear);
            txtManufacturedYear = v.FindViewById<EditText>(Resource.Id.tankTxtManufacturedYear);

            // Comments
            var btnComments = v.FindViewById<ImageButton>(Resource.Id.tankBtnComments);
            btnComments.Click += btnComments_Click;

            // Determine mode
            if (index > -1)
            {
                // Edit
                int eqIndex = (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment.FindIndex(find => find.EquipmentID == ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].EquipmentID));
                // eqIndex is -1 when the tank's EquipmentID matches no equipment on the current
                // stop, for example the -1 Save writes for unlinked tanks.
                if (eqIndex > -1)
                {
                    selectedEquipment = DataAccess.Database.Find<Equipment>(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerEquipment[eqIndex].EquipmentID);
                    txtSerialNumber.Text = selectedEquipment.SerialNumber;
                    // The serial field is locked because Save takes the serial from the equipment
                    // record, not from the text box.
                    txtSerialNumber.Enabled = false;

                    // A negative Capacity leaves the size blank here; later in this method the
                    // tank's stored Size replaces this text in either case.
                    if (selectedEquipment.Capacity > -1)
                    {
                        txtSize.Text = selectedEquipment.Capacity.ToString();
                    }

                    if (selectedEquipment.ManufacturedDate != null)
                    {
                        // A linked tank shows the year from the equipment as a read-only label;
                        // with no date the whole year row is hidden.
                        lblManufacturedYear.Text = ((DateTime)selectedEquipment.ManufacturedDate).ToString("yyyy");
                    }
                    else
                    {
                        llManufacturedDate.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    // An unlinked tank gets its stored serial and an editable year field instead
                    // of the label.
                    txtSerialNumber.Text = ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].SerialNumber;
                    txtSerialNumber.Visibility = ViewStates.Visible;
                    lblManufacturedYear.Visibility = ViewStates.Gone;
                    txtManufacturedYear.Visibility = ViewStates.Visible;
                    txtManufacturedYear.Text = ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturedYear;
                }

                // Runs after selectedEquipment is resolved, because it chooses the spinner row
                // from that equipment's ManufacturerID.
                SetEquipmentManufacturer();


                txtDistance.Text = ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Distance.ToString();
                txtTagNumber.Text = ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].TagNumber;
                txtSize.Text = ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Size.ToString();
                // Loads the stored comments so the comments screen opens with them and Save writes
                // them back unchanged unless edited.
                comments = ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Comments;


            }
            else
            {
                // New
                lblManufacturedYear.Visibility = ViewStates.Gone;
                txtManufacturedYear.Visibility = ViewStates.Visible;
            }

            return v;
        }

        private void btnComments_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity, typeof(InputStringActivity));
            intent.PutExtra("Type", 0);
            intent.PutExtra("Description", this.Activity.GetString(Resource.String.details_comments_hint));
            intent.PutExtra("Length", 200);
            intent.PutExtra("SingleLine", true);
            intent.PutExtra("ForceUppercase", false);
            intent.PutExtra("Input", comments);
            intent.PutExtra("AllowCancel", true);
            intent.PutExtra("InputTypes", 0x00000001);
            // The button's resource id doubles as the request code, and OnActivityResult checks
            // that same value.
            StartActivityForResult(intent, Resource.Id.tankBtnComments);
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == Resource.Id.tankBtnComments && resultCode == Result.Ok)
            {
                // When editing, the text is written to the tank at once, so it stays even if Save
                // is never pressed; a new tank keeps it only in the field.
                comments = data.GetStringExtra("Input");
                if (index > -1)
                {
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Comments = comments;
                }
            }
        }

        private void spnManufacturer_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The free-text manufacturer row shows only while OTHER is selected.
            llManufacturerText.Visibility = e.Id == Int64.MaxValue ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SetEquipmentManufacturer()
        {
            // With no linked equipment the lookup uses -1, and a miss goes on to the tank's own
            // stored manufacturer.
            int position = manufacturer.FindIndex(find => (find.ID == (selectedEquipment?.ManufacturerID ?? -1)));
            if (position > -1)
            {
                spnManufacturer.SetSelection(position);
                if (selectedEquipment.Capacity > -1)
                {
                    txtSize.Text = selectedEquipment.Capacity.ToString();
                }
                else
                {
                    txtSize.Text = "";
                }
            }
            else if (index > -1)
            {
                // No Equipment Manager. If a tank is edited, set the manufacturer and
                // manufacturer code if available.
                if (((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturerID == Int64.MaxValue)
                {
                    // Int64.MaxValue marks a typed manufacturer, so the last spinner row (OTHER)
                    // is chosen and the saved code goes back in the text box.
                    spnManufacturer.SetSelection(manufacturer.Count - 1);
                    txtManufacturer.Text = ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturerCode;
                }
                else
                {
                    // Otherwise the row is matched by manufacturer code; if no code matches, the
                    // spinner keeps its default selection.
                    position = manufacturer.FindIndex(find => (find.Code == ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturerCode));
                    if (position > -1)
                    {
                        spnManufacturer.SetSelection(position);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the form into PropaneTanks only when the serial number is not blank; otherwise it
        /// shows an alert and saves nothing.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Required Fields
            if (!string.IsNullOrWhiteSpace(txtSerialNumber.Text))
            {
                if (index < 0)
                {
                    // New Detail Row
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks.Add(new TransactionPropaneInspectionTank());

                    // The new row is last, so its position is Count - 1.
                    index = ((PropaneInspectionActivity)this.Activity).PropaneTanks.Count - 1;
                }

                // Unlinked tanks store EquipmentID -1 and the typed serial; linked tanks store the
                // equipment's ID and serial.
                if (selectedEquipment == null)
                {
                    // Not a piece of Equipment
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].EquipmentID = -1;
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].SerialNumber = txtSerialNumber.Text;
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturedYear = txtManufacturedYear.Text;
                }
                else
                {
                    // Selected Equipment
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].EquipmentID = selectedEquipment.ID;
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].SerialNumber = selectedEquipment.SerialNumber;
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturedYear = txtManufacturedYear.Text;
                }

                // Set the Manufacturer ID
                ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturerID = spnManufacturer.SelectedItemId;
                // The typed code is stored only for OTHER, so for any other manufacturer the tank
                // keeps its earlier ManufacturerCode. Below, Size and Distance become zero when
                // their text does not parse, for example "" throws in Convert.ToDecimal and is
                // caught.
                if (spnManufacturer.SelectedItemId == Int64.MaxValue)
                {
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].ManufacturerCode = txtManufacturer.Text;
                }

                // Size
                try
                {
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Size = Convert.ToDecimal(txtSize.Text);
                }
                catch
                {
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Size = decimal.Zero;
                }

                // Distance
                try
                {
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Distance = Convert.ToDecimal(txtDistance.Text);
                }
                catch
                {
                    ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Distance = decimal.Zero;
                }

                ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].TagNumber = txtTagNumber.Text;
                ((PropaneInspectionActivity)this.Activity).PropaneTanks[index].Comments = comments;


                // Close
                ((PropaneInspectionActivity)this.Activity).CloseSubStep();
            }
            else
            {
                // Alert
                new Android.App.AlertDialog.Builder(this.Activity).SetMessage(Resource.String.error_serial_required)
                    .SetPositiveButton(Resource.String.prompt_ok, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            // OK only closes the alert; the fragment stays open for the serial
                            // number to be entered.
                            return;
                        }).SetCancelable(true).Create().Show();
            }
        }
    }

    /// <summary>
    /// Spinner adapter over Equipment: the closed spinner shows the serial number, and drop-down
    /// rows also show capacity when it is set.
    /// </summary>
    public class PropaneInspectionTankDetailFragmentSerialNumberAdapter : BaseAdapter<Equipment>, ISpinnerAdapter
    {
        List<Equipment> equipment;
        Activity context;

        public PropaneInspectionTankDetailFragmentSerialNumberAdapter(Activity activity, List<Equipment> equipment)
        {
            this.context = activity;
            this.equipment = equipment;
        }

        public override int Count
        {
            get { return this.equipment.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return equipment[position].ToString();
        }

        public override long GetItemId(int position)
        {
            // The item id is the Equipment ID, not the position, so a selected id can be passed
            // straight to a database lookup.
            return equipment.ElementAt(position).ID;
        }

        public override Equipment this[int position]
        {
            get
            {
                // Out-of-range positions give null here, while GetView and GetDropDownView index
                // the list directly.
                if (position < 0 || position >= equipment.Count)
                {
                    return null;
                }

                return this.equipment[position];
            }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when given one and inflates only when convertView is null.
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.propane_inspection_tank_detail_row, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.tankTxtRowSerialNumber).Text = equipment[position].SerialNumber;


            // A negative capacity hides the size text; the view may be recycled, so visibility is
            // set in both branches.
            if (equipment[position].Capacity > -1)
            {
                view.FindViewById<TextView>(Resource.Id.tankTxtRowSize).Text = equipment[position].Capacity.ToString();
                view.FindViewById<TextView>(Resource.Id.tankTxtRowSize).Visibility = ViewStates.Visible;
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.tankTxtRowSize).Visibility = ViewStates.Gone;
            }

            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.propane_inspection_tank_detail_simple_spinner_item, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.tankTxtRowSerialNumber).Text = equipment[position].SerialNumber;
            return view;
        }
    }
}
