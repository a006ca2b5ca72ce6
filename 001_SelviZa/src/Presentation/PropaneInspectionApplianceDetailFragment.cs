/*
 * Edits one propane appliance entry in the hosting PropaneInspectionActivity's PropaneAppliances
 * list: an existing entry at a given position, or a new one when the position is -1. OnCreateView
 * loads appliance types and appliance manufacturers from the local database. It appends an "OTHER"
 * manufacturer whose ID is long.MaxValue and which reveals a free-text manufacturer field, wires
 * the widgets, and fills them from the existing entry. Picking a type can move the manufacturer
 * spinner to that type's manufacturer and, for new entries, fill default usage values. Comments
 * are edited in InputStringActivity and held in a field. Save checks the serial number rule,
 * appends an entry if needed, copies the widgets into it and calls CloseSubStep.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using static SelviZa.BusinessLayer.InputFilters;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    public class PropaneInspectionApplianceDetailFragment : Fragment
    {
        // Android recreates a fragment through this constructor; the activity then shows its
        // first step again.
        public PropaneInspectionApplianceDetailFragment()
        {
        }

        /// <summary>
        /// index is the position in the activity's PropaneAppliances list to edit; the default of
        /// -1 means a new appliance, which is only added to the list when saved.
        /// </summary>
        public PropaneInspectionApplianceDetailFragment(int index)
        {
            this.index = index;
        }

        private int index = -1;

        private EditText txtSerialNumber;
        private Spinner spnType;
        private EditText txtModelNumber;
        private Spinner spnManufacturer;
        private LinearLayout llManufacturerText;
        private EditText txtManufacturer;
        private CheckBox chkVented;
        private Spinner spnHasPilotSafetySystem;
        private EditText txtPilotSafetySystem;
        private CheckBox chkManualShutoff;
        private EditText txtLocation;
        private CheckBox chkElectric;
        private EditText txtUsage;
        private CheckBox chkUsagePercent;
        private CheckBox chkForHeating;

        /// <summary>
        /// Both lists are handed to the spinner adapters as they are, so a list index equals a
        /// spinner position; FindIndex uses this to map stored IDs to spinner positions, and save
        /// maps positions back to IDs.
        /// </summary>
        private System.Collections.Generic.List<PropaneAppliance> type;
        private System.Collections.Generic.List<Manufacturer> manufacturer;

        private PropaneInspectionApplianceDetailFragmentTypeAdapter typeAdapter;
        /// <summary>
        /// While true, choosing a type moves the manufacturer spinner to that type's manufacturer;
        /// it is cleared for existing entries whose stored manufacturer differs from the type's, so
        /// their manufacturer is not replaced.
        /// </summary>
        private bool setManufacturerWithType = true;

        /// <summary>
        /// Holds the comment text between the comments editor and save; it starts empty for new
        /// entries.
        /// </summary>
        private string comments = "";

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.PropaneInspectionApplianceDetailFragment, container, false);

            ((ImageButton)view.FindViewById(Resource.Id.ibSave)).Click += btnSave_Click;

            // Sorted by Code, so spinner order follows the code.
            type = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<SelviZa.Common.DataLayer.Data.PropaneAppliance>().OrderBy(d => d.Code).ToList();

            // Only manufacturers flagged ForAppliance are offered, sorted by Code.
            manufacturer = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Table<SelviZa.Common.DataLayer.Data.Manufacturer>().Where(find => (find.ForAppliance == true)).OrderBy(d => d.Code).ToList();
            // The "OTHER" sentinel is always last; long.MaxValue marks it in ItemSelected, in the
            // fill code below and at save, where it is stored as a null ManufacturerID.
            manufacturer.Add(new Manufacturer() { ID = long.MaxValue, Code = "", Description = "OTHER" });

            this.txtSerialNumber = view.FindViewById<EditText>(Resource.Id.txtSerialNumber);

            this.spnType = view.FindViewById<Spinner>(Resource.Id.spnType);

            this.typeAdapter = new PropaneInspectionApplianceDetailFragmentTypeAdapter(Activity, type);
            this.spnType.Adapter = this.typeAdapter;

            this.txtModelNumber = view.FindViewById<EditText>(Resource.Id.txtModelNumber);

            this.spnManufacturer = view.FindViewById<Spinner>(Resource.Id.spnManufacturer);
            this.spnManufacturer.Adapter = new PropaneInspectionManufacturerAdapter(Activity, manufacturer);
            this.spnManufacturer.ItemSelected += spnManufacturer_ItemSelected;

            llManufacturerText = view.FindViewById<LinearLayout>(Resource.Id.llManufacturer);

            this.txtManufacturer = view.FindViewById<EditText>(Resource.Id.txtManufacturer);

            this.chkVented = view.FindViewById<CheckBox>(Resource.Id.chkVented);

            this.spnHasPilotSafetySystem = view.FindViewById<Spinner>(Resource.Id.spnHasPilotSafetySystem);
            // Position 0 of YesNoArray is read as "yes" and position 1 as "no", both when filling
            // and when saving HasPilotSafetySystem.
            this.spnHasPilotSafetySystem.Adapter = ArrayAdapter.CreateFromResource(Activity, Resource.Array.YesNoArray, Android.Resource.Layout.SimpleListItem1);

            this.txtPilotSafetySystem = view.FindViewById<EditText>(Resource.Id.txtPilotSafetySystem);

            this.chkManualShutoff = view.FindViewById<CheckBox>(Resource.Id.chkManualShutoff);

            this.txtLocation = view.FindViewById<EditText>(Resource.Id.txtLocation);

            this.chkElectric = view.FindViewById<CheckBox>(Resource.Id.chkElectric);
            // Hooked before the fields are filled, so loading an electric entry disables the usage
            // fields at once.
            this.chkElectric.CheckedChange += chkElectric_CheckedChange;

            this.txtUsage = view.FindViewById<EditText>(Resource.Id.txtUsage);
            this.txtUsage.SetFilters(new IInputFilter[] { new InputFilterNumericMask(5, 3) });

            this.chkUsagePercent = view.FindViewById<CheckBox>(Resource.Id.chkUsagePercent);

            this.chkForHeating = view.FindViewById<CheckBox>(Resource.Id.chkForHeating);

            ((ImageButton)view.FindViewById(Resource.Id.ibComments)).Click += btnComments_Click;

            // Fills the widgets from the existing entry.
            if (index > -1)
            {
                var asset = ((PropaneInspectionActivity)Activity).PropaneAppliances[index];

                // Example: stored manufacturer 7 and the type's manufacturer 7 gives true; 9
                // against 7, or a type that is not found, gives false. A null ID with a non-blank
                // ManufacturerCode means a free-text manufacturer, so it is also false; a null ID
                // with a blank code keeps true.
                if (asset.ManufacturerID != null)
                    this.setManufacturerWithType = asset.ManufacturerID == type.FirstOrDefault(d => d.ID == asset.PropaneApplianceID)?.ManufacturerID;
                else if (!String.IsNullOrWhiteSpace(asset.ManufacturerCode))
                    setManufacturerWithType = false;

                // If the stored type is not in the list, pos is -1 and the spinner stays on its
                // first item.
                int pos = type.FindIndex(find => find.ID == asset.PropaneApplianceID);
                if (pos > -1)
                    this.spnType.SetSelection(pos);

                // A null ManufacturerID is looked up as long.MaxValue, which selects the "OTHER"
                // row.
                pos = manufacturer.FindIndex(find => find.ID == asset.ManufacturerID.GetValueOrDefault(long.MaxValue));
                if (pos > -1)
                    this.spnManufacturer.SetSelection(pos);

                // The free-text code is loaded only when the manufacturer is "OTHER" or unset.
                if (asset.ManufacturerID.GetValueOrDefault(long.MaxValue) == long.MaxValue)
                    this.txtManufacturer.Text = asset.ManufacturerCode;

                this.txtSerialNumber.Text = asset.SerialNumber;
                this.txtModelNumber.Text = asset.ModelNumber;

                this.chkVented.Checked = asset.Vented;
                this.spnHasPilotSafetySystem.SetSelection(asset.HasPilotSafetySystem ? 0 : 1);
                this.txtPilotSafetySystem.Text = asset.PilotSafetySystem;
                this.chkManualShutoff.Checked = asset.ManualShutoff;

                this.txtLocation.Text = asset.Location;
                this.chkElectric.Checked = asset.Electric;
                this.txtUsage.Text = asset.Usage.ToString();
                this.chkUsagePercent.Checked = asset.UsagePercent;
                this.chkForHeating.Checked = asset.ForHeating;

                this.comments = asset.Comments;
            }
            else
            {
                // New entries start with the pilot safety system set to "no".
                this.spnHasPilotSafetySystem.SetSelection(1);
            }

            // Hooked only after the fields are filled. When it runs, an existing entry keeps its
            // usage values, and its manufacturer is realigned only if setManufacturerWithType is
            // still true.
            spnType.ItemSelected += spnType_ItemSelected;

            return view;
        }


        /// <summary>
        /// Opens the shared text editor on the current comments. The request code is the button's
        /// resource id, which OnActivityResult matches.
        /// </summary>
        private void btnComments_Click(object sender, System.EventArgs e)
        {
            var intent = new Intent(Activity, typeof(InputStringActivity));
            intent.PutExtra("Type", (int)InputStringActivity.InputType.MultiLine);
            intent.PutExtra("Description", Activity.GetString(Resource.String.str_comments));

            intent.PutExtra("Length", 200);
            intent.PutExtra("SingleLine", true);
            intent.PutExtra("ForceUppercase", false);
            intent.PutExtra("Input", comments);
            intent.PutExtra("AllowCancel", true);
            intent.PutExtra("InputTypes", (int)InputStringActivity.InputTypes.Text);

            StartActivityForResult(intent, Resource.Id.ibComments);
        }

        public override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only the comments request is handled. A cancelled result leaves comments unchanged.
            if (requestCode == Resource.Id.ibComments)
            {
                if (resultCode == Result.Ok)
                {
                    this.comments = data.GetStringExtra("Input");

                    // An existing entry gets the new comments at once, so they stay even if the
                    // user leaves without saving. A new entry receives them only on save.
                    if (index > -1)
                        ((PropaneInspectionActivity)Activity).PropaneAppliances[index].Comments = comments;
                }
            }
        }

        void spnManufacturer_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Id comes from PropaneInspectionManufacturerAdapter.GetItemId, which is the
            // manufacturer ID, so only the "OTHER" sentinel shows the free-text row.
            llManufacturerText.Visibility = e.Id == long.MaxValue ? ViewStates.Visible : ViewStates.Gone;
        }

        void chkElectric_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Electric appliances cannot have their usage edited. The current usage values are
            // still saved as they stand.
            this.chkUsagePercent.Enabled = !e.IsChecked;
            this.txtUsage.Enabled = !e.IsChecked;
        }

        private void spnType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (setManufacturerWithType && e.Position > -1)
            {
                // e.Position is checked above, because the adapter's indexer returns null for
                // out-of-range positions.
                long? manufacturerId = typeAdapter[e.Position].ManufacturerID;

                if (manufacturerId != null)
                {
                    // If the type's manufacturer is not among the appliance manufacturers, the
                    // spinner is hidden rather than moved. Save still reads its selected position.
                    int pos = manufacturer.FindIndex(find => find.ID == manufacturerId.Value);

                    if (pos > -1)
                    {
                        this.spnManufacturer.SetSelection(pos);
                        spnManufacturer.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        spnManufacturer.Visibility = ViewStates.Invisible;
                    }
                }
                else
                {
                    // A type with no manufacturer leaves the spinner where it is and makes sure it
                    // is shown.
                    spnManufacturer.Visibility = ViewStates.Visible;
                }

                // Type defaults for usage, percent and heating are applied only to new entries.
                // This keeps the values of an entry being edited.
                if (index == -1)
                {
                    this.txtUsage.Text = typeAdapter[e.Position].Usage.ToString();
                    this.chkUsagePercent.Checked = typeAdapter[e.Position].UsagePercent;
                    this.chkForHeating.Checked = typeAdapter[e.Position].ForHeating;
                }
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Looks up the inspection setup for the current stop. The null-conditional test means
            // that a missing setup does not demand a serial number.
            var invoiceType = PropaneSetup.GetInspection(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PropaneInspectionID);

            if (this.txtSerialNumber.Text.Length == 0 && invoiceType?.SerialNumberRequireForAppliance == true)
            {
                var builder = new AlertDialog.Builder(Activity)
                                             .SetMessage(Resource.String.str_propaneinspectionappliedserialnumberrequire)
                                             .SetPositiveButton(Resource.String.str_ok, (alertDialogSender, alertDialogEventArgs) => { })
                                             .SetCancelable(true);
                var dialog = builder.Create();
                dialog.Show();

                return;
            }

            // A new entry is appended and index then points at it, so a second save edits the same
            // entry instead of adding another.
            if (index < 0)
            {
                ((PropaneInspectionActivity)Activity).PropaneAppliances.Add(new TransactionPropaneInspectionAppliance());
                index = ((PropaneInspectionActivity)Activity).PropaneAppliances.Count - 1;
            }

            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].PropaneApplianceID = this.spnType.SelectedItemId;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].ManufacturerID = manufacturer[spnManufacturer.SelectedItemPosition].ID == long.MaxValue ? (long?)null : manufacturer[spnManufacturer.SelectedItemPosition].ID;

            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].SerialNumber = this.txtSerialNumber.Text;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].Vented = this.chkVented.Checked;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].HasPilotSafetySystem = spnHasPilotSafetySystem.SelectedItemPosition == 0;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].PilotSafetySystem = this.txtPilotSafetySystem.Text;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].ManualShutoff = this.chkManualShutoff.Checked;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].ModelNumber = this.txtModelNumber.Text;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].Location = this.txtLocation.Text;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].Electric = this.chkElectric.Checked;

            // If the usage text does not parse, for example when it is empty, Usage keeps whatever
            // value the entry already had.
            decimal usage;
            if (Decimal.TryParse(this.txtUsage.Text, out usage))
            {
                ((PropaneInspectionActivity)Activity).PropaneAppliances[index].Usage = usage;
            }

            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].UsagePercent = this.chkUsagePercent.Checked;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].ForHeating = this.chkForHeating.Checked;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].ManufacturerCode = this.txtManufacturer.Text;
            ((PropaneInspectionActivity)Activity).PropaneAppliances[index].Comments = this.comments;

            ((PropaneInspectionActivity)Activity).CloseSubStep();
        }
    }

    /// <summary>
    /// Feeds the type spinner with one code/description row per appliance type. GetItemId returns
    /// the appliance ID, so spnType.SelectedItemId is the PropaneApplianceID that save stores.
    /// </summary>
    public class PropaneInspectionApplianceDetailFragmentTypeAdapter : Android.Widget.BaseAdapter<SelviZa.Common.DataLayer.Data.PropaneAppliance>
    {
        public PropaneInspectionApplianceDetailFragmentTypeAdapter(Activity activity, System.Collections.Generic.List<SelviZa.Common.DataLayer.Data.PropaneAppliance> type)
        {
            context = activity;
            this.type = type;
        }

        private System.Collections.Generic.List<SelviZa.Common.DataLayer.Data.PropaneAppliance> type;
        private Activity context;

        public override int Count
        {
            get { return type.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return type[position].ToString();
        }

        public override long GetItemId(int position)
        {
            return type.ElementAt(position).ID;
        }

        public override PropaneAppliance this[int position]
        {
            // Returns null instead of throwing for positions outside the list.
            get { return (position > -1 && position < type.Count) ? type[position] : null; }
        }

        /// <summary>
        /// Reuses convertView when given. The drop-down row and the closed spinner use the same
        /// two-line layout.
        /// </summary>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.SpinnerDoubleItem, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.txtRow1).Text = type[position].Code;
            view.FindViewById<TextView>(Resource.Id.txtRow2).Text = ((string)type[position].Description).ToString();

            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = (convertView == null ? context.LayoutInflater.Inflate(Resource.Layout.SpinnerDoubleItem, parent, false) : convertView);

            view.FindViewById<TextView>(Resource.Id.txtRow1).Text = type[position].Code;
            view.FindViewById<TextView>(Resource.Id.txtRow2).Text = ((string)type[position].Description).ToString();

            return view;
        }
    }
}
