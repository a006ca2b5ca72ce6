/*
 * Shows and edits one customer stop's water test and site data as an Android fragment.
 * OnCreateView inflates the layout, gives each numeric control a mask and range, and GetData fills
 * every field from the current stop held by QuickEntryInvoice. The screen starts read-only; the
 * edit/save button flips inSaveMode, and SetControls enables or disables the inputs to match.
 * Tapping a numeric value opens InputStringActivity for typed entry, and the tapped control is
 * remembered until OnActivityResult writes the returned number back. Saving copies every value
 * into the current stop and into a new TransactionSiteWaterAnalysis row for the route, while a
 * confirmed Cancel reloads the stop's values and drops the edits.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelviZa.Presentation
{

    [Activity(ScreenOrientation =Android.Content.PM.ScreenOrientation.Portrait)]
    public class StatisticsAndAnalysisFragment : Fragment
    {
        /// <summary>
        /// Date chosen for the water test. It is null until it is loaded from the stop or picked,
        /// and txtTestDate_Click sets it to the current time if it is still null.
        /// </summary>
        private DateTime? waterTestDate;
        private EditText txtTestDate;
        private EditText txtTestLocation;
        private EditText txtWaterSource;
        /// <summary>
        /// Numeric controls, one per measured value. OnCreateView gives each a display mask and a
        /// range starting at 0, and GetValueClicked reads the mask back to size the typed-entry
        /// prompt.
        /// </summary>
        private NumericUpDownControl nudWellDepth;
        private NumericUpDownControl nudGPM;
        private NumericUpDownControl nudEWU;
        private NumericUpDownControl nudPTSIn;
        private NumericUpDownControl nudPTSOut;
        private NumericUpDownControl nudOccupants;
        private NumericUpDownControl nudRegenerationCycle;
        private Spinner spnRegenerationCycleType;
        private NumericUpDownControl nudHardness;
        private NumericUpDownControl nudAlkalinity;
        private NumericUpDownControl nudTDS;
        private NumericUpDownControl nudTurbidity;
        private NumericUpDownControl nudTannins;
        private NumericUpDownControl nudIron;
        private NumericUpDownControl nudHydSulfate;
        private NumericUpDownControl nudNitrates;
        private NumericUpDownControl nudPH;
        private NumericUpDownControl nudManganese;
        private NumericUpDownControl nudChloride;
        private NumericUpDownControl nudOther;
        private NumericUpDownControl nudIronBacteria;

        /// <summary>
        /// Single toggle button: it shows the edit image in view mode and the save image in edit
        /// mode, and its clicks go to btnEditSave_Click.
        /// </summary>
        private ImageButton btnEditSave;
        /// <summary>
        /// Visible only while editing, as set by SetControls; it is hidden but still takes up its
        /// space in view mode.
        /// </summary>
        private ImageButton btnCancel;

        /// <summary>
        /// Every NumericUpDownControl that AddAllNuds finds under the scroll view. It is used only
        /// so that a touch on the scroll view can cancel touches on all of them.
        /// </summary>
        private List<NumericUpDownControl> nudList = new List<NumericUpDownControl>();

        /// <summary>
        /// False is read-only view mode. True means the fields are editable and the next edit/save
        /// tap saves.
        /// </summary>
        private bool inSaveMode = false;

        /// <summary>
        /// Control whose value is being typed in InputStringActivity. GetValueClicked sets it and
        /// OnActivityResult reads it when the result comes back.
        /// </summary>
        private NumericUpDownControl controlForGetValueClicked;

        /// <summary>
        /// Builds the view, binds all controls, then applies the read-only state and loads the
        /// stop's values. SetControls and GetData run last because both use every field assigned
        /// above.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //here you must return the layout from your fragment  
            base.OnCreateView(inflater, container, savedInstanceState);
            View _view = inflater.Inflate(Resource.Layout.StatisticsAndAnalysisFragment, container, false);

            ScrollView scrollView = _view.FindViewById<ScrollView>(Resource.Id.scrollView);
            // Any touch on the scroll view calls CancelTouch on every numeric control collected in
            // nudList.
            scrollView.Touch += (sender, e) =>
            {
                foreach (NumericUpDownControl nud in nudList)
                {
                    nud.CancelTouch();
                }

                // Leaving Handled false lets the scroll view still process the touch and scroll.
                e.Handled = false;
            };
            
            // Runs after inflation so the scroll view's child tree exists, and fills nudList by
            // searching that tree recursively.
            AddAllNuds(scrollView);

            txtTestDate = _view.FindViewById<EditText>(Resource.Id.quickEntryTestValuesDate);
            txtTestDate.Click += txtTestDate_Click;
            
            txtTestLocation = _view.FindViewById<EditText>(Resource.Id.quickEntryTestValuesLocation);
            // Test location text is limited to 20 characters, and the water source field below is
            // limited to 10.
            txtTestLocation.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(20) });

            txtWaterSource = _view.FindViewById<EditText>(Resource.Id.quickEntryTestValuesWellSource);
            txtWaterSource.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(10) });

            nudWellDepth = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudWellDepth);
            // Mask "###0.00" with the range 0 to 999.99 allows three whole digits and two
            // decimals. GetValueClicked derives those same counts from this mask.
            nudWellDepth.Mask = "###0.00";
            nudWellDepth.MaximumValue = 999.99M;
            nudWellDepth.MinimumValue = 0;
            // A value tap opens typed entry for this control. The lambda ignores its activity and
            // value arguments and passes the control itself.
            nudWellDepth.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudWellDepth);
            };

            nudGPM = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudGPM);
            nudGPM.Mask = "###0.00";
            nudGPM.MaximumValue = 999.99M;
            nudGPM.MinimumValue = 0;
            nudGPM.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudGPM);
            };

            nudEWU = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudEWU);
            // Whole-number mask for values up to 999999; GetValueClicked turns "######0" into six
            // whole digits and no decimals.
            nudEWU.Mask = "######0";
            nudEWU.MaximumValue = 999999;
            nudEWU.MinimumValue = 0;
            nudEWU.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudEWU);
            };

            nudPTSIn = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudPTSIn);
            // Whole numbers from 0 to 999, so the prompt allows three whole digits and no
            // decimals; the tank pressure-out control below uses the same setup.
            nudPTSIn.Mask = "###0";
            nudPTSIn.MaximumValue = 999;
            nudPTSIn.MinimumValue = 0;
            nudPTSIn.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudPTSIn);
            };

            nudPTSOut = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudPTSOut);
            nudPTSOut.Mask = "###0";
            nudPTSOut.MaximumValue = 999;
            nudPTSOut.MinimumValue = 0;
            nudPTSOut.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudPTSOut);
            };

            nudOccupants = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudOccupants);
            // Whole numbers from 0 to 99; the mask "##0" gives two whole digits in the prompt.
            nudOccupants.Mask = "##0";
            nudOccupants.MaximumValue = 99;
            nudOccupants.MinimumValue = 0;
            nudOccupants.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudOccupants);
            };

            nudRegenerationCycle = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudRegenerationCycle);
            nudRegenerationCycle.Mask = "##0";
            nudRegenerationCycle.MaximumValue = 99;
            nudRegenerationCycle.MinimumValue = 0;
            nudRegenerationCycle.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudRegenerationCycle);
            };

            spnRegenerationCycleType = _view.FindViewById<Spinner>(Resource.Id.spinnerRegenerationType);
            // Position 0 is gallons and position 1 is days, and both GetData and SavetData depend
            // on this order.
            string[] items = new string[] { "Gals", "Days" };
            spnRegenerationCycleType.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, items);

            // The remaining water-quality controls all share the "###0.00" mask and the range 0 to
            // 999.99.
            nudHardness = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudHardness);
            nudHardness.Mask = "###0.00";
            nudHardness.MaximumValue = 999.99M;
            nudHardness.MinimumValue = 0;
            nudHardness.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudHardness);
            };

            nudAlkalinity = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudAlkalinity);
            nudAlkalinity.Mask = "###0.00";
            nudAlkalinity.MaximumValue = 999.99M;
            nudAlkalinity.MinimumValue = 0;
            nudAlkalinity.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudAlkalinity);
            };

            nudTDS = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudTDS);
            nudTDS.Mask = "###0.00";
            nudTDS.MaximumValue = 999.99M;
            nudTDS.MinimumValue = 0;
            nudTDS.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudTDS);
            };

            nudTurbidity = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudTurbidity);
            nudTurbidity.Mask = "###0.00";
            nudTurbidity.MaximumValue = 999.99M;
            nudTurbidity.MinimumValue = 0;
            nudTurbidity.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudTurbidity);
            };

            nudTannins = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudTannins);
            nudTannins.Mask = "###0.00";
            nudTannins.MaximumValue = 999.99M;
            nudTannins.MinimumValue = 0;
            nudTannins.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudTannins);
            };

            nudIron = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudIron);
            nudIron.Mask = "###0.00";
            nudIron.MaximumValue = 999.99M;
            nudIron.MinimumValue = 0;
            nudIron.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudIron);
            };

            nudHydSulfate = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudHydSulfate);
            nudHydSulfate.Mask = "###0.00";
            nudHydSulfate.MaximumValue = 999.99M;
            nudHydSulfate.MinimumValue = 0;
            nudHydSulfate.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudHydSulfate);
            };

            nudNitrates = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudNitrates);
            nudNitrates.Mask = "###0.00";
            nudNitrates.MaximumValue = 999.99M;
            nudNitrates.MinimumValue = 0;
            nudNitrates.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudNitrates);
            };

            nudPH = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudPH);
            nudPH.Mask = "###0.00";
            nudPH.MaximumValue = 999.99M;
            nudPH.MinimumValue = 0;
            nudPH.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudPH);
            };

            nudManganese = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudManganese);
            nudManganese.Mask = "###0.00";
            nudManganese.MaximumValue = 999.99M;
            nudManganese.MinimumValue = 0;
            nudManganese.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudManganese);
            };

            nudChloride = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudChloride);
            nudChloride.Mask = "###0.00";
            nudChloride.MaximumValue = 999.99M;
            nudChloride.MinimumValue = 0;
            nudChloride.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudChloride);
            };

            nudOther = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudOther);
            nudOther.Mask = "###0.00";
            nudOther.MaximumValue = 999.99M;
            nudOther.MinimumValue = 0;
            nudOther.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudOther);
            };

            nudIronBacteria = _view.FindViewById<NumericUpDownControl>(Resource.Id.nudIronBacteria);
            nudIronBacteria.Mask = "###0.00";
            nudIronBacteria.MaximumValue = 999.99M;
            nudIronBacteria.MinimumValue = 0;
            nudIronBacteria.ValueClicked += (Activity activity, Decimal value) =>
            {
                this.GetValueClicked(nudIronBacteria);
            };

            btnEditSave = _view.FindViewById<ImageButton>(Resource.Id.btnEditSave);
            btnEditSave.Click += btnEditSave_Click;

            btnCancel = _view.FindViewById<ImageButton>(Resource.Id.btnCancel);
            btnCancel.Click += btnCancel_Click;


            // Applies the starting read-only state before the values are loaded.
            SetControls();

            GetData();

            return _view;
        }

        /// <summary>
        /// Walks a view tree recursively and adds each NumericUpDownControl it finds to nudList,
        /// without descending into those controls.
        /// </summary>
        private void AddAllNuds(ViewGroup viewGroup)
        {
            // Counts down from ChildCount, and the null check below skips any index that returns
            // no child.
            for (int intViewCount = viewGroup.ChildCount; intViewCount >= 0; intViewCount--)
            {
                View view = viewGroup.GetChildAt(intViewCount);
                if (view != null)
                {
                    // Containers other than the control are searched recursively. The type tests
                    // compare exact runtime types, so only views whose type is exactly
                    // NumericUpDownControl are collected.
                    if ((view.GetType() != typeof(NumericUpDownControl)) && ((view.GetType().IsSubclassOf(typeof(ViewGroup))) || (view.GetType().GetType().IsSubclassOf(typeof(ViewGroup)))))
                    {
                        AddAllNuds((ViewGroup)view);
                    }
                    else if (view.GetType() == typeof(NumericUpDownControl))
                    {
                        nudList.Add((NumericUpDownControl) view);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the label text next to the tapped control, works out digit counts from its mask,
        /// and opens InputStringActivity to collect a typed number for it.
        /// </summary>
        private void GetValueClicked(NumericUpDownControl nud)
        {
            string testValue = "";
            bool foundNud = false;
            // The control's parent must be a LinearLayout, or this cast throws.
            LinearLayout linearLayout = (LinearLayout)nud.Parent;
            // The scan goes from the last child backwards and sets the flag on reaching the
            // control. The first plain TextView found after that is therefore the nearest one
            // placed before the control in the row.
            for (int intViewCount = linearLayout.ChildCount; intViewCount >= 0; intViewCount--)
            {
                View view = linearLayout.GetChildAt(intViewCount);
                if (view != null)
                {
                    if (view.Id == nud.Id)
                    {
                        foundNud = true;
                        continue;
                    }
                    else if (foundNud && (view.GetType() == typeof(TextView)))
                    {
                        // Because the type check is exact, EditText siblings are never taken as
                        // the label.
                        testValue = ((TextView)view).Text;
                        break;
                    }
                }
            }

            // The text stays empty if no such TextView precedes the control.
            testValue = testValue.Trim();

            // For example, "###0.00" becomes "###.00", which gives three '#' as whole digits and
            // two '0' as decimals. "######0" becomes "######", which gives six whole digits and no
            // decimals.
            string mask = nud.Mask.Replace("#0", "#");
            // Without a '#' the prompt defaults to three whole digits, and without a '0' it
            // defaults to no decimals.
            int iWholeValues = 3;
            if (mask.Contains("#"))
            {
                iWholeValues = mask.Count(c => c == '#');
            }

            int iDecimalValues = 0;
            if (mask.Contains("0"))
            {
                iDecimalValues = mask.Count(c => c == '0');
            }

            // Stored before the launch so OnActivityResult knows which control gets the number.
            // The request code passed here must match the one checked there.
            this.controlForGetValueClicked = nud;
            // Passes the label text, the digit limits and the control's current value as a string.
            InputStringActivity.GetNumber(Activity, Resource.Id.waterStatisticsNUD, testValue, iWholeValues, iDecimalValues, false, nud.Value.ToString());
        }

        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Handles only results for the numeric-entry request code; other request codes are
            // ignored here.
            if (requestCode == Resource.Id.waterStatisticsNUD)
            {
                // A cancelled entry falls through and leaves the control's value unchanged.
                if (resultCode == Result.Ok)
                {
                    // The "Input" extra is parsed with ToDecimal and assigned to the control
                    // stored in GetValueClicked.
                    this.controlForGetValueClicked.Value = data.GetStringExtra("Input").ToDecimal();
                    // Keeps the soft keyboard hidden after returning from the entry screen.
                    Activity.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
                }
            }
        }

        private void txtTestDate_Click(object sender, EventArgs e)
        {
            if (!waterTestDate.HasValue)
            {
                waterTestDate = DateHelper.CurrentTime;
            }

            // DatePickerDialog takes a zero-based month, hence Month - 1; a March date opens with
            // month index 2.
            DatePickerDialog datePickerDialog = new DatePickerDialog(Activity, txtTestDate_Set,
                        waterTestDate.Value.Year, waterTestDate.Value.Month - 1, waterTestDate.Value.Day);
            datePickerDialog.Show();
        }

        private void txtTestDate_Set(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The picked date replaces waterTestDate and is shown in short date format. It reaches
            // the stop only when SavetData runs.
            this.waterTestDate = e.Date;
            txtTestDate.Text = waterTestDate.Value.ToShortDateString();
        }

        /// <summary>
        /// Copies each stored water value from the current stop into the controls and overwrites
        /// any unsaved edits. It runs when the view is created and after a confirmed Cancel.
        /// </summary>
        private void GetData()
        {
            this.waterTestDate = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTestDate;
            txtTestDate.Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTestDate.HasValue ? QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTestDate.Value.ToShortDateString() : "";
            txtTestLocation.Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTestLocation;
            txtWaterSource.Text = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterWellSource;
            nudWellDepth.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterWellDepth;
            nudGPM.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterGPM;
            // Integer stop fields are cast to decimal for the numeric controls.
            nudEWU.Value = (Decimal)QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterEWU;
            nudPTSIn.Value = (Decimal)QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTankPressureIn;
            nudPTSOut.Value = (Decimal)QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTankPressureOut;
            nudOccupants.Value = (Decimal)QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterNumberOfOccupants;
            nudRegenerationCycle.Value = (Decimal)QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterRegenerationCycle;
            // Gallons selects position 0, and any other regeneration type selects position 1.
            spnRegenerationCycleType.SetSelection(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterRegenerationType == WaterRegeneration.Gallons ? 0 : 1);
            nudHardness.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterHardness;
            nudAlkalinity.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterAlkalinity;
            nudTDS.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTDS;
            nudTurbidity.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTurbidity;
            nudTannins.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTannins;
            nudIron.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterIron;
            nudHydSulfate.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterHydrogenSulfate;
            nudNitrates.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterNitrates;
            nudPH.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterPH;
            // nudManganese is filled from the stop's WaterMagnesium field, and SavetData writes it
            // back to that same field.
            nudManganese.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterMagnesium;
            nudChloride.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterChloride;
            nudOther.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterOther;
            nudIronBacteria.Value = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterIronBacteria;
        }

        /// <summary>
        /// Writes the screen values both to the current in-memory stop and to a new
        /// TransactionSiteWaterAnalysis row for the stop's route.
        /// </summary>
        private void SavetData()
        {
            TransactionSiteWaterAnalysis siteWaterAnalysis = new TransactionSiteWaterAnalysis();
            siteWaterAnalysis.RouteId = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.RouteId;

            // Looks up the first existing row with this route's RouteId and deletes it before the
            // new row is inserted.
            TransactionSiteWaterAnalysis transactionSiteWaterAnalysis = TransactionDatabase.Table<TransactionSiteWaterAnalysis>().Where(find => find.RouteId == siteWaterAnalysis.RouteId).FirstOrDefault();
            if (transactionSiteWaterAnalysis != null)
            {
                TransactionDatabase.Delete(transactionSiteWaterAnalysis);
            }

            // Each chained assignment sets the stop's field and the new row's field to the same
            // value from the screen.
            siteWaterAnalysis.WaterTestDate = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTestDate = waterTestDate;
            siteWaterAnalysis.WaterTestLocation = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTestLocation = txtTestLocation.Text;
            siteWaterAnalysis.WaterWellSource = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterWellSource = txtWaterSource.Text;
            siteWaterAnalysis.WaterWellDepth = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterWellDepth = nudWellDepth.Value;
            siteWaterAnalysis.WaterGPM = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterGPM = nudGPM.Value;
            // Convert.ToInt32 rounds a decimal to the nearest integer, with ties to even. With the
            // whole-number masks these values normally have no fraction.
            siteWaterAnalysis.WaterEWU = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterEWU = Convert.ToInt32(nudEWU.Value);
            siteWaterAnalysis.WaterTankPressureIn = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTankPressureIn = Convert.ToInt32(nudPTSIn.Value);
            siteWaterAnalysis.WaterTankPressureOut = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTankPressureOut = Convert.ToInt32(nudPTSOut.Value);
            siteWaterAnalysis.WaterNumberOfOccupants = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterNumberOfOccupants = Convert.ToInt32(nudOccupants.Value);
            siteWaterAnalysis.WaterRegenerationCycle = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterRegenerationCycle = Convert.ToInt32(nudRegenerationCycle.Value);
            // Spinner position 0 is stored as WaterRegeneration cast from 1, and any other
            // position as the cast from 2.
            siteWaterAnalysis.WaterRegenerationType = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterRegenerationType = (WaterRegeneration) (spnRegenerationCycleType.SelectedItemPosition == 0 ? 1 : 2);
            siteWaterAnalysis.WaterHardness = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterHardness = nudHardness.Value;
            siteWaterAnalysis.WaterAlkalinity = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterAlkalinity = nudAlkalinity.Value;
            siteWaterAnalysis.WaterTDS = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTDS = nudTDS.Value;
            siteWaterAnalysis.WaterTurbidity = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTurbidity = nudTurbidity.Value;
            siteWaterAnalysis.WaterTannins = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterTannins = nudTannins.Value;
            siteWaterAnalysis.WaterIron = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterIron = nudIron.Value;
            siteWaterAnalysis.WaterHydrogenSulfate = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterHydrogenSulfate = nudHydSulfate.Value;
            siteWaterAnalysis.WaterNitrates = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterNitrates = nudNitrates.Value;
            siteWaterAnalysis.WaterPH = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterPH = nudPH.Value;
            siteWaterAnalysis.WaterMagnesium = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterMagnesium = nudManganese.Value;
            siteWaterAnalysis.WaterChloride = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterChloride = nudChloride.Value;
            siteWaterAnalysis.WaterOther = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterOther = nudOther.Value;
            siteWaterAnalysis.WaterIronBacteria = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.WaterIronBacteria = nudIronBacteria.Value;

            // Inserted only after every field is set, so the row matches what was copied into the
            // stop.
            TransactionDatabase.Insert(siteWaterAnalysis);
        }

        /// <summary>
        /// Asks for confirmation first. OK leaves edit mode and reloads the stop's values, which
        /// drops the edits, and the negative button does nothing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this.Activity);
            alert.SetMessage(Resource.String.CancelUpdateText);
            alert.SetPositiveButton(Resource.String.OKText, (alertDialogSender, alertDialogEventArgs) =>
            {
                inSaveMode = false;
                SetControls();
                
                GetData();
            });
            alert.SetNegativeButton(Resource.String.CancelText, (alertDialogSender, alertDialogEventArgs) => { });

            // The dialog cannot be dismissed with back or an outside tap, so one of the two
            // buttons must be chosen.
            alert.SetCancelable(false);

            var dialog = alert.Create();
            dialog.Show();


        }

        /// <summary>
        /// In edit mode a tap saves and then returns to view mode; in view mode it only enters edit
        /// mode.
        /// </summary>
        private void btnEditSave_Click(object sender, EventArgs e)
        {
            // Checked before the flag flips, so SavetData runs only when leaving edit mode.
            if (inSaveMode)
            {
                SavetData();
            }

            inSaveMode = !inSaveMode;
            SetControls();
        }

        /// <summary>
        /// Applies inSaveMode to the buttons and every input, enabling the inputs only while
        /// editing.
        /// </summary>
        private void SetControls()
        {
            btnCancel.Visibility = inSaveMode ? ViewStates.Visible : ViewStates.Invisible;
            btnEditSave.SetImageResource(inSaveMode ? Resource.Drawable.save : Resource.Drawable.edit);

            txtTestDate.Enabled = inSaveMode;
            // The date field never takes focus or a long press, so no keyboard opens for it. It
            // accepts clicks, which open the date picker, only while editing.
            txtTestDate.LongClickable = false;
            txtTestDate.Focusable = false;
            txtTestDate.FocusableInTouchMode = false;
            txtTestDate.Clickable = inSaveMode;

            txtTestLocation.Enabled = inSaveMode;
            txtWaterSource.Enabled = inSaveMode;
            nudWellDepth.Enabled = inSaveMode;
            nudGPM.Enabled = inSaveMode;
            nudEWU.Enabled = inSaveMode;
            nudPTSIn.Enabled = inSaveMode;
            nudPTSOut.Enabled = inSaveMode;
            nudOccupants.Enabled = inSaveMode;
            nudRegenerationCycle.Enabled = inSaveMode;
            spnRegenerationCycleType.Enabled = inSaveMode;
            nudHardness.Enabled = inSaveMode;
            nudAlkalinity.Enabled = inSaveMode;
            nudTDS.Enabled = inSaveMode;
            nudTurbidity.Enabled = inSaveMode;
            nudTannins.Enabled = inSaveMode;
            nudIron.Enabled = inSaveMode;
            nudHydSulfate.Enabled = inSaveMode;
            nudNitrates.Enabled = inSaveMode;
            nudPH.Enabled = inSaveMode;
            nudManganese.Enabled = inSaveMode;
            nudChloride.Enabled = inSaveMode;
            nudOther.Enabled = inSaveMode;
            nudIronBacteria.Enabled = inSaveMode;
        }
    }
}
