/*
 * Runs a one-time credit card charge screen that collects card details by typing, a camera scan
 * through Card.IO, or an NFC card reader. It then moves through a chain of child activities.
 * Continue opens the billing address screen when the branch requires an address, otherwise it goes
 * straight to the payment amount screen. The amount result starts the authorization activity, and
 * its OK result is passed back to the caller before the activity finishes. The Resource.Id values
 * of the buttons serve as request codes, so OnActivityResult can tell which step returned. The
 * card, address and amount fields persist across these round trips.
 */
using System;
using System.IO;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Graphics;
using Android.Content.Res;
using Android.Graphics.Drawables;

using System.Dynamic;
using System.Security.Cryptography;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Adapter;
using SelviZa.BusinessLayer;
using SelviZa.Utilities;
using SelviZa.Common.Utilities;

using Card.IO;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/PaymentCreditCardChargeNowActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.creditCardCaptureActivityTitle)]
    public class PaymentCreditCardChargeNowActivity : MangoMobileActivity, MangoMobileCardReader.Callback
    {
        EditText txtCardHolder;
        EditText txtCardNumber;
        EditText txtCardCVV;
        EditText txtCardZip;
        Spinner spnExpMonth;
        Spinner spnExpYear;
        ImageButton btnContinue;
        ImageButton btnCamera;
        ImageButton btnNFC;
        ImageButton btnReconnect;
        LinearLayout llReaderStatus;
        TextView lblReaderStatus;

        /// <summary>
        /// Kept as a field rather than created inline because the CVV limit starts at 3 digits and
        /// is reapplied with a card-specific length each time the card number changes.
        /// </summary>
        private SetInputFilter cvvSetFilter = new SetInputFilter();

        /// <summary>
        /// Created at the end of OnCreate. OnPause cancels its NFC transaction and OnDestroy closes
        /// it.
        /// </summary>
        public MangoMobileCardReader cardReader;

        /* These are used to hold values during navigation. */
        private int currentMonthSelection = -1;
        /// <summary>
        /// Both stay at -1 until the spinner raises ItemSelected. Continue and the amount result
        /// step both refuse to proceed while either is negative.
        /// </summary>
        private int currentYearSelection = -1;
        LinearLayout llCardCVV;

        /// <summary>
        /// Billing address values filled in by the address screen result and sent on to the
        /// authorization step. ccZIP is instead copied from txtCardZip when no address screen is
        /// used.
        /// </summary>
        string ccAddress = "";
        string ccCity = "";
        string ccState = "";
        string ccZIP = "";
        string ccCountry = "";

        /// <summary>
        /// paymentAmount first comes from the launching intent, then is replaced by the amount
        /// screen result. The two fee values come only from that result.
        /// </summary>
        decimal paymentAmount;
        decimal feeAmount;
        decimal feeAmountTax;
        /// <summary>
        /// Null means no fee ID was supplied: OnCreate assigns it only for an extra greater than
        /// zero, so a missing extra (default 0) leaves it null and it is not forwarded.
        /// </summary>
        long? feeId ;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            // Set our view from the layout resource
            SetContentView(Resource.Layout.CreditCardChargeNowEntry);

            // The amount arrives as a string extra and is converted with the ToDecimal extension.
            paymentAmount = Intent.GetStringExtra("PaymentAmount").ToDecimal();
            var feeIdExtra = Intent.GetLongExtra("CreditCardFeeID", 0);

            if (feeIdExtra > 0)
            {
                feeId = feeIdExtra;

            }

            txtCardHolder = FindViewById<EditText>(Resource.Id.txtCardHolder);
            txtCardNumber = FindViewById<EditText>(Resource.Id.txtCardNumber);
            spnExpMonth = FindViewById<Spinner>(Resource.Id.cardExpMonth);
            spnExpYear = FindViewById<Spinner>(Resource.Id.cardExpYear);
            btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
            btnCamera = FindViewById<ImageButton>(Resource.Id.btnCamera);
            btnReconnect = FindViewById<ImageButton>(Resource.Id.btnReconnect);
            btnNFC = FindViewById<ImageButton>(Resource.Id.btnNFC);
            txtCardZip = FindViewById<EditText>(Resource.Id.txtCardZip);
            txtCardCVV = FindViewById<EditText>(Resource.Id.txtCardCVV);
            llCardCVV = FindViewById<LinearLayout>(Resource.Id.llCardCVV);

            // Turns off keyboard suggestions so the CVV is not offered back as a typed suggestion.
            txtCardCVV.InputType = Android.Text.InputTypes.TextFlagNoSuggestions;

            cvvSetFilter.Numeric(txtCardCVV, 3, 0, false);

            if (!BranchSettings.RequireCreditCardCVV)
            {
                llCardCVV.Visibility = ViewStates.Gone;
            }

            // The ZIP row is hidden when ZIP is not required, and also when the address screen
            // will be used, because that screen returns its own ZIP. btnContinue_Click applies the
            // same rule when deciding whether an empty ZIP is an error.
            if (!BranchSettings.RequireCreditCardZip || BranchSettings.RequireAddressForOneTimeCreditCardCharge)
            {
                FindViewById<LinearLayout>(Resource.Id.llZip).Visibility = ViewStates.Gone;
            }

            // The NFC and reconnect buttons start disabled. The reader turns them on through
            // EnableNFC.
            btnNFC.Enabled = false;
            btnNFC.Click += btnNFC_Click;


            btnReconnect.Enabled = false;
            btnReconnect.Click += btnReconnect_Click;



            btnContinue.Click += btnContinue_Click;
            btnCamera.Click += btnCamera_Click;

            /* Set field length limitations. */
            new SetInputFilter().Text(this, txtCardHolder, new String('A', 30));
            // 16 digits is the general cap. txtCardNumber_TextChanged narrows it once the card
            // type is known.
            new SetInputFilter().Numeric(txtCardNumber, 16, 0, false);

            txtCardNumber.TextChanged += txtCardNumber_TextChanged;

            /* Set month selector OnNotify Delegate. */
            spnExpMonth.ItemSelected += spnExpMonth_ItemSelected;
            spnExpMonth.Adapter = new MonthAdapter(this, MonthDisplayType.Number);

            /* Set year selector property and OnNotify Delegate. */
            spnExpYear.ItemSelected += spnExpYear_ItemSelected;
            // The year list starts at the current year. The camera and NFC handlers depend on this
            // when they compute a spinner position as expiry year minus the current year.
            spnExpYear.Adapter = new YearAdapter(this, DateTime.Now.Year, DateTime.Now.Year + 15);

            llReaderStatus = FindViewById<LinearLayout>(Resource.Id.llReaderStatus);
            lblReaderStatus = FindViewById<TextView>(Resource.Id.lblReaderStatus);

            // The reader gets only a weak reference to this activity as its callback, so holding
            // the reader does not by itself keep the activity alive.
            cardReader = new MangoMobileCardReader(this, new System.WeakReference<MangoMobileCardReader.Callback>(this));
        }

        /// <summary>
        /// Runs on every edit. Invalid input is wiped, and for a recognized card type the number
        /// and the CVV are cut to that type's lengths. Assigning Text inside this handler raises
        /// TextChanged again, so the handler re-runs on the shortened value and passes the length
        /// check the second time.
        /// </summary>
        private void txtCardNumber_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (!CreditCardUtility.ValidateCardInfo(this, txtCardNumber.Text))
            {
                txtCardNumber.Text = "";
            }

            var cardType = CreditCardUtility.GetCreditCardType(txtCardNumber.Text);

            if (cardType != CreditCardTypes.Invalid)
            {

                var cardLength = CreditCardUtility.GetCardNumberLength(cardType);

                if (txtCardNumber.Text.Length > cardLength)
                {
                    txtCardNumber.Text = txtCardNumber.Text.Substring(0, cardLength);
                }


                // Reapplies the CVV filter with the type's length. Text already typed is shortened
                // explicitly, so switching to a type with a shorter CVV does not leave extra
                // digits behind.
                var cvvLength = CreditCardUtility.GetCVVLength(cardType);

                cvvSetFilter.Numeric(txtCardCVV, cvvLength, 0, false);

                if (txtCardCVV.Text.Length > cvvLength)
                {
                    txtCardCVV.Text = txtCardCVV.Text.Substring(0, cvvLength);
                }

            }

        }

        void btnNFC_Click(object sender, EventArgs e)
        {
            cardReader.StartNfcTransaction();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Cancels any NFC read in progress when the screen leaves the foreground.
            cardReader.CancelNFCTransaction();


        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            cardReader.Close();
        }

        void btnCamera_Click(object sender, EventArgs e)
        {
            // Asks Card.IO to require an expiry date but not CVV, postal code or cardholder name.
            // The result comes back under the btnCamera request code.
            Intent intent = new Intent(this, typeof(CardIOActivity));

            intent.PutExtra(Card.IO.CardIOActivity.ExtraRequireExpiry, true);
            intent.PutExtra(Card.IO.CardIOActivity.ExtraRequireCvv, false);
            intent.PutExtra(Card.IO.CardIOActivity.ExtraRequirePostalCode, false);
            intent.PutExtra(Card.IO.CardIOActivity.ExtraUseCardioLogo, true);
            intent.PutExtra(Card.IO.CardIOActivity.ExtraRequireCardholderName, false);


            StartActivityForResult(intent, Resource.Id.btnCamera);
        }

        void btnContinue_Click(object sender, EventArgs e)
        {

            // The checks are nested so that each missing requirement shows the same alert: month
            // and year chosen plus holder and number entered, then CVV when the branch requires
            // it, then ZIP when required and not collected by the address screen.
            if (currentMonthSelection >= 0 && currentYearSelection >= 0 && txtCardHolder.Text.Length > 0 && txtCardNumber.Text.Length > 0)
            {
                if (!(BranchSettings.RequireCreditCardCVV && string.IsNullOrWhiteSpace(txtCardCVV.Text.Trim())))
                {
                    if (!(BranchSettings.RequireCreditCardZip && !BranchSettings.RequireAddressForOneTimeCreditCardCharge && string.IsNullOrWhiteSpace(txtCardZip.Text)))
                    {
                        if (BranchSettings.RequireAddressForOneTimeCreditCardCharge)
                        {

                            Intent getAddressIntent;

                            // Set a default billing country, so the user doesnt see an empty dropdown
                            if (string.IsNullOrWhiteSpace(ccCountry))
                            {
                                ccCountry = BranchSettings.DefaultCountryCode;
                            }

                            getAddressIntent = new Intent(this, typeof(PaymentCreditCardAdd2Activity));
                            getAddressIntent.PutExtra("Address", ccAddress);
                            getAddressIntent.PutExtra("City", ccCity);
                            getAddressIntent.PutExtra("State", ccState);
                            getAddressIntent.PutExtra("ZIP", ccZIP);
                            getAddressIntent.PutExtra("Country", ccCountry);
                            // Using btnEnterAddress as the request code lets OnActivityResult
                            // store the address and then continue to the amount screen.
                            StartActivityForResult(getAddressIntent, Resource.Id.btnEnterAddress);
                        }
                        else
                        {

                            // Without the address screen, the typed ZIP is the only billing value
                            // sent to authorization. The other address fields keep their current
                            // values, empty unless set earlier.
                            ccZIP = txtCardZip.Text;

                            Intent getAddressIntent = new Intent(this, typeof(PaymentCreditCardPaymentAmountActivity));
                            getAddressIntent.PutExtra("PaymentAmount", paymentAmount.ToString());

                            if (feeId != null)
                            {
                                getAddressIntent.PutExtra("CreditCardFeeID", feeId.Value);
                            }
                            // Same request code as the address route's follow-up, so both paths
                            // finish in the btnContinue case.
                            StartActivityForResult(getAddressIntent, Resource.Id.btnContinue);

                        }
                    }
                    else
                    {
                        new AlertDialog.Builder(this).SetTitle(Resource.String.msgTxtTitle).SetMessage(Resource.String.msgErrorEnterAllCreditCardInfo).SetPositiveButton(Resource.String.msgBtnOK, (alertDialogSender, alertDialogEventArgs) =>
                        {
                            // This line intentionally left blank
                        }).Create().Show();
                    }
                }
                else
                {
                    new AlertDialog.Builder(this).SetTitle(Resource.String.msgTxtTitle).SetMessage(Resource.String.msgErrorEnterAllCreditCardInfo).SetPositiveButton(Resource.String.msgBtnOK, (alertDialogSender, alertDialogEventArgs) =>
                    {
                    // This line intentionally left blank
                }).Create().Show();
                }

            }
            else
            {
                new AlertDialog.Builder(this).SetTitle(Resource.String.msgTxtTitle).SetMessage(Resource.String.msgErrorEnterAllCreditCardInfo).SetPositiveButton(Resource.String.msgBtnOK, (alertDialogSender, alertDialogEventArgs) =>
                {
                    // This line intentionally left blank
                }).Create().Show();
            }
        }

        void spnExpMonth_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            currentMonthSelection = e.Position;
        }

        void spnExpYear_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            currentYearSelection = e.Position;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                // The amount screen returns the payment, fee and fee tax as strings. The
                // authorization step is started only if the card fields are still complete and the
                // payment is non-zero. Otherwise nothing happens and the user stays on this
                // screen.
                case Resource.Id.btnContinue:
                    if (resultCode == Result.Ok)
                    {
                        paymentAmount = data.GetStringExtra("PaymentAmount").ToDecimal();
                        feeAmount = data.GetStringExtra("FeeAmount").ToDecimal();
                        feeAmountTax = data.GetStringExtra("FeeAmountTax").ToDecimal();

                        if (currentMonthSelection >= 0 && currentYearSelection >= 0 && paymentAmount != 0 &&
                            txtCardHolder.Text.Length > 0 && txtCardNumber.Text.Length > 0)
                        {
                            Intent continueIntent = new Intent(this, typeof(PaymentCreditCardAuthorizationActivity));
                            // Authorization is charged the full total, for example 100 + 2.50 fee
                            // + 0.20 fee tax = 102.70. The three parts are kept separately for the
                            // final result.
                            continueIntent.PutExtra("PaymentAmount", (paymentAmount + feeAmount + feeAmountTax).ToString());
                            continueIntent.PutExtra("Cardholder", txtCardHolder.Text);
                            continueIntent.PutExtra("CardNumber", txtCardNumber.Text);
                            continueIntent.PutExtra("CardCVV", txtCardCVV.Text);
                            continueIntent.PutExtra("Address", ccAddress);
                            continueIntent.PutExtra("City", ccCity);
                            continueIntent.PutExtra("State", ccState);
                            continueIntent.PutExtra("ZIP", ccZIP);
                            continueIntent.PutExtra("Country", ccCountry);
                            // The adapters are indexed by the stored spinner positions to get the
                            // actual month and year values, rather than the raw positions.
                            continueIntent.PutExtra("ExpMonth", ((MonthAdapter)spnExpMonth.Adapter)[currentMonthSelection].ToString());
                            continueIntent.PutExtra("ExpYear", ((YearAdapter)spnExpYear.Adapter)[currentYearSelection].ToString());
                            continueIntent.PutExtra("Type", (int)TransactionTypes.OneTimeCredit);
                            StartActivityForResult(continueIntent, Resource.Id.btnCreditCardSubmitCharge);

                        }

                    }
                    break;

                // Only an OK result that carries data moves on to the amount screen. A cancelled
                // address step leaves the user on this screen with the earlier address values
                // kept.
                case Resource.Id.btnEnterAddress:

                    if (resultCode == Result.Ok)
                    {

                        {
                            if (data != null)
                            {

                                ccAddress = data.GetStringExtra("Address");
                                ccCity = data.GetStringExtra("City");
                                ccState = data.GetStringExtra("State");
                                ccZIP = data.GetStringExtra("ZIP");
                                ccCountry = data.GetStringExtra("Country");


                                Intent getAmountIntent = new Intent(this, typeof(PaymentCreditCardPaymentAmountActivity));
                                getAmountIntent.PutExtra("PaymentAmount", paymentAmount.ToString());


                                if (feeId != null)
                                {
                                    getAmountIntent.PutExtra("CreditCardFeeID", feeId.Value);
                                }

                                StartActivityForResult(getAmountIntent, Resource.Id.btnContinue);
                            }
                        }
                    }
                    break;

                // On a successful charge, the amounts are returned to the caller as separate
                // strings, not the combined total, and this screen closes.
                case Resource.Id.btnCreditCardSubmitCharge:

                    if (resultCode == Result.Ok)
                    {
                        Intent checkResult = new Intent();
                        checkResult.PutExtra("PaymentAmount", paymentAmount.ToString());
                        checkResult.PutExtra("FeeAmount", feeAmount.ToString());
                        checkResult.PutExtra("FeeAmountTax", feeAmountTax.ToString());
                        SetResult(Result.Ok,checkResult);

                        Finish();
                    }


                    break; 


                    
                // Handles Card.IO output whenever data is returned. Unlike the other cases,
                // resultCode is not checked here.
                case Resource.Id.btnCamera:

                    if (data != null)
                    {


                        // The scan result arrives as a Java parcelable and is cast to the Card.IO
                        // CreditCard type before its fields are read.
                        CreditCard scanResult = (CreditCard)data.GetParcelableExtra(CardIOActivity.ExtraScanResult).JavaCast<CreditCard>();

                        /* Card Number */
                        txtCardNumber.Text = scanResult.CardNumber;


                        if (scanResult.IsExpiryValid)
                        {
                            // Converts the expiry into spinner positions: month 3 becomes position
                            // 2, and year current+2 becomes position 2, because the year list
                            // starts at the current year.
                            int monthIndex = scanResult.ExpiryMonth - 1;
                            int yearIndex = scanResult.ExpiryYear - DateTime.Now.Year;

                            spnExpMonth.SetSelection(monthIndex);
                            spnExpYear.SetSelection(yearIndex);
                        }
                        if (!string.IsNullOrWhiteSpace(scanResult.CardholderName))
                        {
                            txtCardHolder.Text = scanResult.CardholderName;
                        }
                        // Shows the CVV row when a scan supplies a CVV, even if the branch setting
                        // hid it.
                        if (!string.IsNullOrWhiteSpace(scanResult.Cvv))
                        {
                            llCardCVV.Visibility = ViewStates.Visible;
                            txtCardCVV.Text = scanResult.Cvv;
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Called by the card reader, which is why all view updates are posted to the UI thread.
        /// The parameter name shadows the cardReader field inside this method.
        /// </summary>
        public void OnCardInfoRecieved(MangoMobileCardReader.CreditCardData cardReader)
        {
            RunOnUiThread(() => {
                /* Card Number */
                txtCardNumber.Text = cardReader.PAN;


                // The expiry is optional on reader data. When present, it is converted to spinner
                // positions the same way as the camera result.
                if (cardReader.ExpirationDate != null)
                {
                    int monthIndex = cardReader.ExpirationDate.Value.Month - 1;
                    int yearIndex = cardReader.ExpirationDate.Value.Year - DateTime.Now.Year;

                    spnExpMonth.SetSelection(monthIndex);
                    spnExpYear.SetSelection(yearIndex);
                }
                if (!string.IsNullOrWhiteSpace(cardReader.CardHolder))
                {
                    string[] TrackNames;
                    // Reader names in LAST/FIRST form are split on the slash and reversed, so
                    // "LAST/FIRST" becomes "FIRST LAST". A name without a slash is used as it is.
                    if (cardReader.CardHolder.Contains("/"))
                    {
                        TrackNames = cardReader.CardHolder.Split("/");
                    }
                    else
                    {
                        TrackNames = new string[] { cardReader.CardHolder };
                    }

                    txtCardHolder.Text = String.Join(" ", TrackNames.Reverse());
                }
            });
        }

        /// <summary>
        /// Reader callback that sets which of the two buttons are usable. It is marshalled to the
        /// UI thread because it may be called from outside it.
        /// </summary>
        public void EnableNFC(bool enableNFC, bool enableReconnect)
        {
            RunOnUiThread(() => {
                btnNFC.Enabled = enableNFC;
                btnReconnect.Enabled = enableReconnect;
            });
        }

        void btnReconnect_Click(object sender, EventArgs e)
        {
            // Both buttons are disabled before restarting the reader, so neither can be pressed
            // again until EnableNFC turns them back on.
            btnNFC.Enabled = false;
            btnReconnect.Enabled = false;
            cardReader.StartReader();
        }

        /// <summary>
        /// An empty or whitespace message hides the status row entirely. Any other message shows
        /// the row with that text.
        /// </summary>
        public void SetCardReaderStatus(string statusMessage)
        {
            RunOnUiThread(() => {
                llReaderStatus.Visibility = String.IsNullOrWhiteSpace(statusMessage) ? ViewStates.Gone : ViewStates.Visible;
                lblReaderStatus.Text = statusMessage;
            });
        }
    }
}
