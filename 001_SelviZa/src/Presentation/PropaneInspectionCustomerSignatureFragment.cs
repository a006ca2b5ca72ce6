/*
 * Shows the customer-signature page: the customer name and a signature pad, both seeded from
 * PropaneInspectionActivity's Header and its stored customer bitmap. The pad is registered as the
 * activity's current signature so the activity reads strokes from the page on screen.
 */
using Android.App;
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
    public class PropaneInspectionCustomerSignatureFragment : Fragment
    {
        View view;
        public EditText txtCustomerName;
        SignatureCaptureView scvSignature;
        ImageButton btnClear;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.PropaneInspectionSignatureCustomerSignature, container, false);

            txtCustomerName = view.FindViewById<EditText>(Resource.Id.txtCustomerName);
            scvSignature = view.FindViewById<SignatureCaptureView>(Resource.Id.scvSignature);
            ((PropaneInspectionActivity)Activity).scvCurrentSignature = scvSignature;
            btnClear = view.FindViewById<ImageButton>(Resource.Id.btnClear);
            btnClear.Click += btnClear_Click;
            // Redraws an earlier customer signature; the same CustomerSignatureBitmap also feeds
            // the customer-checks page.
            if (((PropaneInspectionActivity)Activity).CustomerSignatureBitmap != null)
            {
                scvSignature.LoadBitmap(((PropaneInspectionActivity)Activity).CustomerSignatureBitmap);
            }
            txtCustomerName.Text = ((PropaneInspectionActivity)Activity).Header.CustomerName;

            return view;
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            // Only the pad's drawing is wiped.
            scvSignature.ClearCanvas();
        }
    }
}
