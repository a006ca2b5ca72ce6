/*
 * Builds the driver page that closes a propane inspection. It holds the permit number, a line
 * naming today's driver, a signature pad, four safety check boxes, driver comments and a yes/no
 * spinner for whether the inspection passed. Values come from PropaneInspectionActivity's Header,
 * DriverChecks, DriverSignatureBitmap and PressureTests. The spinner can be used only when no
 * pressure test is locked as Failed and both odor boxes are ticked; otherwise it is forced to its
 * second entry. Pressing the keyboard's Save action in the comments box runs the activity's
 * continue handler.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.SignatureCapture;

namespace SelviZa.Presentation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PropaneInspectionDriverSignatureFragment : Fragment
    {
        View view;
        public EditText txtPermitNumber;
        SignatureCaptureView scvSignature;
        ImageButton btnClear;
        public CheckBox chkOdorTest;
        public CheckBox chkOdorDetected;
        public CheckBox chkSafteyInfo;
        public CheckBox chkImportantSafteyInfo;
        public EditText txtComments;
        public Spinner spnInspectionPassed;
        ScrollView svCustomerChecks;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.PropaneInspectionSignatureDriverSignature, container, false);

            svCustomerChecks = view.FindViewById<ScrollView>(Resource.Id.svCustomerChecks);

            txtPermitNumber = view.FindViewById<EditText>(Resource.Id.txtPermitNumber);
            // The driver is looked up by the route's DriverEmployeeID, and the name fills the
            // formatted region text.
            Employee driver = DataAccess.Database.Find<Employee>(DataAccess.TodaysRouteSettings.DriverEmployeeID);
            view.FindViewById<TextView>(Resource.Id.txtSolroViaRegion).Text = string.Format(GetString(Resource.String.SolroViaRegionText), driver.Name);
            scvSignature = view.FindViewById<SignatureCaptureView>(Resource.Id.scvSignature);
            ((PropaneInspectionActivity)Activity).scvCurrentSignature = scvSignature;
            scvSignature.Touch += scvSignature_Touch;
            btnClear = view.FindViewById<ImageButton>(Resource.Id.btnClear);
            btnClear.Click += btnClear_Click;
            if (((PropaneInspectionActivity)Activity).DriverSignatureBitmap != null)
            {
                scvSignature.LoadBitmap(((PropaneInspectionActivity)Activity).DriverSignatureBitmap);
            }
            spnInspectionPassed = view.FindViewById<Spinner>(Resource.Id.spnInspectionPassed);
            // Items come from the PropaneLeakPressureYesNo array. The selection logic below treats
            // position 0 as passed and position 1 as not passed.
            var adapter = ArrayAdapter.CreateFromResource(this.Activity, Resource.Array.PropaneLeakPressureYesNo, Android.Resource.Layout.SimpleListItem1);
            spnInspectionPassed.Adapter = adapter;
            txtPermitNumber.Text = ((PropaneInspectionActivity)Activity).Header.PermitNumber;
            chkOdorTest = view.FindViewById<CheckBox>(Resource.Id.chkOdorTest);
            // Both odor boxes share one handler, which recomputes whether the spinner may be used.
            chkOdorTest.CheckedChange += chkOdorTest_CheckedChange;
            chkOdorDetected = view.FindViewById<CheckBox>(Resource.Id.chkOdorDetected);
            chkOdorDetected.CheckedChange += chkOdorTest_CheckedChange;
            chkSafteyInfo = view.FindViewById<CheckBox>(Resource.Id.chkSafteyInfo);
            chkImportantSafteyInfo = view.FindViewById<CheckBox>(Resource.Id.chkImportantSafteyInfo);
            // The spinner starts disabled. Restoring the odor boxes below raises CheckedChange
            // whenever a box turns on, and that recomputes Enabled from the saved state.
            spnInspectionPassed.Enabled = false;
            if (((PropaneInspectionActivity)Activity).DriverChecks.Count > 0)
            {
                chkOdorTest.Checked = ((PropaneInspectionActivity)Activity).DriverChecks[0].Checked;
                chkOdorDetected.Checked = ((PropaneInspectionActivity)Activity).DriverChecks[1].Checked;
                chkSafteyInfo.Checked = ((PropaneInspectionActivity)Activity).DriverChecks[2].Checked;
                chkImportantSafteyInfo.Checked = ((PropaneInspectionActivity)Activity).DriverChecks[3].Checked;
            }
            // A saved pass is shown only if the restored checks and pressure tests re-enabled the
            // spinner. Example: InspectionPassed is true but chkOdorDetected stays unticked, so
            // Enabled remains false and position 1 is selected.
            spnInspectionPassed.SetSelection(((PropaneInspectionActivity)Activity).Header.InspectionPassed && spnInspectionPassed.Enabled ? 0 : 1);
            txtComments = view.FindViewById<EditText>(Resource.Id.txtComments);
            txtComments.Text = ((PropaneInspectionActivity)Activity).Header.DriverComments;
            // EditorAction must be wired for the Done key to do anything; the label only renames
            // that key to Save.
            txtComments.EditorAction += txtComments_EditorAction;
            txtComments.SetImeActionLabel("Save", Android.Views.InputMethods.ImeAction.Done);
            txtComments.FocusChange += txtComments_FocusChange;

            return view;
        }

        private void scvSignature_Touch(object sender, View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    // While drawing, the scroll view is kept from taking over the gesture; Up
                    // releases it.
                    svCustomerChecks.RequestDisallowInterceptTouchEvent(true);
                    break;
                case MotionEventActions.Up:
                    svCustomerChecks.RequestDisallowInterceptTouchEvent(false);
                    break;
                case MotionEventActions.Move:
                    svCustomerChecks.RequestDisallowInterceptTouchEvent(true);
                    break;
            }
            e.Handled = false;
        }

        private void chkOdorTest_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Enabled needs all three conditions: no PressureTests entry whose LockPassedFailed
            // equals the Failed string, chkOdorTest ticked and chkOdorDetected ticked. An empty
            // PressureTests list passes the first condition, since All is true when there are no
            // items.
            spnInspectionPassed.Enabled = ((PropaneInspectionActivity)Activity).PressureTests.All(d => d.LockPassedFailed != Activity.GetString(Resource.String.Failed)) && chkOdorTest.Checked && chkOdorDetected.Checked;
            if (spnInspectionPassed.Enabled == false)
            {
                // Once disabled, the answer is forced to position 1, so a pass cannot stay
                // selected after any condition is lost.
                spnInspectionPassed.SetSelection(1);
            }
        }
        private void txtComments_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
        }

        private void txtComments_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Done calls the activity's btnContinue_Click with this box as sender and null event
            // args.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                ((PropaneInspectionActivity)Activity).btnContinue_Click(sender, null);
            }
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            scvSignature.ClearCanvas();
        }
    }
}
