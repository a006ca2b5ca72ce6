/*
 * Shows the lease agreement again, rebuilt through LeaseAgreementActivity.Agreement from the same
 * extras, and captures the customer's signature and printed name. Save works only after the
 * signature pad has been touched since the last clear and a non-blank name is entered; it then
 * adds a TransactionLeaseAgreement with the agreement text, the trimmed name and the signature as
 * PNG bytes to the current invoice and returns Ok. Back leaves without adding anything.
 */
using System.IO;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.SignatureCapture;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The customer signs the lease agreement of the "EquipmentID" extra (or of a manual lease,
    /// "SerialNumber" and "EquipmentTypeID", when that is 0) at the "RentRate" extra, and prints a
    /// name. Saving puts the signed agreement on the invoice, saved with it.
    /// </summary>
    [Activity(Label = "@string/LeaseAgreementSignatureActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.LeaseAgreementSignatureActivity)]
    public class LeaseAgreementSignatureActivity : SelviZaActivity
    {
        SignatureCaptureView scvSignature;
        EditText txtEnterSigneeName;
        /// <summary>
        /// Records only that the pad was touched, not that ink remains; Clear resets it.
        /// </summary>
        bool signed;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LeaseAgreementSignature);

            long equipmentId = Intent.GetLongExtra("EquipmentID", 0);
            string serialNumber = Intent.GetStringExtra("SerialNumber") ?? "";
            // The type id arrives as text, goes through the ToDecimal extension and is truncated
            // to long.
            long typeId = (long)(Intent.GetStringExtra("EquipmentTypeID") ?? "").ToDecimal();
            decimal rentRate = (decimal)Intent.GetDoubleExtra("RentRate", 0);
            // Rebuilt from the same inputs, so the stored agreement is the text the customer reads
            // here.
            string agreement = LeaseAgreementActivity.Agreement(equipmentId, rentRate, serialNumber, typeId);
            FindViewById<TextView>(Resource.Id.txtAgreement).Text = agreement;

            scvSignature = FindViewById<SignatureCaptureView>(Resource.Id.scvSignature);
            // Handled stays false so the capture view still gets the touch and draws the stroke.
            scvSignature.Touch += (sender, e) => { signed = true; e.Handled = false; };
            txtEnterSigneeName = FindViewById<EditText>(Resource.Id.txtEnterSigneeName);
            FindViewById<ImageButton>(Resource.Id.btnClear).Click += (sender, e) => { scvSignature.ClearCanvas(); signed = false; };
            FindViewById<ImageButton>(Resource.Id.btnSave).Click += (sender, e) =>
            {
                if (!signed || string.IsNullOrWhiteSpace(txtEnterSigneeName.Text))
                {
                    new AlertDialog.Builder(this).SetMessage(Resource.String.LeaseSignatureAndNameRequired).SetPositiveButton(Resource.String.btnOk, (s, a) => { }).Create().Show();
                    return;
                }
                var stream = new MemoryStream();
                // If the view has no bitmap nothing is written, and the signature is stored as
                // null.
                scvSignature.CanvasBitmap?.Compress(Bitmap.CompressFormat.Png, 100, stream);
                // A zero equipment id marks the agreement as a manual lease.
                QuickEntryInvoice.Instance.CustomerInvoice.LeaseAgreements.Add(new TransactionLeaseAgreement
                {
                    Agreement = agreement,
                    ManualLease = equipmentId == 0,
                    PrintName = txtEnterSigneeName.Text.Trim(),
                    Signature = stream.Length > 0 ? stream.ToArray() : null,
                });
                SetResult(Result.Ok);
                Finish();
            };
        }
    }
}
