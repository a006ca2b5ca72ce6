/*
 * Reads the employee type and load type from the intent, titles the screen for the driver or the
 * checker, and shows that employee's initials from today's route settings. On save it scales the
 * drawing to 82 pixels high and, if the minimum size setting is on, rejects a signature with too
 * few drawn pixels. It then encodes the signature as PNG and stores the bytes in one of eight
 * route signature fields, chosen by load type and employee. The route row is updated in the
 * database and the screen closes with Ok.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The driver's or the checker's ("EmployeeType") signature on a verified load ("TruckLoadType":
    /// morning, reload in, reload out or afternoon), kept on today's route; Ok once saved.
    /// </summary>
    [Activity(Label = "@string/DriverCheckerSignatureCaptureActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.DriverCheckerSignatureCaptureActivity)]
    public class DriverCheckerSignatureCaptureActivity : SelviZaActivity
    {
        /// <summary>
        /// Uses the same threshold as the other signature screen, so both screens require the same
        /// signature size.
        /// </summary>
        private const int MinimumSignaturePixels = SignatureCaptureActivity.MinimumSignaturePixels;
        private SignatureCapture.SignatureCaptureView scvSignature;
        private EmployeeType employeeType;
        private TruckLoadType truckLoadType;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DriverEntryInformation_SignatureCaptureView);
            // A missing extra reads as 0 and is cast to that enum's zero value.
            employeeType = (EmployeeType)Intent.GetIntExtra("EmployeeType", 0);
            truckLoadType = (TruckLoadType)Intent.GetIntExtra("TruckLoadType", 0);
            // Only Checker signs as the checker; every other employee type signs as the driver,
            // here and in the save.
            bool checker = employeeType == EmployeeType.Checker;
            var route = DataAccess.TodaysRouteSettings;
            Title = GetString(checker ? Resource.String.CheckerSignature : Resource.String.DriverSignature);
            FindViewById<TextView>(Resource.Id.tvDisclaimer).Text = Title + ": " + (checker ? route.CheckerEmployeeInitials : route.DriverEmployeeInitials);
            FindViewById<LinearLayout>(Resource.Id.llMessageContainer).Visibility = ViewStates.Invisible;
            scvSignature = FindViewById<SignatureCapture.SignatureCaptureView>(Resource.Id.cscvSignatureCaptureView);
            FindViewById<ImageButton>(Resource.Id.ibClear).Click += (s, e) => scvSignature.ClearCanvas();
            FindViewById<ImageButton>(Resource.Id.ibSave).Click += btnSave_Click;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Scaled to 82 pixels high, as the other signature screens keep theirs.
            var canvas = scvSignature.CanvasBitmap;
            // The width keeps the aspect ratio by integer arithmetic: a 600 by 200 canvas becomes
            // 246 by 82. With no canvas there is no bitmap.
            Android.Graphics.Bitmap bitmap = canvas == null ? null : Android.Graphics.Bitmap.CreateScaledBitmap(canvas, canvas.Width * 82 / canvas.Height, 82, true);
            if (DataAccess.HandheldClassSettings.MinimumSignatureSize)
            {
                int pixels = 0;
                // Counts pixels with any alpha, column by column, and stops once the minimum is
                // reached, so a large signature isn't scanned in full. A null bitmap counts as 0.
                for (int x = 0; bitmap != null && x < bitmap.Width && pixels < MinimumSignaturePixels; x++)
                    for (int y = 0; y < bitmap.Height && pixels < MinimumSignaturePixels; y++)
                        if (new Android.Graphics.Color(bitmap.GetPixel(x, y)).A > 0)
                            pixels++;
                // With the setting on, an empty canvas always fails here; with it off, a null
                // signature is stored.
                if (pixels < MinimumSignaturePixels)
                {
                    new AlertDialog.Builder(this)
                        .SetMessage(string.Format(GetString(Resource.String.SignatureNotBigEnough), pixels, MinimumSignaturePixels))
                        .SetPositiveButton(Resource.String.OK, (s, a) => { })
                        .Create().Show();
                    return;
                }
            }
            byte[] signature = null;
            if (bitmap != null)
            {
                var stream = new System.IO.MemoryStream();
                // PNG is lossless and keeps the transparent background; Android ignores the
                // quality value for PNG.
                bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
                signature = stream.ToArray();
            }
            var route = DataAccess.TodaysRouteSettings;
            bool driver = employeeType != EmployeeType.Checker;
            switch (truckLoadType)
            {
                case TruckLoadType.Morning:
                    if (driver) route.SignatureMorningDriver = signature; else route.SignatureMorningChecker = signature;
                    break;
                case TruckLoadType.ReloadIn:
                    if (driver) route.SignatureReloadInDriver = signature; else route.SignatureReloadInChecker = signature;
                    break;
                case TruckLoadType.ReloadOut:
                    if (driver) route.SignatureReloadOutDriver = signature; else route.SignatureReloadOutChecker = signature;
                    break;
                // Any load type other than the three named, afternoon included, stores the
                // afternoon signature.
                default:
                    if (driver) route.SignatureAfternoonDriver = signature; else route.SignatureAfternoonChecker = signature;
                    break;
            }
            DataAccess.Database.Update(route);
            SetResult(Result.Ok);
            Finish();
        }
    }
}
