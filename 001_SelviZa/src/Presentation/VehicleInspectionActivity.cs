/*
 * Runs a driver's morning or afternoon vehicle inspection. For the form chosen in a spinner it
 * builds one input row per configured inspection item, tracks edits and validates them. Once a
 * driver signature is captured, it writes the answers and printable lines to the transaction
 * database. The inspection type comes from the launching intent and decides which mileage,
 * signature and print flags in today's route settings are read and written. LoadFormData rebuilds
 * the rows, nested TrackChanges handlers write each edit into the shared
 * transactionVehicleInspectionList, SaveForm checks that list, and OnActivityResult persists it
 * when the signature activity returns OK. The print button doubles as a saved-state flag: it is
 * enabled only when a saved header exists for the form, and any edit disables it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/VehicleInspectionActivity", WindowSoftInputMode = Android.Views.SoftInput.AdjustPan, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.VehicleInspectionActivity)]
    public class VehicleInspectionActivity : SelviZaActivity
    {
        private ScrollView scrollView;
        private LinearLayout llControls;
        /// <summary>
        /// The form currently on screen. It is null until the first LoadFormData, which compares
        /// against it to skip reloading the same form. OnActivityResult saves answers under this
        /// header, so it must still be the old form while an unsaved form is being persisted.
        /// </summary>
        private VehicleInspectionHeader inspectionHeader;

        /// <summary>
        /// Working rows for the shown form, in display order, including description rows but not
        /// unknown types. TrackChanges handlers write into these same objects, and OnActivityResult
        /// persists exactly what is in this list.
        /// </summary>
        private List<TransactionVehicleInspection> transactionVehicleInspectionList = new List<TransactionVehicleInspection>();
        /// <summary>
        /// Base for generated control IDs. Each input gets this plus the number of rows already in
        /// the list, so IDs start at 1000.
        /// </summary>
        private int controlBaseID = 1000;
        private ImageButton btnPrint;
        private Button btnCreepTest;
        /// <summary>
        /// Only a default. OnCreate replaces it with the intent's value before anything reads it.
        /// </summary>
        private VehicleInspectionType inspectionType = VehicleInspectionType.Afternoon;
        private EditText txtMileage;
        private Spinner spnForm;

        private VehicleInspectionHeaderAdapter inspectionHeaderAdapter;
        /// <summary>
        /// Built when meter data comes back, completed and inserted by CreepTestPassFail, and
        /// printed by ID when the creep test signature returns.
        /// </summary>
        private TransactionCreepTest creepTest;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // A missing "InspectionType" extra falls back to Afternoon, matching the field's
            // default.
            inspectionType = (VehicleInspectionType)Intent.GetIntExtra("InspectionType", (int)VehicleInspectionType.Afternoon);

            SetContentView(Resource.Layout.VehicleInspectionActivity);

            // Without a truck on today's route the activity does not wire any controls. The only
            // way out is the non-cancelable dialog, which finishes the activity.
            if (!DataAccess.TodaysRouteSettings.TruckID.HasValue)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.NoTruckWarning).SetPositiveButton(Resource.String.Okay, (alertDialogSender, alertDialogEventArgs) => Finish()).SetCancelable(false).Create().Show();

                return;
            }

            spnForm = FindViewById<Spinner>(Resource.Id.spnForm);

            inspectionHeaderAdapter = new VehicleInspectionHeaderAdapter(this, inspectionType);

            // An empty adapter means no form is configured for this inspection type, so the
            // activity closes through another non-cancelable dialog.
            if (inspectionHeaderAdapter.Count == 0)
            {
                new AlertDialog.Builder(this).SetTitle(Resource.String.ConfigurationErrorDialogTitle).SetMessage(Resource.String.InspectionsNotConfigured).SetNeutralButton(Resource.String.Okay, (object sender, DialogClickEventArgs e) => { Finish(); }).SetCancelable(false).Create().Show();

                return;
            }
            spnForm.Adapter = inspectionHeaderAdapter;

            // No form is loaded directly here. The spinner raises ItemSelected for its initial
            // selection, and that first event calls LoadFormData for position 0.
            spnForm.ItemSelected += spnForm_ItemSelected;

            // The morning inspection records the starting mileage and the afternoon inspection the
            // ending mileage. The field is prefilled with the value already saved for today.
            FindViewById<TextView>(Resource.Id.lblMileage).Text = GetString(inspectionType == VehicleInspectionType.Morning ? Resource.String.StartingMileage : Resource.String.EndingMileage);

            int mileage = inspectionType == VehicleInspectionType.Morning ? DataAccess.TodaysRouteSettings.StartingMileage : DataAccess.TodaysRouteSettings.EndingMileage;

            txtMileage = FindViewById<EditText>(Resource.Id.txtMileage);
            txtMileage.Text = mileage.ToString();
            txtMileage.SetSelectAllOnFocus(true);
            txtMileage.InputType = Android.Text.InputTypes.ClassNumber;
            new SetInputFilter().Numeric(txtMileage, 6, 0);

            scrollView = FindViewById<ScrollView>(Resource.Id.scrollView);
            llControls = FindViewById<LinearLayout>(Resource.Id.llControls);

            ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnContinue.Click += btnContinue_Click;

            btnPrint = FindViewById<ImageButton>(Resource.Id.btnPrint);
            btnPrint.Click += btnPrint_Click;

            btnCreepTest = FindViewById<Button>(Resource.Id.btnCreepTest);

            // The creep test is offered only for these three meter transfer types. Invisible
            // rather than Gone keeps the button's space in the layout.
            if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect || DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDualDongle || DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.TCS3000)
            {
                btnCreepTest.Click += btnCreepTest_Click;
            }
            else
            {
                btnCreepTest.Visibility = Android.Views.ViewStates.Invisible;
            }

            // Forces the scroll view to redraw and re-measure after the controls are wired.
            scrollView.Invalidate();
            scrollView.RequestLayout();
        }

        /// <summary>
        /// Both meter activities return sale number and fuel quantity extras to OnActivityResult.
        /// The button's resource ID serves as the request code that routes the result.
        /// </summary>
        private void btnCreepTest_Click(object sender, EventArgs e)
        {
            if (DataAccess.HandheldClassSettings.MeterTransfer == MeterTransferType.LCRIIDirect)
            {
                StartActivityForResult(typeof(LCRIIActivity), Resource.Id.btnCreepTest);
            }
            else
            {
                StartActivityForResult(typeof(MeterTransferActivity), Resource.Id.btnCreepTest);
            }
        }

        private void spnForm_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Passes the header at the chosen position. LoadFormData ignores the call when that
            // header is already shown.
            LoadFormData(inspectionHeaderAdapter[e.Position]);
        }

        /// <summary>
        /// Rebuilds the control list for a form, seeding each row from any previously saved answers
        /// for this form and inspection type. If unsaved edits exist, it asks the user first
        /// instead of switching.
        /// </summary>
        private void LoadFormData(VehicleInspectionHeader inspectionHeader)
        {
            if (inspectionHeader == null)
                return;

            // The first time, this.inspectionHeader is null, so the ID comparison is false and
            // loading goes ahead. Reselecting the shown form does nothing.
            if (inspectionHeader.ID == this.inspectionHeader?.ID)
                return;

            // Switching forms while edits exist leads either to saving them under the current
            // header or to discarding them.
            if (transactionVehicleInspectionList.Any(d => d.Modified))
            {
                new AlertDialog.Builder(this).SetTitle(Resource.String.WarningDialogTitle).SetMessage(Resource.String.InspectionUnsavedData).SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    // On a successful save, the signature capture uses spnForm as its request
                    // code. On OK, OnActivityResult persists the old form's rows and then loads
                    // the spinner's newly chosen form.
                    if (SaveForm())
                    {
                        Intent intent = new Intent(this, typeof(DriverSignatureCaptureActivity));
                        intent.PutExtra("VehicleInspection", (int)inspectionType);
                        StartActivityForResult(intent, Resource.Id.spnForm);
                    }
                    else
                    {
                        // Validation failed, so the spinner goes back to the form that is still
                        // shown. That reselection hits the same-ID check and does not reload.
                        spnForm.SetSelection(inspectionHeaderAdapter.IndexOf(this.inspectionHeader.ID));
                    }
                })
                .SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) =>
                {
                    // Clearing the list first makes the Modified check false, so the recursive
                    // call loads the new form without asking again.
                    transactionVehicleInspectionList = new List<TransactionVehicleInspection>();
                    LoadFormData(inspectionHeader);
                })
                .Create().Show();

                return;
            }

            // Assigned before any rows are built, so later persistence and printing refer to this
            // form.
            this.inspectionHeader = inspectionHeader;

            llControls.RemoveAllViews();

            transactionVehicleInspectionList = new List<TransactionVehicleInspection>();

            // Detail definitions come from the configuration database, ordered by InspectionId,
            // which sets the on-screen order.
            List<VehicleInspectionDetail> vehicleInspectionList = DataAccess.Database.Table<VehicleInspectionDetail>().Where(d => d.VehicleInspectionHeaderId == inspectionHeader.ID).OrderBy(d => d.InspectionId).ToList();

            List<TransactionVehicleInspection> transactionVehicleInspectionDetailList = new List<TransactionVehicleInspection>();

            // Earlier answers are keyed by form header and inspection type, so morning and
            // afternoon answers for one form are kept apart.
            var headerData = DataAccess.TransactionDatabase.Find<TransactionVehicleInspectionHeader>(d => d.VehicleInspectionHeaderID == inspectionHeader.ID && d.Type == (int)inspectionType);

            if (headerData != null)
            {
                transactionVehicleInspectionDetailList = DataAccess.TransactionDatabase.Table<TransactionVehicleInspection>().Where(row => row.TransactionVehicleInspectionHeaderID == headerData.ID).ToList();
            }

            foreach (VehicleInspectionDetail vehicleInspection in vehicleInspectionList)
            {
                var matchingInspections = (from row in transactionVehicleInspectionDetailList
                                           where row.VehicleInspectionDetailID == vehicleInspection.ID
                                           select row).ToList();

                // Reuses the first saved row for this detail, or starts a blank one when the form
                // was never saved.
                TransactionVehicleInspection transactionVehicleInspection = matchingInspections.Count > 0 ? matchingInspections[0] : new TransactionVehicleInspection();

                transactionVehicleInspection.VehicleInspection = vehicleInspection;

                // Normalising null to empty lets the validation and print code test
                // FieldValue.Length without null checks.
                if (transactionVehicleInspection.FieldValue == null)
                {
                    transactionVehicleInspection.FieldValue = "";
                }

                // Type codes: 1 checkbox, 2 number, 3 text, 4 choice, 5 read-only description. Any
                // other value is dropped from the form.
                switch (vehicleInspection.Type)
                {
                    case 1: //Boolean
                        {
                            CheckBox chk = new CheckBox(this);

                            SpannableString spanString = new SpannableString(vehicleInspection.Description);
                            if (vehicleInspection.Mandatory)
                            {
                                // An underline over the whole description is how a mandatory item
                                // is marked.
                                spanString.SetSpan(new UnderlineSpan(), 0, spanString.Length(), Android.Text.SpanTypes.Composing);
                            }
                            chk.TextFormatted = spanString;

                            // -1 and -2 are MATCH_PARENT and WRAP_CONTENT, so each checkbox spans
                            // the full width.
                            chk.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(-1, -2);
                            // The list count goes up for every kept row, description rows
                            // included. For example, checkbox, description, number gives IDs 1000,
                            // none, 1002.
                            chk.Id = controlBaseID + transactionVehicleInspectionList.Count;
                            chk.MMSetTextAppearance(this, Resource.Style.TextViewStyle);
                            // Saved checkbox answers are "1" for checked and "0" for unchecked.
                            chk.Checked = transactionVehicleInspection.FieldValue == "1";

                            // The value is set before the handler is attached, so loading a saved
                            // answer does not count as an edit.
                            new TrackChanges(ref transactionVehicleInspection, ref chk, ref btnPrint);

                            llControls.AddView(chk);
                            break;
                        }
                    case 2: //Numeric
                        {
                            LinearLayout linearLayout = new LinearLayout(this);
                            linearLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(-1, -2);
                            linearLayout.Orientation = Android.Widget.Orientation.Horizontal;
                            llControls.AddView(linearLayout);

                            TextView lblDescription = new TextView(this);

                            SpannableString spanString = new SpannableString(vehicleInspection.Description);
                            if (vehicleInspection.Mandatory)
                            {
                                spanString.SetSpan(new UnderlineSpan(), 0, spanString.Length(), Android.Text.SpanTypes.Composing);
                            }
                            lblDescription.TextFormatted = spanString;
                            // Width 0 with weight 1 gives the label and the input equal halves of
                            // the row. The negative top margin pulls the label up. At density 2
                            // the margins are -14 px on top and 10 px below.
                            Android.Widget.LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(0, -2, 1);
                            layoutParams.SetMargins(0, (int)(-7f * Resources.DisplayMetrics.Density), 0, (int)(5f * Resources.DisplayMetrics.Density));
                            lblDescription.LayoutParameters = layoutParams;

                            lblDescription.MMSetTextAppearance(this, Resource.Style.TextViewStyle);
                            linearLayout.AddView(lblDescription);

                            EditText txtInput = new EditText(this);
                            txtInput.Text = "";
                            txtInput.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, -2, 1);
                            txtInput.Id = controlBaseID + transactionVehicleInspectionList.Count;
                            txtInput.InputType = Android.Text.InputTypes.ClassNumber;
                            // The last argument is true only when the configured minimum is
                            // negative.
                            new SetInputFilter().Numeric(txtInput, 999999999, 0, vehicleInspection.NumberMinimum < 0);
                            txtInput.MMSetTextAppearance(this, Resource.Style.TextViewStyle);
                            // As with checkboxes, the saved text is loaded before TrackChanges
                            // subscribes to TextChanged.
                            txtInput.Text = transactionVehicleInspection.FieldValue;

                            new TrackChanges(ref transactionVehicleInspection, ref txtInput, ref btnPrint);

                            linearLayout.AddView(txtInput);

                            break;
                        }
                    case 3: //Text
                        {
                            LinearLayout linearLayout = new LinearLayout(this);
                            linearLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(-1, -2);
                            linearLayout.Orientation = Android.Widget.Orientation.Horizontal;
                            llControls.AddView(linearLayout);
                            TextView lblDescription = new TextView(this);

                            SpannableString spanString = new SpannableString(vehicleInspection.Description);
                            if (vehicleInspection.Mandatory)
                            {
                                spanString.SetSpan(new UnderlineSpan(), 0, spanString.Length(), Android.Text.SpanTypes.Composing);
                            }
                            lblDescription.TextFormatted = spanString;

                            Android.Widget.LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(0, -2, 1);
                            layoutParams.SetMargins(0, (int)(-7f * Resources.DisplayMetrics.Density), 0, (int)(5f * Resources.DisplayMetrics.Density));
                            lblDescription.LayoutParameters = layoutParams;

                            lblDescription.MMSetTextAppearance(this, Resource.Style.TextViewStyle);
                            linearLayout.AddView(lblDescription);

                            EditText txtInput = new EditText(this);
                            txtInput.Text = "";
                            txtInput.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(0, -2, 1);
                            txtInput.Id = controlBaseID + transactionVehicleInspectionList.Count;
                            txtInput.InputType = Android.Text.InputTypes.ClassText;
                            // The length filter caps typing at the configured maximum number of
                            // characters.
                            txtInput.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(vehicleInspection.TextMaxLength) });
                            txtInput.MMSetTextAppearance(this, Resource.Style.TextViewStyle);
                            txtInput.Text = transactionVehicleInspection.FieldValue;

                            new TrackChanges(ref transactionVehicleInspection, ref txtInput, ref btnPrint);

                            linearLayout.AddView(txtInput);

                            break;
                        }
                    case 4: //Choice
                        {
                            LinearLayout linearLayout = new LinearLayout(this);
                            linearLayout.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(-1, -2);
                            linearLayout.Orientation = Android.Widget.Orientation.Horizontal;
                            llControls.AddView(linearLayout);
                            TextView lblDescription = new TextView(this);

                            SpannableString spanString = new SpannableString(vehicleInspection.Description);
                            if (vehicleInspection.Mandatory)
                            {
                                spanString.SetSpan(new UnderlineSpan(), 0, spanString.Length(), Android.Text.SpanTypes.Composing);
                            }
                            lblDescription.TextFormatted = spanString;

                            Android.Widget.LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(0, -2, 1);
                            layoutParams.SetMargins(0, (int)(-7f * Resources.DisplayMetrics.Density), 0, (int)(5f * Resources.DisplayMetrics.Density));
                            lblDescription.LayoutParameters = layoutParams;

                            lblDescription.MMSetTextAppearance(this, Resource.Style.TextViewStyle);
                            linearLayout.AddView(lblDescription);

                            Spinner spnChoice = new Spinner(this);
                            spnChoice.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 1);
                            spnChoice.Id = controlBaseID + transactionVehicleInspectionList.Count;
                            // Choices are stored as one string split on line breaks, with blank
                            // lines dropped. A leading empty entry is inserted so position 0 means
                            // nothing chosen.
                            List<string> choiceValues = vehicleInspection.List.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                            choiceValues.Insert(0, "");

                            spnChoice.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, choiceValues);

                            int selectedIndex = 0;
                            try
                            {
                                // The saved value is the spinner position. Empty or non-numeric
                                // text throws, and the catch leaves the selection at the blank
                                // entry.
                                selectedIndex = Convert.ToInt32(transactionVehicleInspection.FieldValue);
                            }
                            catch
                            {
                                //Do nothing
                            }

                            spnChoice.SetSelection(selectedIndex);

                            // SetSelection runs before the handler is attached, but the spinner
                            // still raises ItemSelected once when first laid out. TrackChanges
                            // skips that event when marking edits.
                            new TrackChanges(ref transactionVehicleInspection, ref spnChoice, ref btnPrint);

                            linearLayout.AddView(spnChoice);

                            break;
                        }
                    case 5: //Description
                        {
                            // Description rows only display text in bold across the full width.
                            // They still join the list so their text can be printed.
                            TextView lblDescription = new TextView(this);
                            SpannableString spanString = new SpannableString(vehicleInspection.Description);
                            if (vehicleInspection.Mandatory)
                            {
                                spanString.SetSpan(new UnderlineSpan(), 0, spanString.Length(), Android.Text.SpanTypes.Composing);
                            }
                            lblDescription.TextFormatted = spanString;
                            Android.Widget.LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -2);
                            layoutParams.SetMargins(0, (int)(-7f * Resources.DisplayMetrics.Density), 0, (int)(5f * Resources.DisplayMetrics.Density));
                            lblDescription.LayoutParameters = layoutParams;
                            lblDescription.MMSetTextAppearance(this, Resource.Style.TextViewStyleBold);
                            llControls.AddView(lblDescription);

                            break;
                        }
                    default:
                        {
                            // Nulling the row keeps unknown types out of the list, so they are
                            // neither validated nor saved.
                            transactionVehicleInspection = null;
                            break;
                        }
                }

                if (transactionVehicleInspection != null)
                {
                    transactionVehicleInspectionList.Add(transactionVehicleInspection);
                }
            }

            // Print is offered only when this form already has a saved header for the current
            // inspection type.
            btnPrint.Enabled = DataAccess.TransactionDatabase.Table<TransactionVehicleInspectionHeader>().Any(row => row.VehicleInspectionHeaderID == inspectionHeader.ID && row.Type == (int)inspectionType);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing needs a Yes confirmation. No closes the dialog and does nothing.
            new AlertDialog.Builder(this).SetMessage(Resource.String.PrintVehicleInspectionWarning).SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
            {
                PrintReport();
            }).SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) => { })
                  .Create().Show();
        }

        /// <summary>
        /// Prints the saved header for the shown form and type, then records that today's morning
        /// or afternoon inspection was printed. It is called only while the print button is
        /// enabled, so a saved header is expected to exist.
        /// </summary>
        private void PrintReport()
        {
            PrintVehicleInspectionReport report = new PrintVehicleInspectionReport();

            TransactionVehicleInspectionHeader transactionVehicleInspectionHeader = DataAccess.TransactionDatabase.Find<TransactionVehicleInspectionHeader>(d => d.VehicleInspectionHeaderID == inspectionHeader.ID && d.Type == (int)inspectionType);

            report.VehicleInspectionHeaderId = transactionVehicleInspectionHeader.ID;
            report.InitializePrint(this);

            if (inspectionType == VehicleInspectionType.Morning)
            {
                DataAccess.TodaysRouteSettings.PrintMorningVehicleInspection = true;
            }
            else
            {
                DataAccess.TodaysRouteSettings.PrintAfternoonVehicleInspection = true;
            }

            // Saves the print flag at once. OnBackPressed reads it to decide whether to force a
            // print.
            DataAccess.Database.SaveItem(DataAccess.TodaysRouteSettings);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // SaveForm shows its own dialogs. Signature capture starts here only when it returns
            // true.
            if (SaveForm())
            {
                Intent intent = new Intent(this, typeof(DriverSignatureCaptureActivity));
                intent.PutExtra("VehicleInspection", (int)inspectionType);
                StartActivityForResult(intent, Resource.Id.btnContinue);
            }
        }

        /// <summary>
        /// Checks every row and returns true only when no mandatory field is empty, no number is
        /// out of range and no no-drive item is set. On false the user has already been shown a
        /// dialog.
        /// </summary>
        private bool SaveForm()
        {
            bool mandatoryFailure = false;

            bool noDriveWarning = false;

            foreach (TransactionVehicleInspection transactionVehicleInspection in transactionVehicleInspectionList)
            {
                switch (transactionVehicleInspection.VehicleInspection.Type)
                {
                    // For checkboxes "0" and for choices the blank entry both become 0. A
                    // mandatory checkbox must therefore be checked and a mandatory choice must
                    // have a selection. Any nonzero value on a no-drive item raises the warning.
                    case 1: //Boolean
                    case 4: //Choice
                        {
                            int selectedIndex = 0;
                            try
                            {
                                // An empty or non-numeric value throws, and the catch leaves 0,
                                // which counts as not answered.
                                selectedIndex = Convert.ToInt32(transactionVehicleInspection.FieldValue);
                            }
                            catch
                            {
                                //Do nothing
                            }

                            if (transactionVehicleInspection.VehicleInspection.Mandatory && selectedIndex == 0)
                            {
                                mandatoryFailure = true;
                            }
                            else if (transactionVehicleInspection.VehicleInspection.NoDriveWarning > 0 && selectedIndex != 0)
                            {
                                noDriveWarning = true;
                            }

                            break;
                        }
                    case 2: //Numeric
                        {
                            int selectedIndex = 0;
                            try
                            {
                                // An empty number field also becomes 0 here. It is range-checked
                                // as 0 before the mandatory check.
                                selectedIndex = Convert.ToInt32(transactionVehicleInspection.FieldValue);
                            }
                            catch
                            {
                                //Do nothing
                            }

                            // The first out-of-range number stops validation at once. For example,
                            // with range 1 to 500, an entry of 600 or an empty field reports that
                            // item's description and returns false.
                            if (selectedIndex > transactionVehicleInspection.VehicleInspection.NumberMaximum || selectedIndex < transactionVehicleInspection.VehicleInspection.NumberMinimum)
                            {
                                new AlertDialog.Builder(this).SetMessage(string.Format(GetString(Resource.String.NumberOutOfRangedError), transactionVehicleInspection.VehicleInspection.Description)).SetPositiveButton(Resource.String.Okay, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
                                return false;
                            }

                            if (transactionVehicleInspection.VehicleInspection.Mandatory && transactionVehicleInspection.FieldValue.Length == 0)
                            {
                                mandatoryFailure = true;
                            }
                            else if (transactionVehicleInspection.VehicleInspection.NoDriveWarning > 0 && transactionVehicleInspection.FieldValue.Length > 0)
                            {
                                noDriveWarning = true;
                            }

                            break;
                        }
                    case 3: //Text
                        {
                            // Text rows only check emptiness. They have no range or parse step.
                            if (transactionVehicleInspection.VehicleInspection.Mandatory && transactionVehicleInspection.FieldValue.Length == 0)
                            {
                                mandatoryFailure = true;
                            }
                            else if (transactionVehicleInspection.VehicleInspection.NoDriveWarning > 0 && transactionVehicleInspection.FieldValue.Length > 0)
                            {
                                noDriveWarning = true;
                            }

                            break;
                        }
                }
            }

            // A missing mandatory field takes priority over the no-drive warning. Both flags are
            // gathered over all rows before either dialog is shown.
            if (mandatoryFailure)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.InspectionMissingField).SetPositiveButton(Resource.String.Okay, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();
                return false;
            }

            if (noDriveWarning)
            {
                // After the warning, OK still goes on to signature capture under the btnContinue
                // request code. Returning false stops the caller from starting a second capture.
                new AlertDialog.Builder(this).SetMessage(Resource.String.InspectionNoDrive).SetPositiveButton(Resource.String.Okay, (alertDialogSender, alertDialogEventArgs) =>
                                                                                                            {
                                                                                                                Intent intent = new Intent(this, typeof(DriverSignatureCaptureActivity));
                                                                                                                intent.PutExtra("VehicleInspection", (int)inspectionType);
                                                                                                                StartActivityForResult(intent, Resource.Id.btnContinue);
                                                                                                            }).Create().Show();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Routes results by request code: form saves after signature capture, creep test meter
        /// data, and the creep test's own signature capture.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Android.App.Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case Resource.Id.btnContinue: //Driver Signature
                case Resource.Id.spnForm:
                    {
                        // A canceled or failed signature capture saves nothing, and the edits stay
                        // in memory.
                        if (resultCode != Result.Ok)
                        {
                            break;
                        }

                        new AlertDialog.Builder(this).SetMessage(Resource.String.VehicleInspectionSubmittedSuccessfully).SetPositiveButton(Resource.String.Okay, (alertDialogSender, alertDialogEventArgs) => { }).Create().Show();

                        // The signature is read from today's route settings for the current
                        // inspection type and copied onto the header.
                        byte[] signature = (inspectionType == VehicleInspectionType.Morning) ? DataAccess.TodaysRouteSettings.SignatureMorningVehicleInspection : DataAccess.TodaysRouteSettings.SignatureAfternoonVehicleInspection;

                        TransactionVehicleInspectionHeader transactionVehicleInspectionHeader = DataAccess.TransactionDatabase.Find<TransactionVehicleInspectionHeader>(d => d.VehicleInspectionHeaderID == inspectionHeader.ID && d.Type == (int)inspectionType);

                        // Inserts the header the first time this form and type are saved, and
                        // updates the signature on later saves.
                        if (transactionVehicleInspectionHeader == null)
                        {
                            transactionVehicleInspectionHeader = new TransactionVehicleInspectionHeader()
                            {
                                VehicleInspectionHeaderID = inspectionHeader.ID,
                                FormId = inspectionHeader.FormId,
                                Type = (int)inspectionType,
                                Signature = signature
                            };

                            DataAccess.TransactionDatabase.Insert(transactionVehicleInspectionHeader);
                        }
                        else
                        {
                            transactionVehicleInspectionHeader.Signature = signature;

                            DataAccess.TransactionDatabase.Update(transactionVehicleInspectionHeader);
                        }

                        // All detail rows for the header are deleted and the current list is
                        // reinserted, so the saved set always matches the shown form.
                        DataAccess.TransactionDatabase.Execute("DELETE FROM TransactionVehicleInspection WHERE TransactionVehicleInspectionHeaderID = ?", transactionVehicleInspectionHeader.ID);

                        foreach (TransactionVehicleInspection transactionVehicleInspection in transactionVehicleInspectionList)
                        {
                            string print = "";

                            transactionVehicleInspection.TransactionVehicleInspectionHeaderID = transactionVehicleInspectionHeader.ID;
                            transactionVehicleInspection.TransactionVehicleInspectionHeaderGUID = transactionVehicleInspectionHeader.GUID;
                            // Looks the definition up again from the configuration database by the
                            // row's detail ID to build print text.
                            VehicleInspectionDetail vehicleInspection = DataAccess.Database.Find<VehicleInspectionDetail>(transactionVehicleInspection.VehicleInspectionDetailID);
                            switch (vehicleInspection.Type)
                            {
                                case 1: //Boolean
                                    {
                                        if (vehicleInspection.AlwaysPrint || transactionVehicleInspection.FieldValue.Length > 0)
                                        {
                                            // For example, a checked item "Brakes" prints "  [X]
                                            // Brakes". Unchecked "0" is non-empty, so unchecked
                                            // boxes print too, as "  [ ] Brakes".
                                            print = "  [" + (transactionVehicleInspection.FieldValue == "1" ? "X" : " ") + "] " + vehicleInspection.Description;
                                        }
                                        break;
                                    }
                                case 2: //Numeric
                                    {
                                        if (vehicleInspection.AlwaysPrint || transactionVehicleInspection.FieldValue.Length > 0)
                                        {
                                            print = "  " + vehicleInspection.Description + " - " + transactionVehicleInspection.FieldValue;
                                        }

                                        break;
                                    }
                                case 3: //Text
                                    {
                                        if (vehicleInspection.AlwaysPrint || transactionVehicleInspection.FieldValue.Length > 0)
                                        {
                                            print = "  " + vehicleInspection.Description + " - " + transactionVehicleInspection.FieldValue;
                                        }

                                        break;
                                    }
                                case 4: //Choice
                                    {
                                        if (vehicleInspection.AlwaysPrint || transactionVehicleInspection.FieldValue.Length > 0)
                                        {
                                            // The stored value counts the blank entry, so 1 is
                                            // subtracted to index the list without it. For
                                            // example, "Good", "Fair", "Poor" with stored "2"
                                            // prints "Fair". The value "0" gives -1, so nothing
                                            // prints.
                                            int selectedIndex = -1;
                                            try
                                            {
                                                selectedIndex = Convert.ToInt32(transactionVehicleInspection.FieldValue) - 1;
                                            }
                                            catch
                                            {
                                                //Do nothing
                                            }

                                            List<string> choiceValues = vehicleInspection.List.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                            if (selectedIndex > -1 && selectedIndex < choiceValues.Count)
                                            {
                                                print = "  " + vehicleInspection.Description + " - " + choiceValues[selectedIndex];
                                            }
                                        }

                                        break;
                                    }
                                case 5: //Description
                                    {
                                        // Description rows take their text as print data directly
                                        // and skip the no-drive suffix below.
                                        transactionVehicleInspection.PrintData = vehicleInspection.Description;
                                        break;
                                    }
                            }

                            // Only rows that produced a print line are checked for the no-drive
                            // marker.
                            if (print.Length > 0)
                            {
                                int intValue = 0;
                                try
                                {
                                    // Parse failures leave 0, which the numeric range test below
                                    // then checks against the limits.
                                    intValue = Convert.ToInt32(transactionVehicleInspection.FieldValue);
                                }
                                catch
                                {
                                    //Do nothing
                                }

                                if (vehicleInspection.NoDriveWarning > 0)
                                {
                                    // The marker is added for an unchecked box, an empty number,
                                    // text or choice, or a number outside its range.
                                    if ((vehicleInspection.Type == 1 && transactionVehicleInspection.FieldValue == "0")
                                        || ((vehicleInspection.Type == 2 || vehicleInspection.Type == 3 || vehicleInspection.Type == 4) && transactionVehicleInspection.FieldValue == "")
                                        || (vehicleInspection.Type == 2 && (intValue > vehicleInspection.NumberMaximum || intValue < vehicleInspection.NumberMinimum)))
                                    {
                                        print += " ** NO DRIVE **";
                                    }
                                }
                                transactionVehicleInspection.PrintData = print;
                            }

                            // Every row is reinserted, including rows with no print line.
                            DataAccess.TransactionDatabase.Insert(transactionVehicleInspection);
                        }

                        if (inspectionType == VehicleInspectionType.Morning)
                        {
                            DataAccess.TodaysRouteSettings.MorningVehicleInspection = true;
                            // Invalid mileage text keeps the previously saved value instead of
                            // overwriting it.
                            DataAccess.TodaysRouteSettings.StartingMileage = int.TryParse(txtMileage.Text, out int startingMileage) ? startingMileage : DataAccess.TodaysRouteSettings.StartingMileage;
                        }
                        else
                        {
                            DataAccess.TodaysRouteSettings.AfternoonVehicleInspection = true;
                            DataAccess.TodaysRouteSettings.EndingMileage = int.TryParse(txtMileage.Text, out int endingMileage) ? endingMileage : DataAccess.TodaysRouteSettings.EndingMileage;
                        }
                        DataAccess.Database.SaveItem(DataAccess.TodaysRouteSettings);

                        // Re-enables printing, because the shown data now matches what was saved.
                        btnPrint.Enabled = true;

                        if (requestCode == Resource.Id.spnForm)
                        {
                            // The list is cleared so LoadFormData does not prompt about unsaved
                            // edits before loading the spinner's current form.
                            transactionVehicleInspectionList = new List<TransactionVehicleInspection>();

                            LoadFormData(inspectionHeaderAdapter[spnForm.SelectedItemPosition]);
                        }

                        break;
                    }
                case Resource.Id.btnCreepTest:
                    {
                        if (resultCode != Result.Ok)
                        {
                            break;
                        }

                        // A missing sale number becomes 0, and an unparseable fuel quantity leaves
                        // gallons at 0.
                        int meterSaleNumber = data.GetIntExtra("SaleNumber", 0);
                        decimal.TryParse(data.GetStringExtra("FuelQuantity"), out var gallons);

                        creepTest = new TransactionCreepTest
                        {
                            DriverInitials = DataAccess.TodaysRouteSettings.DriverEmployeeInitials,
                            TruckNumber = DataAccess.TodaysRouteSettings.TruckNumber,
                            MeterSaleNumber = meterSaleNumber,
                            Gallons = gallons,
                            TestTime = DateHelper.CurrentTime
                        };

                        // Stores the meter's sale number before asking for pass or fail.
                        LCRIIDirect.SaveLastSaleNumber(meterSaleNumber);

                        // Pass and Fail share one handler, which tells them apart by the button
                        // code. The dialog cannot be dismissed without choosing one.
                        new AlertDialog.Builder(this).SetTitle(Resource.String.CreepTest).SetMessage(Resource.String.CreepTestPassFail).SetPositiveButton(Resource.String.Pass, CreepTestPassFail).SetNegativeButton(Resource.String.Fail, CreepTestPassFail).SetCancelable(false).Create().Show();
                        break;
                    }
                case Resource.Id.creepTestLayout:
                    {
                        // The creep test report prints whatever result code the signature activity
                        // returns.
                        PrintCreepTest report = new PrintCreepTest();

                        report.CreepTestID = creepTest.ID;
                        report.InitializePrint(this);

                        break;
                    }
            }
        }

        private void CreepTestPassFail(object sender, DialogClickEventArgs e)
        {
            // The positive button's code is -1, so Pass sets Passed to true and Fail sets it to
            // false.
            creepTest.Passed = e.Which == -1;

            // The creep test is inserted before signature capture so its ID can be passed in the
            // intent and used later for printing.
            DataAccess.TransactionDatabase.Insert(creepTest);

            Intent intent = new Intent(this, typeof(DriverSignatureCaptureActivity));
            intent.PutExtra("CreepTest", (int)creepTest.ID);
            StartActivityForResult(intent, Resource.Id.creepTestLayout);
        }

        /// <summary>
        /// Leaving after a save may prompt for a required print. Leaving without a save asks for
        /// confirmation.
        /// </summary>
        public override void OnBackPressed()
        {
            if (btnPrint.Enabled)
            {
                // The forced print prompt appears only when settings require it and it has not yet
                // been printed today. Yes prints and then finishes, and No finishes without
                // printing.
                if (inspectionType == VehicleInspectionType.Morning && DataAccess.HandheldClassSettings.ForcePrintMorningVehicleInspection && !DataAccess.TodaysRouteSettings.PrintMorningVehicleInspection)
                {
                    new AlertDialog.Builder(this).SetMessage(GetString(Resource.String.ForcePrintVehicleInspection, GetString(Resource.String.MorningVehicleInspection))).SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        PrintReport();
                        Finish();
                    }).SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        Finish();
                    })
                  .Create().Show();
                }
                else if (inspectionType == VehicleInspectionType.Afternoon && DataAccess.HandheldClassSettings.ForcePrintAfternoonVehicleInspection && !DataAccess.TodaysRouteSettings.PrintAfternoonVehicleInspection)
                {
                    // The afternoon prompt uses its own message string but follows the same Yes
                    // and No behaviour as the morning prompt.
                    new AlertDialog.Builder(this).SetMessage(Resource.String.ForcePrintAfternoonVehicleInspection).SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        PrintReport();
                        Finish();
                    }).SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) => { Finish(); })
                  .Create().Show();
                }
                else
                {
                    Finish();
                }
            }
            else
            {
                // A disabled print button means unsaved edits or a form never saved. No keeps the
                // activity open.
                new AlertDialog.Builder(this).SetMessage(Resource.String.BackExitWithoutSavingVehicleInspection).SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    Finish();
                }).SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) =>
                {
                    return;
                })
                  .Create().Show();
            }
        }

        /// <summary>
        /// Binds one input control to its row. Each edit writes the control's value into the shared
        /// row object and disables printing. The row is held by reference, so edits land in the
        /// list OnActivityResult persists.
        /// </summary>
        public class TrackChanges
        {
            private TransactionVehicleInspection transactionVehicleInspection;
            private CheckBox checkBox;
            private EditText editText;
            private Spinner spinner;
            private ImageButton btnPrint;

            /// <summary>
            /// Lets the spinner's first ItemSelected event, raised for the initial selection, pass
            /// without marking the row modified.
            /// </summary>
            private bool firstTime = true;

            public TrackChanges(ref TransactionVehicleInspection transactionVehicleInspection, ref CheckBox checkBox, ref ImageButton btnPrint)
            {
                this.transactionVehicleInspection = transactionVehicleInspection;
                this.btnPrint = btnPrint;
                this.checkBox = checkBox;

                this.checkBox.CheckedChange += checkBox_CheckedChange;
            }

            public TrackChanges(ref TransactionVehicleInspection transactionVehicleInspection, ref EditText editText, ref ImageButton btnPrint)
            {
                this.transactionVehicleInspection = transactionVehicleInspection;
                this.btnPrint = btnPrint;
                this.editText = editText;

                this.editText.TextChanged += editText_TextChanged;
            }

            public TrackChanges(ref TransactionVehicleInspection transactionVehicleInspection, ref Spinner spinner, ref ImageButton btnPrint)
            {
                this.transactionVehicleInspection = transactionVehicleInspection;
                this.btnPrint = btnPrint;
                this.spinner = spinner;

                this.spinner.ItemSelected += spinner_ItemSelected;
            }

            /// <summary>
            /// The value is stored on every event, including the first, as the spinner position.
            /// Later selections also mark the row modified and disable printing.
            /// </summary>
            private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
            {
                if (!firstTime)
                {
                    transactionVehicleInspection.Modified = true;
                    btnPrint.Enabled = false;
                }
                else
                {
                    firstTime = false;
                }
                transactionVehicleInspection.FieldValue = e.Position.ToString();
            }

            private void editText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
            {
                btnPrint.Enabled = false;
                // Stores the raw text. SaveForm does the parsing and range checks.
                transactionVehicleInspection.FieldValue = e.Text.ToString();
                transactionVehicleInspection.Modified = true;
            }

            private void checkBox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
            {
                btnPrint.Enabled = false;
                // Saved as "1" or "0", the same encoding LoadFormData reads and the print builder
                // checks for "1".
                transactionVehicleInspection.FieldValue = e.IsChecked ? "1" : "0";
                transactionVehicleInspection.Modified = true;
            }
        }
    }
}
