/*
 * Lets the user set a payment discount on the invoice held by the shared QuickEntryInvoice
 * instance. OnCreate shows the invoice total and the payment total, prefills the discount field
 * with their sum, limits the field to numeric input and keeps the keyboard open. The keyboard's
 * Done action stores the parsed field in the invoice header's PaymentDiscount and closes the
 * screen. If parsing fails, the error is logged, the discount is reset to zero and the screen
 * stays open.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using static Android.Views.View;
using static Android.Views.Window;
using static Android.Widget.TextView;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/PaymentDiscountActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.PaymentDiscountActivity)]
    public class PaymentDiscountActivity : MangoMobileActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.PaymentDiscountLayout);

            var lblInvoiceTotal = FindViewById<TextView>(Resource.Id.lblInvoiceTotal);
            var lblPaymentDiscount = FindViewById<TextView>(Resource.Id.lblPaymentDiscount);
            var txtInvoiceDiscountAmount = FindViewById<EditText>(Resource.Id.txtInvoiceDiscountAmount);
            var paymentTotal = QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.Payment);

            lblInvoiceTotal.Text = $"Invoice Amount:  {QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal.ToTotalString()}";
            // The payment total is negated for display, so a stored -90.00 shows as 90.00.
            lblPaymentDiscount.Text = $"Payment Amount:  {(-paymentTotal).ToTotalString()}";
            // Adding the payment total gives the remaining amount when payments are stored as
            // negatives: an invoice of 100.00 with payments of -90.00 prefills 10.00.
            txtInvoiceDiscountAmount.Text = (QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal + paymentTotal).ToTotalString();

            new SetInputFilter().Numeric(txtInvoiceDiscountAmount,
                                        13,
                                        DataAccess.BranchSettings.TotalsDecimals,
                                        false);

            txtInvoiceDiscountAmount.SetImeActionLabel(this.Resources.GetText(Resource.String.Done), ImeAction.Done);
            txtInvoiceDiscountAmount.EditorAction += txtDiscountAmount_EditorAction;
            // Keeps the soft keyboard shown, since Done on the keyboard is the only way this
            // screen saves.
            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
        }

        private void txtDiscountAmount_EditorAction(object sender, EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                // Marking the action handled stops the default Done handling from also running.
                e.Handled = true;
                SaveDiscount();
            }
        }

        private void SaveDiscount()
        {
            try
            {
                // Empty or non-numeric text makes Convert.ToDecimal throw, which sends control to
                // the catch block.
                QuickEntryInvoice.Instance.CustomerInvoice.Header.PaymentDiscount = Convert.ToDecimal(FindViewById<EditText>(Resource.Id.txtInvoiceDiscountAmount).Text);
                this.Finish();
            }
            catch (Exception ex)
            {
                Logging.SetupLogging().Error(LoggingType.BusinessLayer, "Error saving payment discount amount", ex, true);
                // On failure the discount is cleared to zero rather than keeping an earlier value,
                // and the screen stays open so the user can try again.
                QuickEntryInvoice.Instance.CustomerInvoice.Header.PaymentDiscount = decimal.Zero;
            }
        }
    }
}
