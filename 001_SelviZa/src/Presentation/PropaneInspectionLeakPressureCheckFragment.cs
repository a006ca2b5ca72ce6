/*
 * Edits the regulator pressure tests of a propane inspection, one regulator at a time: leak,
 * pressure, lock and flow, each with a reading, a unit, a time held and a stopwatch, plus a
 * pass/failed choice and failure reason for lock and flow. The hosting PropaneInspectionActivity
 * supplies the test objects and the regulators, and the regulator spinner picks which test object
 * is on screen. Switching regulators pauses timers, saves the screen into the current test and
 * then loads the new one. Stopwatch state lives on the test objects as start and end times, so a
 * run counts from its stored start and keeps counting while its regulator is not shown. Readings
 * and times are checked against database ranges when a field loses focus or a stopwatch stops; an
 * out-of-range value raises an alert but is kept.
 */
using System;
using System.Linq;
using System.Timers;
using Android.App;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using SelviZa.BusinessLayer;
using Android.Text;
using Android.Widget;
using SelviZa.Data.Enum;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class PropaneInspectionLeakPressureCheckFragment : Fragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView; every control below is looked up from it.
        /// </summary>
        private View view;
        public EditText txtLeakTest;
        public EditText txtLeakTimeHeld;
        public EditText txtPressureTest;
        public EditText txtPressureTimeHeld;
        public EditText txtLockTest;
        public EditText txtLockTimeHeld;
        public EditText txtFlowTest;
        public EditText txtFlowTimeHeld;
        public Spinner spnLeakUnit;
        public Spinner spnPressureUnit;
        public Spinner spnLockUnit;
        public Spinner spnFlowUnit;
        public Spinner spnLockPassed;
        public Spinner spnFlowPassed;
        /// <summary>
        /// Backs the regulator spinner; its positions index the test objects that StopTimers,
        /// TimersRunning and the two PassedRequired checks walk.
        /// </summary>
        PropaneInspectionLeakPressureCheckFragmentPressureTestAdapter regulatorTestAdapter;
        public Spinner spnRegulator;
        public ImageButton btnLeakTimeClock;
        public ImageButton btnPressureTimeClock;
        public ImageButton btnLockTimeClock;
        public ImageButton btnFlowTimeClock;
        private LinearLayout llFlowFailedReason;
        private ImageButton btnFlowFailedReason;
        private LinearLayout llLockFailedReason;
        private ImageButton btnLockFailedReason;
        /// <summary>
        /// Pressure units read once from the database. All four unit spinners are built from this
        /// list, and SavePressureTest indexes it by spinner position, so each unit adapter must
        /// keep the list's order.
        /// </summary>
        public List<PropanePressureUnit> units;
        /// <summary>
        /// The test object currently on screen; nearly every handler reads or writes it. As a field
        /// it survives a rebuild of the view for as long as the fragment instance lives.
        /// </summary>
        private TransactionPropaneInspectionRegulatorTest selectedTest;
        /// <summary>
        /// Failure reasons for the current test. LoadPressureTest fills them, and SavePressureTest
        /// writes them back only while the matching pass/failed choice equals the failed string.
        /// </summary>
        public string LockFailedReason = "";
        public string FlowFailedReason = "";
        /// <summary>
        /// Entries of the pass/failed string array resource. Both pass/failed spinners use the same
        /// resource, so a spinner position indexes this array directly.
        /// </summary>
        private string[] passedFailedArray;
        /// <summary>
        /// One repeating timer per test kind, created anew on every start. Ticks only refresh the
        /// time-held field; the real timing is the start and end times stored on the test object.
        /// </summary>
        private System.Timers.Timer leakTimer;
        private System.Timers.Timer pressureTimer;
        private System.Timers.Timer lockTimer;
        private System.Timers.Timer flowTimer;
        /// <summary>
        /// Handler on the main looper. Timer ticks arrive off the UI thread and are posted here
        /// before any view is touched.
        /// </summary>
        private Android.OS.Handler mHandler = new Android.OS.Handler(Looper.MainLooper);

        /// <summary>
        /// Wires the controls, loads reference data, picks the first test if none is selected and
        /// fills the screen from it. Only after that does it attach the selection and clock
        /// handlers.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflated without attaching to the container, as the fragment returns the view
            // itself.
            view = inflater.Inflate(Resource.Layout.PropaneInspectionLeakPressureCheckFragment, container, false);

            #region LEAK

            txtLeakTest = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtLeak);
            // Every numeric field gets the same input filter settings from SetInputFilter.
            new BusinessLayer.SetInputFilter().Numeric(txtLeakTest, 2, 2, false);

            txtLeakTimeHeld = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtLeakTime);
            new BusinessLayer.SetInputFilter().Numeric(txtLeakTimeHeld, 2, 2, false);

            // Removing before adding keeps the handler from being attached twice to the same view.
            // All four reading fields share txtTest_FocusChange, which tells them apart by view
            // id.
            txtLeakTest.FocusChange -= txtTest_FocusChange;
            txtLeakTest.FocusChange += txtTest_FocusChange;

            // The time-held fields share txtTime_FocusChange in the same way.
            txtLeakTimeHeld.FocusChange -= txtTime_FocusChange;
            txtLeakTimeHeld.FocusChange += txtTime_FocusChange;
            #endregion

            #region PRESSURE

            txtPressureTest = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtPressure);
            new BusinessLayer.SetInputFilter().Numeric(txtPressureTest, 2, 2, false);

            txtPressureTimeHeld = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtPressureTimeHeld);
            new BusinessLayer.SetInputFilter().Numeric(txtPressureTimeHeld, 2, 2, false);

            txtPressureTest.FocusChange -= txtTest_FocusChange;
            txtPressureTest.FocusChange += txtTest_FocusChange;

            txtPressureTimeHeld.FocusChange -= txtTime_FocusChange;
            txtPressureTimeHeld.FocusChange += txtTime_FocusChange;
            #endregion

            #region LOCK

            txtLockTest = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtLock);
            new BusinessLayer.SetInputFilter().Numeric(txtLockTest, 2, 2, false);
            txtLockTest.FocusChange -= txtTest_FocusChange;
            txtLockTest.FocusChange += txtTest_FocusChange;

            #endregion

            #region FLOW

            txtFlowTest = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtFlow);
            new BusinessLayer.SetInputFilter().Numeric(txtFlowTest, 2, 2, false);
            txtFlowTest.FocusChange -= txtTest_FocusChange;
            txtFlowTest.FocusChange += txtTest_FocusChange;
            #endregion

            #region LOCK/FLOW Time-Held

            txtLockTimeHeld = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtLockTimeHeld);
            txtFlowTimeHeld = view.FindViewById<EditText>(Resource.Id.PropaneInspectionLeakPressureCheck_txtFlowTimeHeld);
            // Looks up the inspection for the current stop of the current invoice. A null result
            // counts as the flag being off, so the time rows stay visible.
            var propaneInspection = PropaneSetup.GetInspection(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.PropaneInspectionID);
            if (propaneInspection?.DisableTimeEntryForLockFlowTests == true)
            {
                // With time entry disabled, the lock and flow time rows are hidden and get neither
                // the filter nor focus validation. The fields are still looked up because
                // LoadPressureTest, SavePressureTest and the timers write to them.
                view.FindViewById<LinearLayout>(Resource.Id.llFlowTimeHeld).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.llLockTimeHeld).Visibility = ViewStates.Gone;
            }
            else
            {
                new BusinessLayer.SetInputFilter().Numeric(txtLockTimeHeld, 2, 2, false);
                txtLockTimeHeld.FocusChange -= txtTime_FocusChange;
                txtLockTimeHeld.FocusChange += txtTime_FocusChange;

                new BusinessLayer.SetInputFilter().Numeric(txtFlowTimeHeld, 2, 2, false);
                txtFlowTimeHeld.FocusChange -= txtTime_FocusChange;
                txtFlowTimeHeld.FocusChange += txtTime_FocusChange;
            }

            #endregion

            // Loaded before any unit spinner is built, since all four adapters and the code
            // lookups in LoadPressureTest depend on it.
            units = DataAccess.Database.Table<PropanePressureUnit>().ToList();

            spnLeakUnit = view.FindViewById<Spinner>(Resource.Id.PropaneInspectionLeakPressureCheck_spnLeakUnit);
            // Each unit spinner gets its own adapter over the same shared units list.
            spnLeakUnit.Adapter = new PropaneInspectionLeakPressureCheckFragmentUnitAdapter(Activity, units);

            spnPressureUnit = view.FindViewById<Spinner>(Resource.Id.PropaneInspectionLeakPressureCheck_spnPressureUnit);
            spnPressureUnit.Adapter = new PropaneInspectionLeakPressureCheckFragmentUnitAdapter(Activity, units);

            spnLockUnit = view.FindViewById<Spinner>(Resource.Id.PropaneInspectionLeakPressureCheck_spnLockUnit);
            spnLockUnit.Adapter = new PropaneInspectionLeakPressureCheckFragmentUnitAdapter(Activity, units);

            spnFlowUnit = view.FindViewById<Spinner>(Resource.Id.PropaneInspectionLeakPressureCheck_spnFlowUnit);
            spnFlowUnit.Adapter = new PropaneInspectionLeakPressureCheckFragmentUnitAdapter(Activity, units);

            spnLockPassed = view.FindViewById<Spinner>(Resource.Id.PropaneInspectionLeakPressureCheck_spnLockPassed);
            // This handler is removed here and added again at the end of OnCreateView, after
            // LoadPressureTest, so the selections made while loading are set before it is
            // attached.
            spnLockPassed.ItemSelected -= spnLockPassed_ItemClick;
            var adapter = ArrayAdapter.CreateFromResource(Activity, Resource.Array.passfailed_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnLockPassed.Adapter = adapter;

            spnFlowPassed = view.FindViewById<Spinner>(Resource.Id.PropaneInspectionLeakPressureCheck_spnFlowPassed);
            spnFlowPassed.ItemSelected -= spnFlowPassed_ItemClick;
            adapter = ArrayAdapter.CreateFromResource(Activity, Resource.Array.passfailed_array, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spnFlowPassed.Adapter = adapter;

            spnRegulator = view.FindViewById<Spinner>(Resource.Id.PropaneInspectionLeakPressureCheck_spnRegulator);
            spnRegulator.ItemSelected -= spnRegulator_ItemClick;
            // Builds a serial-number-to-regulator-type map for the adapter. Blank serials are
            // dropped, and grouping by serial keeps ToDictionary from meeting a duplicate key. The
            // first regulator of each serial supplies the type ID that is looked up in the
            // database.
            regulatorTestAdapter = new PropaneInspectionLeakPressureCheckFragmentPressureTestAdapter(
                Activity, ((PropaneInspectionActivity)Activity).PressureTests,
                    ((PropaneInspectionActivity)Activity)
                        .PropaneRegulators.Where(d => !string.IsNullOrWhiteSpace(d.SerialNumber)).GroupBy(d => d.SerialNumber)
                        .ToDictionary(d => d.Key,
                                      d => {
                                          return DataAccess.Database.Find<PropaneRegulatorType>(d.First().PropaneRegulatorTypeID);
                                      }));
            spnRegulator.Adapter = regulatorTestAdapter;

            btnFlowFailedReason = view.FindViewById<ImageButton>(Resource.Id.PropaneInspectionLeakPressureCheck_btnFlowFailedReason);
            btnFlowFailedReason.Click += btnFlowFailedReason_Click;
            llFlowFailedReason = view.FindViewById<LinearLayout>(Resource.Id.PropaneInspectionLeakPressureCheck_llFlowFailedReason);

            btnLockFailedReason = view.FindViewById<ImageButton>(Resource.Id.PropaneInspectionLeakPressureCheck_btnLockFailedReason);
            btnLockFailedReason.Click += btnLockFailedReason_Click;
            llLockFailedReason = view.FindViewById<LinearLayout>(Resource.Id.PropaneInspectionLeakPressureCheck_llLockFailedReason);

            // Read after the spinners are built but before LoadPressureTest, which needs the array
            // to position the pass/failed spinners.
            passedFailedArray = Activity.Resources.GetStringArray(Resource.Array.passfailed_array);

            // Keeps an existing selection when the view is rebuilt. Otherwise it starts on the
            // first test of the activity; First throws if PressureTests is empty.
            if (selectedTest == null)
            {
                selectedTest = ((PropaneInspectionActivity)Activity).PressureTests.First();
            }

            btnLeakTimeClock = view.FindViewById<ImageButton>(Resource.Id.PropaneInspectionLeakPressureCheck_btnLeakTimeClock);
            btnPressureTimeClock = view.FindViewById<ImageButton>(Resource.Id.PropaneInspectionLeakPressureCheck_btnPressureTimeClock);
            btnLockTimeClock = view.FindViewById<ImageButton>(Resource.Id.PropaneInspectionLeakPressureCheck_btnLockTimeClock);
            btnFlowTimeClock = view.FindViewById<ImageButton>(Resource.Id.PropaneInspectionLeakPressureCheck_btnFlowTimeClock);

            // Must run after every control and passedFailedArray are set, because it fills every
            // field and may restart timers for runs still in progress.
            LoadPressureTest();

            spnLockPassed.ItemSelected += spnLockPassed_ItemClick;
            spnFlowPassed.ItemSelected += spnFlowPassed_ItemClick;
            spnRegulator.ItemSelected += spnRegulator_ItemClick;
            // All four clock buttons share one handler, which switches on the button id.
            btnLeakTimeClock.Click += TimeClock_Click;
            btnPressureTimeClock.Click += TimeClock_Click;
            btnLockTimeClock.Click += TimeClock_Click;
            btnFlowTimeClock.Click += TimeClock_Click;
            return view;
        }

        /// <summary>
        /// On leaving a reading field, checks the number against the pressure range for the
        /// regulator's type, the test kind and the selected unit, and shows a failed alert when it
        /// falls outside. Nothing happens if the test's Regulator is blank, the text doesn't parse,
        /// the id matches no case, no activity regulator has that serial number, or no range row
        /// exists.
        /// </summary>
        private void txtTest_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            var editText = sender as EditText;

            if (!e.HasFocus && !string.IsNullOrWhiteSpace(selectedTest.Regulator) && decimal.TryParse(editText.Text, out decimal value))
            {
                // Defaults only matter when the id matches no case; then pressureUnit stays null
                // and the check is skipped.
                RegulatorTest regulatorTest = RegulatorTest.Leak;
                PropanePressureUnit pressureUnit = null;

                switch (editText.Id)
                {
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtLeak:
                        regulatorTest = RegulatorTest.Leak;
                        // The unit is read from the spinner beside the field, through the adapter
                        // indexer at its selected position.
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLeakUnit.Adapter)[spnLeakUnit.SelectedItemPosition];
                        break;
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtPressure:
                        regulatorTest = RegulatorTest.Pressure;
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnPressureUnit.Adapter)[spnPressureUnit.SelectedItemPosition];
                        break;
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtLock:
                        regulatorTest = RegulatorTest.Lock;
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLockUnit.Adapter)[spnLockUnit.SelectedItemPosition];
                        break;
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtFlow:
                        regulatorTest = RegulatorTest.Flow;
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnFlowUnit.Adapter)[spnFlowUnit.SelectedItemPosition];
                        break;
                }

                if (pressureUnit != null)
                {
                    // The test's Regulator value is matched against SerialNumber to reach the
                    // regulator type.
                    var regulator = ((PropaneInspectionActivity)Activity).PropaneRegulators.Find(d => d.SerialNumber == selectedTest.Regulator);
                    if (regulator != null)
                    {
                        // The range row is keyed by regulator type, test kind and unit, so the
                        // same reading can pass in one unit and fail in another.
                        var regulatorTestRange = DataAccess.Database.Find<PropaneRegulatorTestRange>(d => d.RegulatorTypeID == regulator.PropaneRegulatorTypeID && d.Test == regulatorTest && d.PropanePressureUnitID == pressureUnit.ID);
                        if (regulatorTestRange != null)
                        {
                            // Both bounds are inclusive. Example: with a range of 10 to 14, a
                            // value of 14 passes and 15 shows the alert; the typed value is left
                            // as entered.
                            if (value < regulatorTestRange.MinimumPressure || value > regulatorTestRange.MaximumPressure)
                            {
                                new AlertDialog.Builder(Activity)
                                    .SetTitle(Resource.String.failed)
                                    .SetMessage(string.Format(Activity.GetString(Resource.String.propanePressureTest_prompt_outOfRange),
                                        regulatorTest.ToDescription(), value, regulatorTestRange.MinimumPressure, regulatorTestRange.MaximumPressure, pressureUnit.Description))
                                    .SetNeutralButton(Resource.String.ok, (alertDialogSender, alertDialogEventArgs) => { })
                                    .Create().Show();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same trigger conditions as txtTest_FocusChange, but for time-held fields. It
        /// only maps the field to its test kind and unit, then leaves the range check to
        /// PromptForTimeHeld.
        /// </summary>
        private void txtTime_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            var editText = sender as EditText;

            if (!e.HasFocus && !string.IsNullOrWhiteSpace(selectedTest.Regulator) && decimal.TryParse(editText.Text, out decimal value))
            {
                PropanePressureUnit pressureUnit = null;
                // If no case matches, pressureUnit stays null and PromptForTimeHeld does nothing.
                RegulatorTest regulatorTest = RegulatorTest.Leak;

                switch (editText.Id)
                {
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtLeakTime:
                        regulatorTest = RegulatorTest.Leak;
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLeakUnit.Adapter)[spnLeakUnit.SelectedItemPosition];
                        break;
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtPressureTimeHeld:
                        regulatorTest = RegulatorTest.Pressure;
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnPressureUnit.Adapter)[spnPressureUnit.SelectedItemPosition];
                        break;
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtLockTimeHeld:
                        regulatorTest = RegulatorTest.Lock;
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLockUnit.Adapter)[spnLockUnit.SelectedItemPosition];
                        break;
                    case Resource.Id.PropaneInspectionLeakPressureCheck_txtFlowTimeHeld:
                        regulatorTest = RegulatorTest.Flow;
                        pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnFlowUnit.Adapter)[spnFlowUnit.SelectedItemPosition];
                        break;
                }

                PromptForTimeHeld(value, regulatorTest, pressureUnit);
            }
        }

        /// <summary>
        /// Time check shared by the time fields, StopTimer and StopTimers. It finds the range row
        /// for the regulator type, test kind and unit, then alerts when the minutes fall outside
        /// the inclusive time bounds. A null unit, an unmatched serial or a missing range row skips
        /// the check.
        /// </summary>
        private void PromptForTimeHeld(decimal value, RegulatorTest regulatorTest, PropanePressureUnit pressureUnit)
        {
            if (pressureUnit != null)
            {
                // The regulator is found through selectedTest.Regulator, the test currently on
                // screen.
                var regulator = ((PropaneInspectionActivity)Activity).PropaneRegulators.Find(d => d.SerialNumber == selectedTest.Regulator);
                if (regulator != null)
                {
                    var regulatorTestRange = DataAccess.Database.Find<PropaneRegulatorTestRange>(
                        d => d.RegulatorTypeID == regulator.PropaneRegulatorTypeID
                            && d.Test == regulatorTest
                            && d.PropanePressureUnitID == pressureUnit.ID);

                    if (regulatorTestRange != null)
                    {
                        // Example: with bounds of 5 to 15 minutes, a run of 4.5 minutes alerts,
                        // while 5 or 15 does not.
                        if (value < regulatorTestRange.MinimumTimeHeldMinutes || value > regulatorTestRange.MaximumTimeHeldMinutes)
                        {
                            new AlertDialog.Builder(Activity)
                                .SetTitle(Resource.String.failed)
                                .SetMessage(string.Format(Activity.GetString(Resource.String.propaneTimeHeldTest_prompt_outOfRange), regulatorTest.ToDescription(),
                                    value, regulatorTestRange.MinimumTimeHeldMinutes, regulatorTestRange.MaximumTimeHeldMinutes))
                                .SetNeutralButton(Resource.String.ok, (alertDialogSender, alertDialogEventArgs) => { })
                                .Create().Show();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The spinner position maps to a test object through the adapter indexer.
        /// </summary>
        private void spnRegulator_ItemClick(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            SetRegulatorTest(regulatorTestAdapter[e.Position]);
        }

        /// <summary>
        /// Order matters here. Timers pause first so their pending screen updates are dropped. The
        /// screen is saved into the old test before selectedTest is reassigned; swapping these
        /// steps would write the old screen into the new test. Loading then restarts the new test's
        /// unfinished runs. A paused run keeps its start time with no end time, so it still counts
        /// as running, and its elapsed time includes the time spent away.
        /// </summary>
        private void SetRegulatorTest(TransactionPropaneInspectionRegulatorTest regulatorTest)
        {
            PauseTimers();

            SavePressureTest();

            selectedTest = regulatorTest;

            LoadPressureTest();
        }

        /// <summary>
        /// Copies selectedTest into the controls. Numbers go in through ToString; unit spinners are
        /// positioned by the stored code's index in units, and pass/failed spinners by the stored
        /// string's index in passedFailedArray. A blank unit code leaves that spinner where it was.
        /// It ends by restarting any unfinished runs.
        /// </summary>
        private void LoadPressureTest()
        {
            LockFailedReason = selectedTest.LockFailedReason;
            FlowFailedReason = selectedTest.FlowFailedReason;

            //LEAK
            txtLeakTest.Text = selectedTest.LeakTest.ToString();
            txtLeakTimeHeld.Text = selectedTest.LeakTimeHeld.ToString();
            if (!string.IsNullOrWhiteSpace(selectedTest.LeakUnit))
            {
                // IndexOf gives -1 when the stored code is not among the loaded units.
                spnLeakUnit.SetSelection(units.Select(d => d.Code).ToList().IndexOf(selectedTest.LeakUnit));
            }
            // Red marks a run with an end time. Unfinished runs get the plain icon here and turn
            // green when ResumeTimers restarts them.
            btnLeakTimeClock.SetImageResource(selectedTest.LeakTestEndTime != null ? Resource.Drawable.timeclockred : Resource.Drawable.timeclock);

            //PRESSURE
            txtPressureTest.Text = selectedTest.PressureTest.ToString();
            txtPressureTimeHeld.Text = selectedTest.PressureTimeHeld.ToString();
            if (!string.IsNullOrWhiteSpace(selectedTest.PressureUnit))
            {
                spnPressureUnit.SetSelection(units.Select(d => d.Code).ToList().IndexOf(selectedTest.PressureUnit));
            }
            btnPressureTimeClock.SetImageResource(selectedTest.PressureTestEndTime != null ? Resource.Drawable.timeclockred : Resource.Drawable.timeclock);

            //LOCK
            txtLockTest.Text = selectedTest.LockTest.ToString();
            txtLockTimeHeld.Text = selectedTest.LockTimeHeld.ToString();
            // An empty or unknown stored value gives -1 from Array.IndexOf.
            spnLockPassed.SetSelection(Array.IndexOf(passedFailedArray, selectedTest.LockPassedFailed));
            if (!string.IsNullOrWhiteSpace(selectedTest.LockUnit))
            {
                spnLockUnit.SetSelection(units.Select(d => d.Code).ToList().IndexOf(selectedTest.LockUnit));
            }
            btnLockTimeClock.SetImageResource(selectedTest.LockTestEndTime != null ? Resource.Drawable.timeclockred : Resource.Drawable.timeclock);

            //FLOW
            txtFlowTest.Text = selectedTest.FlowTest.ToString();
            txtFlowTimeHeld.Text = selectedTest.FlowTimeHeld.ToString();
            spnFlowPassed.SetSelection(Array.IndexOf(passedFailedArray, selectedTest.FlowPassedFailed));
            if (!string.IsNullOrWhiteSpace(selectedTest.FlowUnit))
            {
                spnFlowUnit.SetSelection(units.Select(d => d.Code).ToList().IndexOf(selectedTest.FlowUnit));
            }
            btnFlowTimeClock.SetImageResource(selectedTest.FlowTestEndTime != null ? Resource.Drawable.timeclockred : Resource.Drawable.timeclock);

            //TIMERS
            ResumeTimers();
        }

        /// <summary>
        /// Opens the text input screen, passing the lock spinner's id, the lock reason prompt and
        /// the current LockFailedReason as starting text. This method does not store the entered
        /// text itself.
        /// </summary>
        private void btnLockFailedReason_Click(object sender, EventArgs e)
        {
            InputStringActivity.GetString(Activity, Resource.Id.PropaneInspectionLeakPressureCheck_spnLockPassed, Resource.String.propane_lockFailedReason_prompt, 200, false, false, LockFailedReason, false, InputTypes.ClassText);
        }

        /// <summary>
        /// Same as the lock version, with the flow spinner's id, the flow prompt and
        /// FlowFailedReason.
        /// </summary>
        private void btnFlowFailedReason_Click(object sender, EventArgs e)
        {
            InputStringActivity.GetString(Activity, Resource.Id.PropaneInspectionLeakPressureCheck_spnFlowPassed, Resource.String.propane_flowFailedReason_prompt, 200, false, false, FlowFailedReason, false, InputTypes.ClassText);
        }

        /// <summary>
        /// Shows the reason row only when the chosen entry equals the localized failed string, so
        /// passedFailedArray must contain that exact text. If no reason is recorded yet, the reason
        /// input opens at once through PerformClick. Any other choice hides the row but keeps
        /// FlowFailedReason; SavePressureTest then stores an empty reason.
        /// </summary>
        private void spnFlowPassed_ItemClick(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The length check keeps a position past the end of the array from being used as an
            // index.
            if (e.Position < passedFailedArray.Length && passedFailedArray[e.Position] == GetString(Resource.String.failed))
            {
                llFlowFailedReason.Visibility = ViewStates.Visible;

                if (string.IsNullOrWhiteSpace(FlowFailedReason))
                {
                    btnFlowFailedReason.PerformClick();
                }
            }
            else
            {
                llFlowFailedReason.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Follows the same rules as the flow handler, for the lock row and LockFailedReason.
        /// </summary>
        private void spnLockPassed_ItemClick(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (e.Position < passedFailedArray.Length && passedFailedArray[e.Position] == GetString(Resource.String.failed))
            {
                llLockFailedReason.Visibility = ViewStates.Visible;

                if (string.IsNullOrWhiteSpace(LockFailedReason))
                {
                    btnLockFailedReason.PerformClick();
                }
            }
            else
            {
                llLockFailedReason.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// A run counts as running when it has a start time and no end time, and a click then stops
        /// it. Otherwise a new run would overwrite the start time, so the user is asked to confirm
        /// unless the time-held text is exactly "0"; an empty field or "0.00" still prompts.
        /// </summary>
        private void TimeClock_Click(object sender, EventArgs e)
        {
            var resource = (sender as ImageButton).Id;

            switch (resource)
            {
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnLeakTimeClock:

                    if (selectedTest.LeakTestStartTime != null)
                    {
                        if (selectedTest.LeakTestEndTime == null)
                        {
                            // The break skips the start logic below, so one click either stops a
                            // run or starts one, never both.
                            StopTimer(resource);
                            break;
                        }
                    }

                    // A plain text comparison, not a numeric one: only the exact string "0" starts
                    // without asking.
                    if(txtLeakTimeHeld.Text != "0")
                    {
                        ShowStartPrompt(resource, Resource.String.propane_leak);
                    }
                    else
                    {
                        StartTimer(resource);
                    }

                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnPressureTimeClock:
                    if (selectedTest.PressureTestStartTime != null)
                    {
                        if (selectedTest.PressureTestEndTime == null)
                        {
                            StopTimer(resource);
                            break;
                        }
                    }

                    if (txtPressureTimeHeld.Text != "0")
                    {
                        ShowStartPrompt(resource, Resource.String.propane_pressure);
                    }
                    else
                    {
                        StartTimer(resource);
                    }

                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnLockTimeClock:
                    if (selectedTest.LockTestStartTime != null)
                    {
                        if (selectedTest.LockTestEndTime == null)
                        {
                            StopTimer(resource);
                            break;
                        }
                    }

                    if (txtLockTimeHeld.Text != "0")
                    {
                        ShowStartPrompt(resource, Resource.String.propane_lock);
                    }
                    else
                    {
                        StartTimer(resource);
                    }

                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnFlowTimeClock:
                    if (selectedTest.FlowTestStartTime != null)
                    {
                        if (selectedTest.FlowTestEndTime == null)
                        {
                            StopTimer(resource);
                            break;
                        }
                    }
                    if (txtFlowTimeHeld.Text != "0")
                    {
                        ShowStartPrompt(resource, Resource.String.propane_flow);
                    }
                    else
                    { 
                        StartTimer(resource);
                    }

                    break;
            }
        }

        /// <summary>
        /// Yes starts a fresh run with a new start time; No leaves the test and its times
        /// unchanged.
        /// </summary>
        private void ShowStartPrompt(int resource, int title)
        {
            new AlertDialog.Builder(Activity)
                .SetTitle(title)
                .SetMessage(Resource.String.sameRegulatorStartPrompt)
                .SetPositiveButton(Resource.String.yes, (alertDialogSender, alertDialogEventArgs) =>
                {
                    StartTimer(resource);
                })
                .SetNegativeButton(Resource.String.no, (alertDialogSender, alertDialogEventArgs) =>
                {

                })
                .Create().Show();
        }

        /// <summary>
        /// With setStartTime true, a new run, it stamps the start and clears the end time. With
        /// false, resuming, it keeps the stored start, so the displayed minutes continue from it.
        /// Either way the time field is disabled, a new repeating timer starts and the icon turns
        /// green.
        /// </summary>
        private void StartTimer(int resource, bool setStartTime = true)
        {
            switch (resource)
            {
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnLeakTimeClock:
                    if (setStartTime)
                    {
                        selectedTest.LeakTestStartTime = DateHelper.CurrentTime;
                        selectedTest.LeakTestEndTime = null;
                    }

                    // Disabled because each tick overwrites the field's text.
                    txtLeakTimeHeld.Enabled = false;

                    // A new Timer object replaces the field on every call, including each resume
                    // through ResumeTimers.
                    leakTimer = new System.Timers.Timer();
                    leakTimer.Elapsed += leakTimer_Elapsed;
                    // Interval in milliseconds, so the field refreshes once per second.
                    leakTimer.Interval = 1000;
                    leakTimer.AutoReset = true;
                    leakTimer.Start();

                    btnLeakTimeClock.SetImageResource(Resource.Drawable.timeclockgreen);
                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnPressureTimeClock:
                    if (setStartTime)
                    {
                        selectedTest.PressureTestStartTime = DateHelper.CurrentTime;
                        selectedTest.PressureTestEndTime = null;
                    }

                    txtPressureTimeHeld.Enabled = false;

                    pressureTimer = new System.Timers.Timer();
                    pressureTimer.Elapsed += pressureTimer_Elapsed;
                    pressureTimer.Interval = 1000;
                    pressureTimer.AutoReset = true;
                    pressureTimer.Start();

                    btnPressureTimeClock.SetImageResource(Resource.Drawable.timeclockgreen);
                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnLockTimeClock:
                    if (setStartTime)
                    {
                        selectedTest.LockTestStartTime = DateHelper.CurrentTime;
                        selectedTest.LockTestEndTime = null;
                    }

                    txtLockTimeHeld.Enabled = false;

                    lockTimer = new System.Timers.Timer();
                    lockTimer.Elapsed += lockTimer_Elapsed;
                    lockTimer.Interval = 1000;
                    lockTimer.AutoReset = true;
                    lockTimer.Start();

                    btnLockTimeClock.SetImageResource(Resource.Drawable.timeclockgreen);
                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnFlowTimeClock:
                    if (setStartTime)
                    {
                        selectedTest.FlowTestStartTime = DateHelper.CurrentTime;
                        selectedTest.FlowTestEndTime = null;
                    }

                    txtFlowTimeHeld.Enabled = false;

                    flowTimer = new System.Timers.Timer();
                    flowTimer.Elapsed += flowTimer_Elapsed;
                    flowTimer.Interval = 1000;
                    flowTimer.AutoReset = true;
                    flowTimer.Start();

                    btnFlowTimeClock.SetImageResource(Resource.Drawable.timeclockgreen);
                    break;
            }
        }

        /// <summary>
        /// Stamps the end time, stops the timer, writes the elapsed minutes into the time field
        /// with two decimals, re-enables the field and turns the icon red. If the test has a
        /// regulator, it then range-checks the minutes. The test must already have a start time,
        /// because .Value is read. Example: a start 90 seconds ago gives 1.5 minutes, shown as
        /// "1.50" under an English number format.
        /// </summary>
        private void StopTimer(int resource)
        {
            PropanePressureUnit pressureUnit = null;
            // Defaults only matter if the id matches no case; the unit then stays null and the
            // final time check does nothing.
            RegulatorTest regulatorTest = RegulatorTest.Pressure;
            TimeSpan timeHeld = new TimeSpan();

            switch (resource)
            {
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnLeakTimeClock:
                    regulatorTest = RegulatorTest.Leak;
                    pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLeakUnit.Adapter)[spnLeakUnit.SelectedItemPosition];

                    selectedTest.LeakTestEndTime = DateHelper.CurrentTime;

                    // The null-conditional call covers a run that is marked as started but whose
                    // timer was never created.
                    leakTimer?.Stop();

                    timeHeld = DateHelper.CurrentTime - selectedTest.LeakTestStartTime.Value;

                    // This text is what SavePressureTest later converts back into the stored time
                    // held.
                    txtLeakTimeHeld.Text = string.Format("{0:N2}", timeHeld.TotalMinutes);
                    txtLeakTimeHeld.Enabled = true;

                    btnLeakTimeClock.SetImageResource(Resource.Drawable.timeclockred);
                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnPressureTimeClock:
                    regulatorTest = RegulatorTest.Pressure;
                    pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnPressureUnit.Adapter)[spnPressureUnit.SelectedItemPosition];

                    selectedTest.PressureTestEndTime = DateHelper.CurrentTime;

                    pressureTimer?.Stop();

                    timeHeld = DateHelper.CurrentTime - selectedTest.PressureTestStartTime.Value;

                    txtPressureTimeHeld.Text = string.Format("{0:N2}", timeHeld.TotalMinutes);
                    txtPressureTimeHeld.Enabled = true;
                    regulatorTest = RegulatorTest.Pressure;


                    btnPressureTimeClock.SetImageResource(Resource.Drawable.timeclockred);
                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnLockTimeClock:
                    regulatorTest = RegulatorTest.Lock;
                    pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLockUnit.Adapter)[spnLockUnit.SelectedItemPosition];

                    selectedTest.LockTestEndTime = DateHelper.CurrentTime;

                    lockTimer?.Stop();

                    timeHeld = DateHelper.CurrentTime - selectedTest.LockTestStartTime.Value;

                    txtLockTimeHeld.Text = string.Format("{0:N2}", timeHeld.TotalMinutes);
                    txtLockTimeHeld.Enabled = true;

                    btnLockTimeClock.SetImageResource(Resource.Drawable.timeclockred);
                    break;
                case Resource.Id.PropaneInspectionLeakPressureCheck_btnFlowTimeClock:
                    regulatorTest = RegulatorTest.Flow;
                    pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnFlowUnit.Adapter)[spnFlowUnit.SelectedItemPosition];

                    selectedTest.FlowTestEndTime = DateHelper.CurrentTime;

                    flowTimer?.Stop();

                    timeHeld = DateHelper.CurrentTime - selectedTest.FlowTestStartTime.Value;

                    txtFlowTimeHeld.Text = string.Format("{0:N2}", timeHeld.TotalMinutes);
                    txtFlowTimeHeld.Enabled = true;

                    btnFlowTimeClock.SetImageResource(Resource.Drawable.timeclockred);
                    break;
            }

            if (!string.IsNullOrWhiteSpace(selectedTest.Regulator))
            {
                // Receives the unrounded minutes, so the range check is not affected by the
                // two-decimal display.
                PromptForTimeHeld((decimal)timeHeld.TotalMinutes, regulatorTest, pressureUnit);
            }
        }

        /// <summary>
        /// Runs on a timer thread, so the update is posted to the main looper. The lambda reads
        /// selectedTest when it runs, and PauseTimers clears pending posts so a regulator switch
        /// leaves none queued.
        /// </summary>
        private void leakTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            mHandler.Post(() =>
            {
                TimeSpan current = DateHelper.CurrentTime - selectedTest.LeakTestStartTime.Value;
                txtLeakTimeHeld.Text = string.Format("{0:N2}", current.TotalMinutes);
            });
        }

        /// <summary>
        /// Same as leakTimer_Elapsed, for the pressure run.
        /// </summary>
        private void pressureTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            mHandler.Post(() =>
            {
                TimeSpan current = DateHelper.CurrentTime - selectedTest.PressureTestStartTime.Value;
                txtPressureTimeHeld.Text = string.Format("{0:N2}", current.TotalMinutes);
            });
        }

        /// <summary>
        /// Same as leakTimer_Elapsed, for the lock run.
        /// </summary>
        private void lockTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            mHandler.Post(() =>
            {
                TimeSpan current = DateHelper.CurrentTime - selectedTest.LockTestStartTime.Value;
                txtLockTimeHeld.Text = string.Format("{0:N2}", current.TotalMinutes);
            });
        }

        /// <summary>
        /// Same as leakTimer_Elapsed, for the flow run.
        /// </summary>
        private void flowTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            mHandler.Post(() =>
            {
                TimeSpan current = DateHelper.CurrentTime - selectedTest.FlowTestStartTime.Value;
                txtFlowTimeHeld.Text = string.Format("{0:N2}", current.TotalMinutes);
            });
        }

        /// <summary>
        /// Ends every unfinished run across all regulators, not only the one on screen. For each,
        /// it sets the end time, stops that kind's timer, stores the rounded minutes on the test
        /// object and range-checks the unrounded minutes when the test has a regulator. It writes
        /// to the test objects only, not to the time fields or icons. An exception ends the loop
        /// silently, so later tests are left as they were.
        /// </summary>
        public void StopTimers()
        {
            try
            {
                var timeSpan = new TimeSpan();
                for (var i = 0; i < regulatorTestAdapter.Count; i++)
                {
                    PropanePressureUnit pressureUnit = null;

                    var regulatorTest = regulatorTestAdapter[i];
                    if (regulatorTest.LeakTestStartTime != null)
                    {
                        if (regulatorTest.LeakTestEndTime == null)
                        {
                            // The unit for every check comes from the unit spinners currently
                            // shown.
                            pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLeakUnit.Adapter)[spnLeakUnit.SelectedItemPosition];

                            regulatorTest.LeakTestEndTime = DateHelper.CurrentTime;

                            leakTimer?.Stop();

                            timeSpan = DateHelper.CurrentTime - regulatorTest.LeakTestStartTime.Value;

                            // Math.Round to two places. Example: 90.5 seconds is 1.508333 minutes
                            // and is stored as 1.51.
                            regulatorTest.LeakTimeHeld = (decimal)Math.Round(timeSpan.TotalMinutes, 2);

                            if (!string.IsNullOrWhiteSpace(regulatorTest.Regulator))
                            {
                                PromptForTimeHeld((decimal)timeSpan.TotalMinutes, RegulatorTest.Leak, pressureUnit);
                            }
                        }
                    }

                    if (regulatorTest.PressureTestStartTime != null)
                    {
                        if (regulatorTest.PressureTestEndTime == null)
                        {
                            pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnPressureUnit.Adapter)[spnPressureUnit.SelectedItemPosition];

                            regulatorTest.PressureTestEndTime = DateHelper.CurrentTime;

                            pressureTimer?.Stop();

                            timeSpan = DateHelper.CurrentTime - regulatorTest.PressureTestStartTime.Value;

                            regulatorTest.PressureTimeHeld = (decimal)Math.Round(timeSpan.TotalMinutes, 2);

                            if (!string.IsNullOrWhiteSpace(regulatorTest.Regulator))
                            {
                                PromptForTimeHeld((decimal)timeSpan.TotalMinutes, RegulatorTest.Pressure, pressureUnit);
                            }
                        }
                    }

                    if (regulatorTest.LockTestStartTime != null)
                    {
                        if (regulatorTest.LockTestEndTime == null)
                        {
                            pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnLockUnit.Adapter)[spnLockUnit.SelectedItemPosition];

                            regulatorTest.LockTestEndTime = DateHelper.CurrentTime;

                            lockTimer?.Stop();

                            timeSpan = DateHelper.CurrentTime - regulatorTest.LockTestStartTime.Value;

                            regulatorTest.LockTimeHeld = (decimal)Math.Round(timeSpan.TotalMinutes, 2);

                            if (!string.IsNullOrWhiteSpace(regulatorTest.Regulator))
                            {
                                PromptForTimeHeld((decimal)timeSpan.TotalMinutes, RegulatorTest.Lock, pressureUnit);
                            }
                        }
                    }

                    if (regulatorTest.FlowTestStartTime != null)
                    {
                        if (regulatorTest.FlowTestEndTime == null)
                        {
                            pressureUnit = ((PropaneInspectionLeakPressureCheckFragmentUnitAdapter)spnFlowUnit.Adapter)[spnFlowUnit.SelectedItemPosition];

                            regulatorTest.FlowTestEndTime = DateHelper.CurrentTime;

                            flowTimer?.Stop();

                            timeSpan = DateHelper.CurrentTime - regulatorTest.FlowTestStartTime.Value;

                            regulatorTest.FlowTimeHeld = (decimal)Math.Round(timeSpan.TotalMinutes, 2);

                            if (!string.IsNullOrWhiteSpace(regulatorTest.Regulator))
                            {
                                PromptForTimeHeld((decimal)timeSpan.TotalMinutes, RegulatorTest.Flow, pressureUnit);
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// True when any test in the adapter has a start time without an end time; the loop stops
        /// at the first such test. It reads the test objects, so a run paused by switching
        /// regulators still counts.
        /// </summary>
        public bool TimersRunning
        {
            get
            {
                bool retValue = false;

                for (int i = 0; i < regulatorTestAdapter.Count && !retValue; i++)
                {
                    retValue =
                        (regulatorTestAdapter[i].LeakTestStartTime != null && regulatorTestAdapter[i].LeakTestEndTime == null) ||
                        (regulatorTestAdapter[i].PressureTestStartTime != null && regulatorTestAdapter[i].PressureTestEndTime == null) ||
                        (regulatorTestAdapter[i].LockTestStartTime != null && regulatorTestAdapter[i].LockTestEndTime == null) ||
                        (regulatorTestAdapter[i].FlowTestStartTime != null && regulatorTestAdapter[i].FlowTestEndTime == null);
                }

                return retValue;
            }
        }

        /// <summary>
        /// Finds the first test with a nonzero flow reading or time held but an empty pass/failed
        /// value, which is what SavePressureTest stores when the spinner position doesn't index the
        /// array. Reading it has side effects: it selects that regulator in the spinner and
        /// switches to its test, saving the current screen first. In this fragment, on-screen edits
        /// reach the test objects only through SavePressureTest, so edits not yet saved are not
        /// seen.
        /// </summary>
        public bool FlowPassedRequired
        {
            get
            {
                bool retValue = false;

                for (int i = 0; i < regulatorTestAdapter.Count && !retValue; i++)
                {
                    retValue = (regulatorTestAdapter[i].FlowTest != 0 || regulatorTestAdapter[i].FlowTimeHeld != 0)
                        && regulatorTestAdapter[i].FlowPassedFailed == "";

                    if (retValue)
                    {
                        spnRegulator.SetSelection(i);
                        SetRegulatorTest(regulatorTestAdapter[i]);
                    }
                }

                return retValue;
            }
        }

        /// <summary>
        /// Same check and side effects as FlowPassedRequired, using the lock reading, time held and
        /// pass/failed value.
        /// </summary>
        public bool LockPassedRequired
        {
            get
            {
                bool retValue = false;

                for (int i = 0; i < regulatorTestAdapter.Count && !retValue; i++)
                {
                    retValue = (regulatorTestAdapter[i].LockTest != 0 || regulatorTestAdapter[i].LockTimeHeld != 0) && regulatorTestAdapter[i].LockPassedFailed == "";

                    if (retValue)
                    {
                        spnRegulator.SetSelection(i);
                        SetRegulatorTest(regulatorTestAdapter[i]);
                    }
                }

                return retValue;
            }
        }

        /// <summary>
        /// Stops all four timers without touching any start or end time. It also removes every
        /// pending callback and message on mHandler (a null token matches all), so queued tick
        /// updates never run.
        /// </summary>
        public void PauseTimers()
        {
            leakTimer?.Stop();
            pressureTimer?.Stop();
            lockTimer?.Stop();
            flowTimer?.Stop();
            mHandler.RemoveCallbacksAndMessages(null);
        }

        /// <summary>
        /// For each of selectedTest's runs with a start but no end, restarts the timer without a
        /// new start time. Runs belonging to other tests stay paused until their test is loaded.
        /// </summary>
        public void ResumeTimers()
        {
            if (selectedTest.LeakTestStartTime != null)
            {
                if (selectedTest.LeakTestEndTime == null)
                {
                    StartTimer(Resource.Id.PropaneInspectionLeakPressureCheck_btnLeakTimeClock, false);
                }
            }

            if (selectedTest.PressureTestStartTime != null)
            {
                if (selectedTest.PressureTestEndTime == null)
                {
                    StartTimer(Resource.Id.PropaneInspectionLeakPressureCheck_btnPressureTimeClock, false);
                }
            }

            if (selectedTest.LockTestStartTime != null)
            {
                if (selectedTest.LockTestEndTime == null)
                {
                    StartTimer(Resource.Id.PropaneInspectionLeakPressureCheck_btnLockTimeClock, false);
                }
            }

            if (selectedTest.FlowTestStartTime != null)
            {
                if (selectedTest.FlowTestEndTime == null)
                {
                    StartTimer(Resource.Id.PropaneInspectionLeakPressureCheck_btnFlowTimeClock, false);
                }
            }
        }

        /// <summary>
        /// When Done is pressed in the pressure time field, runs the activity's continue button
        /// handler with a null event argument.
        /// </summary>
        private void txtPressureTimeHeld_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                ((PropaneInspectionActivity)Activity).btnContinue_Click(sender, null);
            }
        }

        /// <summary>
        /// Copies every control back into selectedTest. Each value gets its own try block, so one
        /// bad field cannot stop the rest: unparsable numbers become 0, and a spinner position
        /// outside its list gives an empty code or pass/failed value. Example: an empty leak
        /// reading makes Convert.ToDecimal throw, so LeakTest is stored as 0.
        /// </summary>
        public void SavePressureTest()
        {
            #region LEAK
            try
            {
                selectedTest.LeakTest = Convert.ToDecimal(txtLeakTest.Text);
            }
            catch { selectedTest.LeakTest = 0; }

            try
            {
                // Indexes units directly, relying on the spinner adapter keeping the same order as
                // units; position -1 throws and stores an empty code.
                selectedTest.LeakUnit = units[spnLeakUnit.SelectedItemPosition].Code;
            }
            catch { selectedTest.LeakUnit = ""; }

            try
            {
                // Stores whatever the field shows, including a value a running timer last wrote.
                // Start and end times are not changed here.
                selectedTest.LeakTimeHeld = Convert.ToDecimal(txtLeakTimeHeld.Text);
            }
            catch { selectedTest.LeakTimeHeld = 0; }
            #endregion

            #region PRESSURE
            try
            {
                selectedTest.PressureTest = Convert.ToDecimal(txtPressureTest.Text);
            }
            catch { selectedTest.PressureTest = 0; }

            try
            {
                selectedTest.PressureUnit = units[spnPressureUnit.SelectedItemPosition].Code;
            }
            catch { selectedTest.PressureUnit = ""; }

            try
            {
                selectedTest.PressureTimeHeld = Convert.ToDecimal(txtPressureTimeHeld.Text);
            }
            catch { selectedTest.PressureTimeHeld = 0; }
            #endregion

            #region LOCK
            try
            {
                selectedTest.LockTest = Convert.ToDecimal(txtLockTest.Text);
            }
            catch { selectedTest.LockTest = 0; }

            try
            {
                selectedTest.LockUnit = units[spnLockUnit.SelectedItemPosition].Code;
            }
            catch { selectedTest.LockUnit = ""; }

            try
            {
                selectedTest.LockTimeHeld = Convert.ToDecimal(txtLockTimeHeld.Text);
            }
            catch { selectedTest.LockTimeHeld = 0; }

            try
            {
                // Stores the spinner's displayed string itself, which LoadPressureTest later finds
                // again with Array.IndexOf.
                selectedTest.LockPassedFailed = passedFailedArray[spnLockPassed.SelectedItemPosition];
            }
            catch
            {
                selectedTest.LockPassedFailed = "";
            }

            try
            {
                // The reason is kept only for a failed result, and any other result stores an
                // empty reason. So a reason typed before switching to passed is lost on save.
                if (selectedTest.LockPassedFailed == GetString(Resource.String.failed))
                {
                    selectedTest.LockFailedReason = LockFailedReason;
                }
                else
                {
                    selectedTest.LockFailedReason = "";
                }
            }
            catch { selectedTest.LockFailedReason = ""; }
            #endregion

            #region FLOW
            try
            {
                selectedTest.FlowTest = Convert.ToDecimal(txtFlowTest.Text);
            }
            catch { selectedTest.FlowTest = 0; }

            try
            {
                selectedTest.FlowUnit = units[spnFlowUnit.SelectedItemPosition].Code;
            }
            catch { selectedTest.FlowUnit = ""; }

            try
            {
                selectedTest.FlowTimeHeld = Convert.ToDecimal(txtFlowTimeHeld.Text);
            }
            catch { selectedTest.FlowTimeHeld = 0; }

            try
            {
                // Same as the lock value: the displayed string is stored, or an empty one when the
                // position is outside the array.
                selectedTest.FlowPassedFailed = passedFailedArray[spnFlowPassed.SelectedItemPosition];
            }
            catch
            {
                selectedTest.FlowPassedFailed = "";
            }

            try
            {
                // Flow follows the same rule: a reason is stored only while the result equals the
                // failed string.
                if (selectedTest.FlowPassedFailed == GetString(Resource.String.failed))
                {
                    selectedTest.FlowFailedReason = FlowFailedReason;
                }
                else
                {
                    selectedTest.FlowFailedReason = "";
                }
            }
            catch { selectedTest.FlowFailedReason = ""; }
            #endregion
        }
    }
}
