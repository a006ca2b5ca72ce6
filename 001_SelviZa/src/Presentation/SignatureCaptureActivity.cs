/*
 * Captures a customer's drawn signature, scales it to 82 pixels high, optionally checks that
 * enough ink was drawn, and stores it as PNG bytes on either the credit card or the invoice header
 * of QuickEntryInvoice.Instance. OnCreate reads the "CreditCard" extra, rotates the title, canvas
 * and summary list by 180 degrees, builds the summary through GetInvoiceDetailReport, and pauses
 * RMLiveService, remembering in pauseSucceeded whether that worked so that Finish resumes it only
 * then. For non-credit-card signatures where a signee name is required, Save opens
 * SignatureSigneeActivity, and OnActivityResult passes that activity's Ok or Canceled on as this
 * activity's result before finishing. Otherwise Save returns Ok directly, and Back returns
 * Canceled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelviZa.Data.Enum;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.SignatureCapture;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using Android.Content;
using Android.Telephony;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/SignatureCaptureActivity", ScreenOrientation = ScreenOrientation.Portrait), SelviZaActivity(TitleResourceId = Resource.String.SignatureCaptureActivity)]
    public class SignatureCaptureActivity : SelviZaActivity
    {
        /// <summary>
        /// Compared with the count of inked pixels in the shrunken 82-pixel-high bitmap, not the
        /// on-screen canvas, and also shown in the too-small message.
        /// </summary>
        public const int MinimumSignaturePixels = 250;

        private SignatureCaptureView scvSignature;
        private ImageButton btnSave;
        private ImageButton btnClear;
        private ConnectionButton btnConnection;

        /// <summary>
        /// True only when Pause returned true in OnCreate; a null service or a false return leaves
        /// it false, and Finish then skips Resume.
        /// </summary>
        private bool pauseSucceeded;

        /// <summary>
        /// Set from the "CreditCard" intent extra, defaulting to false; it chooses where the PNG is
        /// stored, hides the product summary and skips the signee name step.
        /// </summary>
        private bool isCreditCardSignature;

        private ILogging logging = Logging.SetupLogging();

        protected override void OnCreate(Bundle bundle)
        {
            logging.Debug(LoggingType.UserInterface, "SigCaptureActivity OnCreate");
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.SignatureCapture);

            //Determines if this is signature capture for a credit card transaction
            this.isCreditCardSignature = this.Intent.GetBooleanExtra("CreditCard", false);

            TextView txtFormTitle = FindViewById<Android.Widget.TextView>(Resource.Id.txtFormTitle);
            txtFormTitle.Rotation = 180;

            scvSignature = FindViewById<SelviZa.SignatureCapture.SignatureCaptureView>(Resource.Id.scvSignature);
            scvSignature.Rotation = 180;

            // Save Button
            btnSave = this.FindViewById<ImageButton>(Resource.Id.btnSave);
            // Save and Clear start disabled and are enabled in OnResume, so they only respond once
            // the activity is in the foreground.
            btnSave.Enabled = false;

            // Clear Button
            btnClear = FindViewById<ImageButton>(Resource.Id.btnClear);
            btnClear.Enabled = false;

            // InvoiceProductList
            logging.Debug(LoggingType.UserInterface, "SigCaptureActivity OnCreate: create products list");
            LinearLayout llProductList = FindViewById<LinearLayout>(Resource.Id.llDetail);
            ListView lviewProductList = FindViewById<ListView>(Resource.Id.lviewProductList);
            lviewProductList.FastScrollEnabled = true;
            lviewProductList.ChoiceMode = ChoiceMode.None;
            lviewProductList.SetSelector(Resource.Drawable.list_selector);

            // The summary is only built and shown for non-credit-card signatures when the setting
            // allows it.
            if (DataAccess.HandheldClassSettings.ShowProductsOnSignatureScreen && this.isCreditCardSignature != true)
            {
                // Binds the products ordered to the list view
                lviewProductList.Adapter = new SignatureCaptureInvoiceDetailsRowAdapter(this, this.GetInvoiceDetailReport());
                llProductList.Rotation = 180;
            }
            else
            {
                // Invisible rather than Gone, so the list's area still takes space in the layout.
                llProductList.Visibility = Android.Views.ViewStates.Invisible;
            }

            logging.Debug(LoggingType.UserInterface, "SigCaptureActivity OnCreate: Before btnConnection");
            // If the connection button lookup or telephony setup throws, the error is logged and
            // OnCreate continues, leaving btnConnection possibly unset.
            try
            {
                btnConnection = FindViewById<ConnectionButton>(Resource.Id.btnConnection);
                btnConnection.TelephonyManager = (TelephonyManager)this.GetSystemService(Context.TelephonyService);
            }
            catch (Exception e)
            {
                logging.Error(LoggingType.UserInterface, "Error in getting connection status", e, true);
            }
            logging.Debug(LoggingType.UserInterface, "SigCaptureActivity OnCreate: After btnConnection");

            // The null-conditional chain makes a missing RMLiveService count as a failed pause.
            this.pauseSucceeded = SelviZa.Utilities.MangoServices.Current.RMLiveService?.Pause() ?? false;

            btnSave.Click += btnSave_Click;
            btnClear.Click += btnClear_Click;
        }

        public override void Finish()
        {
            if (this.pauseSucceeded)
            {
                // Resume RMLive
                if (SelviZa.Utilities.MangoServices.Current.RMLiveService != null)
                {
                    logging.Debug(LoggingType.Timing, "SignatureCaptureActivity - Inside - Finish()");
                    SelviZa.Utilities.MangoServices.Current.RMLiveService.Resume();
                }
                else if (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.RMLiveModule)
                {
                    // The service was paused here but is now null while the RMLive module setting
                    // is on, so it cannot be resumed; this case is only logged.
                    logging.Debug(LoggingType.Timing, "SignatureCaptureActivity - ***POTENTIAL ISSUE*** - Finish()");
                }
            }

            base.Finish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            this.btnClear.Enabled = true;
            this.btnSave.Enabled = true;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Only the canvas is cleared; any signature bytes stored by an earlier save stay on
            // the invoice.
            this.scvSignature.ClearCanvas();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Save stays disabled while saving; only the too-small dialog's OK button re-enables
            // it, while success finishes the activity.
            this.btnSave.Enabled = false;

            try
            {
                // Shrink the signature down to a height of 82
                decimal shrinkPercent = 82m / scvSignature.CanvasBitmap.Height;
                Bitmap shrunkenBitmap = Bitmap.CreateScaledBitmap(scvSignature.CanvasBitmap, (int)(scvSignature.CanvasBitmap.Width * shrinkPercent), (int)(scvSignature.CanvasBitmap.Height * shrinkPercent), true);

                // Check to see that a minimum amount of signature drawn
                if (DataAccess.HandheldClassSettings.MinimumSignatureSize)
                {
                    // A pixel counts when it is not fully transparent and not pure white. The
                    // break leaves only the inner loop, so later columns are still scanned, each
                    // stopping at its first counted pixel.
                    int pixelCount = 0;
                    for (int i = 0; i < shrunkenBitmap.Width; i++)
                        for (int j = 0; j < shrunkenBitmap.Height; j++)
                        {
                            var color = new Color(shrunkenBitmap.GetPixel(i, j));
                            if (color.A > 0 && (color.R < 255 || color.G < 255 || color.B < 255))
                            {
                                pixelCount++;
                                if (pixelCount >= SignatureCaptureActivity.MinimumSignaturePixels) break;
                            }
                        }

                    if (pixelCount < SignatureCaptureActivity.MinimumSignaturePixels)
                    {
                        // The dialog cannot be cancelled, so OK is the only way out. It re-enables
                        // Save and leaves the canvas as drawn, so the user can add to the
                        // signature.
                        new AlertDialog.Builder(this).SetMessage(string.Format(GetString(Resource.String.signatureNotLargeEnoughMessage), pixelCount.ToString(), SignatureCaptureActivity.MinimumSignaturePixels.ToString())).SetPositiveButton(Resource.String.Ok, delegate { this.btnSave.Enabled = true; }).SetCancelable(false).Create().Show();
                        return;
                    }
                }

                MemoryStream stream = new MemoryStream();
                shrunkenBitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);

                // The same PNG bytes go to exactly one destination, chosen by the CreditCard
                // extra.
                if (this.isCreditCardSignature)
                {
                    QuickEntryInvoice.Instance.CreditCard.Signature = stream.ToArray();
                }
                else
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.Header.Signature = stream.ToArray();
                }


                // Resource.Id.btnSave serves only as the request code; OnActivityResult does not
                // check it.
                if (DataAccess.HandheldClassSettings.RequireCustomerNameInput && !this.isCreditCardSignature)
                {
                    // If name input required, pop up new activity. Result of that activity determines result of this activity
                    this.StartActivityForResult(typeof(SignatureSigneeActivity), Resource.Id.btnSave);
                }
                else
                {
                    this.SetResult(Result.Ok);
                    this.Finish();
                }
            }
            catch (Exception ex)
            {
                // The toast shows the message and stack trace; the result becomes Canceled but the
                // activity stays open.
                Toast.MakeText(this, ex.Message + " | " + ex.StackTrace, ToastLength.Long).Show();
                this.SetResult(Result.Canceled);
            }
        }

        /// <summary>
        /// Any result other than Ok, including Back from the signee screen, becomes Canceled. The
        /// signature bytes already written to QuickEntryInvoice are not removed.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok)
                this.SetResult(Result.Ok);
            else
                this.SetResult(Result.Canceled);
            this.Finish();
        }

        public override void OnBackPressed()
        {
            this.SetResult(Result.Canceled);
            base.OnBackPressed();
        }

        /// <summary>
        /// Builds the summary rows: date, customer name and address lines, and a spacer. Then comes
        /// either the first manifest-scan product or every product with positive quantity under a
        /// header. Last, for each equipment item that has services, it adds a spacer, a serial
        /// header, an optional type line and one row per service.
        /// </summary>
        private List<SignatureCaptureInvoiceDetailData> GetInvoiceDetailReport()
        {
            List<SignatureCaptureInvoiceDetailData> reportList = new List<SignatureCaptureInvoiceDetailData>();

            CustomerStop customerStop = QuickEntryInvoice.Instance.CustomerInvoice.PrimaryStop.CustomerStop;

            // Add a header with the Date, Customer Name, and Address
            reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(DateTime.Today.ToShortDateString()));
            reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(customerStop.Name));
            reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(customerStop.Address1));
            // A blank Address2 adds no row, so the city line follows Address1 directly.
            if (!string.IsNullOrWhiteSpace(customerStop.Address2))
            {
                reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(customerStop.Address2));
            }

            // For example, City "Springfield", State "IL", ZIP "62701" gives "Springfield, IL
            // 62701".
            reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(customerStop.City + ", " + customerStop.State + " " + customerStop.ZIP));
            reportList.Add(SignatureCaptureInvoiceDetailData.NewLine());

            // If it is a manifest scan, then indicate the product we are working with
            if (QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.Any(d => d.Type == LineItemType.ManifestScan))
            {
                TransactionInvoiceDetail detail = QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.First(d => d.Type == LineItemType.ManifestScan);
                reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(detail.ProductCode + " - " + detail.Product.Description));
            }
            // Else, if we are billing for products, then list the non-zero products
            else if (QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.Any(d => d.Quantity > 0))
            {
                // Add a line to indicate a product list
                reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(SignatureCaptureInvoiceDetailType.DetailHeader));

                // Add a line for each product
                foreach (TransactionInvoiceDetail detail in QuickEntryInvoice.Instance.CustomerInvoice.AllSaleDetails.Where(d => d.Quantity > 0))
                {
                    SignatureCaptureInvoiceDetailData dataRow = new SignatureCaptureInvoiceDetailData()
                    {
                        Type = SignatureCaptureInvoiceDetailType.Detail,
                        Quantity = detail.Quantity.ToQuantityString(detail.Product),
                        ProductCode = detail.Product.DisplayCode,
                        ProductDescription = detail.Product.Description
                    };

                    reportList.Add(dataRow);
                }
            }

            // Add lines for each selected and saved equipment
            foreach (InvoiceDetailData detailData in QuickEntryInvoice.Instance.CustomerInvoice.Data)
            {
                // Equipment is listed in both cases above; only items with at least one service
                // produce rows.
                foreach (CustomerEquipmentListItem equipment in detailData.CustomerEquipment)
                {
                    // Only add selected equipment that has service(s) to perform
                    if (equipment.Services.Any())
                    {
                        reportList.Add(SignatureCaptureInvoiceDetailData.NewLine());

                        // A null EquipmentType is tolerated below and only drops the description
                        // prefix.
                        Equipment equipmentRecord = DataAccess.Database.Find<Equipment>(equipment.EquipmentID);
                        EquipmentType equipmentType = DataAccess.Database.Find<EquipmentType>(equipmentRecord.EquipmentTypeID);

                        // SerialNumber2 is preferred for the header, and when it is used,
                        // SerialNumber moves to the sub-header. Example: SerialNumber2 "B7",
                        // SerialNumber "A1", type "Cooler" gives header "B7" and sub-header
                        // "Cooler: A1". Without SerialNumber2 or a type, the header is "A1" and
                        // the empty sub-header is skipped.
                        string serialNumber = !string.IsNullOrWhiteSpace(equipmentRecord.SerialNumber2) ? equipmentRecord.SerialNumber2 : equipmentRecord.SerialNumber;

                        reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(SignatureCaptureInvoiceDetailType.EquipmentHeader, serialNumber));

                        string subHeaderLine = (equipmentType != null ? equipmentType.Description + ": " : "") + (!string.IsNullOrWhiteSpace(equipmentRecord.SerialNumber2) ? equipmentRecord.SerialNumber : "");
                        if (!string.IsNullOrWhiteSpace(subHeaderLine))
                        {
                            reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(subHeaderLine));
                        }

                        foreach (EquipmentService service in equipment.Services)
                        {
                            string text = service.Code + " " + service.Description;
                            reportList.Add(SignatureCaptureInvoiceDetailData.NewLine(SignatureCaptureInvoiceDetailType.EquipmentService, text));
                        }
                    }
                }
            }

            return reportList;
        }
    }
}
