/*
 * Builds the customer-checks page of a propane inspection: four check boxes, a comments box, the
 * customer name and a signature pad. All of them are seeded from state held on the host
 * PropaneInspectionActivity, and this fragment writes nothing back itself. Instead it exposes its
 * check boxes and text fields publicly and hands its signature pad to the activity through
 * scvCurrentSignature, so the activity reads the values from here. Touches on the pad keep the
 * surrounding scroll view from taking the gesture, so a stroke is not turned into a scroll.
 */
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
    public class PropaneInspectionCustomerChecksFragment : Fragment
    {
        View view;
        public CheckBox chkEmergency;
        public CheckBox chkOdor;
        public CheckBox chkInformation;
        public CheckBox chkAppliances;
        public EditText txtComments;
        public EditText txtCustomerName;
        SignatureCaptureView scvSignature;
        ImageButton btnClear;
        ScrollView svCustomerChecks;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.PropaneInspectionCheckCustomerChecks, container, false);

            svCustomerChecks = view.FindViewById<ScrollView>(Resource.Id.svCustomerChecks);
            chkEmergency = view.FindViewById<CheckBox>(Resource.Id.chkEmergency);
            chkOdor = view.FindViewById<CheckBox>(Resource.Id.chkOdor);
            chkInformation = view.FindViewById<CheckBox>(Resource.Id.chkInformation);
            chkAppliances = view.FindViewById<CheckBox>(Resource.Id.chkAppliances);
            txtComments = view.FindViewById<EditText>(Resource.Id.txtComments);
            // CustomerChecks is read by position: 0 emergency, 1 odor, 2 information, 3
            // appliances. Any non-empty list is taken to hold at least four entries in that order.
            if (((PropaneInspectionActivity)Activity).CustomerChecks.Count > 0)
            {
                chkEmergency.Checked = ((PropaneInspectionActivity)Activity).CustomerChecks[0].Checked;
                chkOdor.Checked = ((PropaneInspectionActivity)Activity).CustomerChecks[1].Checked;
                chkInformation.Checked = ((PropaneInspectionActivity)Activity).CustomerChecks[2].Checked;
                chkAppliances.Checked = ((PropaneInspectionActivity)Activity).CustomerChecks[3].Checked;
            }
            txtComments.Text = ((PropaneInspectionActivity)Activity).Header.Comments;
            txtCustomerName = view.FindViewById<EditText>(Resource.Id.txtCustomerName);
            scvSignature = view.FindViewById<SignatureCaptureView>(Resource.Id.scvSignature);
            ((PropaneInspectionActivity)Activity).scvCurrentSignature = scvSignature;
            scvSignature.Touch += scvSignature_Touch;
            btnClear = view.FindViewById<ImageButton>(Resource.Id.btnClear);
            btnClear.Click += btnClear_Click;
            // A signature saved earlier is redrawn, so moving away from the page and back keeps
            // it.
            if (((PropaneInspectionActivity)Activity).CustomerSignatureBitmap != null)
            {
                scvSignature.LoadBitmap(((PropaneInspectionActivity)Activity).CustomerSignatureBitmap);
            }
            txtCustomerName.Text = ((PropaneInspectionActivity)Activity).Header.CustomerName;

            return view;
        }

        private void scvSignature_Touch(object sender, View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    // While a finger is down or moving on the pad, the scroll view may not
                    // intercept the events. Lifting the finger gives scrolling back.
                    svCustomerChecks.RequestDisallowInterceptTouchEvent(true);
                    break;
                case MotionEventActions.Up:
                    svCustomerChecks.RequestDisallowInterceptTouchEvent(false);
                    break;
                case MotionEventActions.Move:
                    svCustomerChecks.RequestDisallowInterceptTouchEvent(true);
                    break;
            }
            // The event is left unhandled so the pad's own touch handling still runs and draws the
            // stroke.
            e.Handled = false;
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            // Only the pad's drawing is wiped; the bitmap held on the activity is not changed
            // here.
            scvSignature.ClearCanvas();
        }
    }
}
