/*
 * Lets the driver choose how a card payment is taken and hands the outcome back to the screen that
 * opened this one. OnCreate resets QuickEntryInvoice.Instance.CreditCard to a blank card for the
 * current customer, lists that customer's vaulted cards and wires the two buttons. Charge now
 * sends the amount to PaymentCreditCardChargeNowActivity and passes its Ok result straight back. A
 * card on file first goes through PaymentCreditCardPaymentAmountActivity, whose amounts are held
 * in a field while PaymentCreditCardAuthorizationActivity authorizes their sum; those held amounts
 * are what is returned. The request codes are view resource IDs, used only to tell the replies
 * apart in OnActivityResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>
    /// How a card payment of the "PaymentAmount" extra is taken: a card charged now (entered,
    /// swiped or scanned on the charge screen) or one of the customer's cards on file. The card
    /// used, with its authorization, is left in QuickEntryInvoice.CreditCard, and the amounts
    /// come back as "PaymentAmount", "FeeAmount" and "FeeAmountTax".
    /// </summary>
    [Activity(Label = "@string/PaymentCreditCardMenu", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.PaymentCreditCardMenu)]
    public class PaymentCreditCardMenu : SelviZaActivity
    {
        /// <summary>
        /// The incoming amount, kept as a string and passed on unchanged to whichever screen is
        /// chosen.
        /// </summary>
        string paymentAmount;
        /// <summary>
        /// The customer's vaulted cards, in the same order as the spinner entries, so a spinner
        /// position indexes this list directly.
        /// </summary>
        List<CustomerCreditCard> cards;
        Spinner spnBillCard;
        /// <summary>
        /// The amount screen's reply, kept across the authorization round trip because the
        /// authorization screen's own result is not what gets returned.
        /// </summary>
        Intent amounts;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PaymentCreditCardMenu);

            paymentAmount = Intent.GetStringExtra("PaymentAmount");
            var customer = QuickEntryInvoice.Instance.Customer;
            // Replaced by a blank card for this customer so that no card from an earlier payment
            // stays in place; choosing a card on file overwrites it.
            QuickEntryInvoice.Instance.CreditCard = new CustomerCreditCard { CustomerID = customer.ID };

            cards = Database.Table<CustomerCreditCard>().Where(d => d.CustomerID == customer.ID && d.Vaulted).ToList();
            spnBillCard = FindViewById<Spinner>(Resource.Id.spnBillCard);
            spnBillCard.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, cards.Select(d => GetString(d.Monthly ? Resource.String.MonthlyCreditCardCustomer : Resource.String.CreditCard1) + " " + d.PaymentKey).ToList());
            // With no vaulted card this notice shows, and the card-on-file button below is
            // disabled.
            FindViewById<TextView>(Resource.Id.txtNoCardOnFile).Visibility = cards.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            FindViewById<TextView>(Resource.Id.txtNoCardOnFile).Text = GetString(Resource.String.NoCardOnFile);

            var btnCreditCard1 = FindViewById<ImageButton>(Resource.Id.btnCreditCard1);
            btnCreditCard1.Enabled = cards.Count > 0;
            btnCreditCard1.Click += btnCreditCard1_Click;
            FindViewById<ImageButton>(Resource.Id.btnCreditCardCharge).Click += (sender, e) =>
            {
                var intent = new Intent(this, typeof(PaymentCreditCardChargeNowActivity));
                intent.PutExtra("PaymentAmount", paymentAmount);
                // Charge now uses only the customer's service fee, and the CreditCardFeeID extra
                // is left off when GetId yields no ID.
                var feeId = CreditCardFee.GetId(customer.CreditCardServiceFee);
                if (feeId != null)
                    intent.PutExtra("CreditCardFeeID", feeId.Value);
                StartActivityForResult(intent, Resource.Id.btnCreditCardCharge);
            };
        }

        void btnCreditCard1_Click(object sender, EventArgs e)
        {
            // The position is negative when nothing is selected, for example when the list is
            // empty.
            if (spnBillCard.SelectedItemPosition < 0)
                return;
            var card = cards[spnBillCard.SelectedItemPosition];
            QuickEntryInvoice.Instance.CreditCard = card;
            // A monthly card is charged here only when cards may be processed for every customer;
            // otherwise it goes back unauthorized and the payment screen tells why.
            if (card.Monthly && !HandheldClassSettings.AllowProcessingCreditCardsForAllCustomers)
            {
                // The empty intent carries no amount extras.
                SetResult(Result.Ok, new Intent());
                Finish();
                return;
            }
            var intent = new Intent(this, typeof(PaymentCreditCardPaymentAmountActivity));
            intent.PutExtra("PaymentAmount", paymentAmount);
            // A fee set on the card itself takes precedence over the customer's service fee. With
            // neither, no CreditCardFeeID is sent, so the amount screen reads 0 and shows no fee.
            var feeId = card.CreditCardFeeID ?? CreditCardFee.GetId(QuickEntryInvoice.Instance.Customer.CreditCardServiceFee);
            if (feeId != null)
                intent.PutExtra("CreditCardFeeID", feeId.Value);
            StartActivityForResult(intent, Resource.Id.btnCreditCard1);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancel at any stage abandons that path and leaves this screen open for another
            // choice.
            if (resultCode != Result.Ok)
                return;
            switch (requestCode)
            {
                case Resource.Id.btnCreditCard1:
                    // The amounts are kept for the result; the card on file is then authorized.
                    amounts = data;
                    var intent = new Intent(this, typeof(PaymentCreditCardAuthorizationActivity));
                    // The authorization covers payment, fee and fee tax together; for example,
                    // 100.00 + 3.00 + 0.24 authorizes 103.24.
                    intent.PutExtra("PaymentAmount", (data.GetStringExtra("PaymentAmount").ToDecimal() + data.GetStringExtra("FeeAmount").ToDecimal() + data.GetStringExtra("FeeAmountTax").ToDecimal()).ToString());
                    intent.PutExtra("PaymentKey", QuickEntryInvoice.Instance.CreditCard.PaymentKey);
                    intent.PutExtra("Type", (int)TransactionTypes.VaultedCredit);
                    StartActivityForResult(intent, Resource.Id.btnCreditCardSubmitCharge);
                    break;
                case Resource.Id.btnCreditCardSubmitCharge:
                    // Returns the amounts kept from the amount screen rather than the
                    // authorization's reply, so the caller gets payment, fee and fee tax
                    // separately.
                    SetResult(Result.Ok, amounts);
                    Finish();
                    break;
                case Resource.Id.btnCreditCardCharge:
                    // The charge-now screen's reply is passed through unchanged.
                    SetResult(Result.Ok, data);
                    Finish();
                    break;
            }
        }
    }
}
