/*
 * Lets the driver set the amount to charge to a card and shows the card fee it brings. OnCreate
 * loads the fee named by the CreditCardFeeID extra, fills the amount box and hooks ShowTotals to
 * every text change, so feeAmount and feeAmountTax always match the text on screen. Continue
 * refuses an amount of zero or less, then returns the amount with those two fields.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The amount to charge to a card, starting from the "PaymentAmount" extra, with the card fee
    /// of the "CreditCardFeeID" extra (when there is one) and its tax worked out as the amount
    /// changes. Returns "PaymentAmount", "FeeAmount" and "FeeAmountTax" as strings.
    /// </summary>
    [Activity(Label = "@string/PaymentCreditCardPaymentAmountActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.PaymentCreditCardPaymentAmountActivity)]
    public class PaymentCreditCardPaymentAmountActivity : SelviZaActivity
    {
        EditText txtAmount;
        CreditCardFee fee;
        /// <summary>
        /// The last fee and fee tax worked out by ShowTotals. Continue returns them as they stand,
        /// without working them out again.
        /// </summary>
        decimal feeAmount, feeAmountTax;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.InputCreditCardPaymentAmount);

            // A missing extra reads as 0, which leaves fee null and hides the fee row.
            long feeId = Intent.GetLongExtra("CreditCardFeeID", 0);
            fee = feeId > 0 ? Database.Find<CreditCardFee>(feeId) : null;
            FindViewById<LinearLayout>(Resource.Id.llFeeAmount).Visibility = fee == null ? ViewStates.Gone : ViewStates.Visible;
            if (fee != null)
                FindViewById<TextView>(Resource.Id.lblFeeAmount).Text = string.Format(GetString(Resource.String.CreditCardFeePrompt), fee.GetFeeAmountString(this));

            txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            new SetInputFilter().Numeric(txtAmount, 7, 2, false);
            txtAmount.TextChanged += (sender, e) => ShowTotals();
            decimal amount = Intent.GetStringExtra("PaymentAmount").ToDecimal();
            // An amount of 0 leaves the box empty, so the driver can type an amount without first
            // deleting 0.00.
            txtAmount.Text = amount == 0 ? "" : amount.ToString("0.00");
            // Runs the totals once more, so the labels are filled even when setting the text
            // changed nothing, as with an empty amount.
            ShowTotals();

            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) =>
            {
                // Any text that converts to 0 or less gets a prompt, and the screen stays open.
                if (txtAmount.Text.ToDecimal() <= 0)
                {
                    new AlertDialog.Builder(this).SetMessage(Resource.String.PleaseEnterAPaymentAmount).SetPositiveButton(Resource.String.btnOk, (s, a) => { }).Create().Show();
                    return;
                }
                var result = new Intent();
                result.PutExtra("PaymentAmount", txtAmount.Text.ToDecimal().ToString());
                result.PutExtra("FeeAmount", feeAmount.ToString());
                result.PutExtra("FeeAmountTax", feeAmountTax.ToString());
                SetResult(Result.Ok, result);
                Finish();
            };
        }

        void ShowTotals()
        {
            decimal amount = txtAmount.Text.ToDecimal();
            // No fee is worked out on a zero or empty amount, or when there is no fee; both parts
            // are then 0, and the charge total equals the amount.
            var charge = fee != null && amount > 0 ? fee.GetFeeAmount(amount) : null;
            feeAmount = charge?.Amount ?? 0;
            feeAmountTax = charge?.SalesTax ?? 0;
            FindViewById<TextView>(Resource.Id.lblFeeAmountValue).Text = (feeAmount + feeAmountTax).ToTotalString();
            // The charge total is the amount plus the fee plus the fee's tax; for example, 50.00 +
            // 1.50 + 0.12 shows 51.62.
            FindViewById<TextView>(Resource.Id.lblChargeTotalValue).Text = (amount + feeAmount + feeAmountTax).ToTotalString();
        }
    }
}
