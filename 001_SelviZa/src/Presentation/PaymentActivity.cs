/*
 * Edits the payment rows of the current quick-entry invoice, held in
 * QuickEntryInvoice.Instance.CustomerInvoice.Payments, one row at a time. The payment-number
 * spinner picks the row, and currentPaymentNumber is the shared index every handler uses.
 * GetPaymentRecord copies that row into the widgets, and UpdatePaymentRecord writes the widgets
 * back; switching rows always saves the old row before loading the new one. Choosing a payment
 * type can open the check-number screen or the credit card authorization screen, and each result
 * returns through OnActivityResult, keyed by a resource ID used as the request code. The Done key
 * on the amount field validates and saves; Finish then asks about full-payment discounts if the
 * payments fall short.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Data;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/PaymentActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId= Resource.String.titlePayment)]

    public class PaymentActivity : MangoMobileActivity
    {
        /// <summary>
        /// Logger used for the debug trace and for the errors caught in UpdatePaymentRecord.
        /// </summary>
        ILogging logging = Logging.SetupLogging();
        /// <summary>
        /// Read from the "ForcingPayment" intent extra. When it is set, the amount is prefilled
        /// with the invoice total, the first payment-number selection event is skipped, and saving
        /// is blocked while payments are below the invoice total if
        /// ForceInvoiceAmountAsPaymentAmount is on.
        /// </summary>
        private bool forcingPayment;
        /// <summary>
        /// Loaded in PaymentStartup from the "CustomerStopID" intent extra; its CustomerID is then
        /// used to load customer.
        /// </summary>
        private CustomerStop customerStop;
        private Customer customer;

        protected override void OnCreate(Bundle bundle)
        {
            logging.Debug(LoggingType.Debugging,"PaymentActivity - OnCreate - Begin");

            base.OnCreate(bundle);

            // Discounts are applied before PaymentStartup so the invoice total and balance labels
            // built there already include them. CloseForm later calls
            // ConfirmFullPaymentDiscounts(false), and Finish warns first when
            // AppliedFullPaymentDiscount is set and the payments don't cover the total.
            QuickEntryInvoice.Instance.CustomerInvoice.ApplyFullPaymentDiscounts();

            PaymentStartup();

            logging.Debug(LoggingType.Debugging, "PaymentActivity - OnCreate - Begin");

        }

        /// <summary>
        /// Order matters here: the layout must be set before FindViewById, checkNumberString must
        /// be set before any row is loaded because it is compared against the button text, and
        /// paymentTypeAdapter must exist before GetPaymentRecord calls GetTypePosition on it.
        /// </summary>
        private void PaymentStartup()
        {

            // GetLongExtra returns 0 when the extra is missing.
            customerStop = Database.Find<CustomerStop>(Intent.GetLongExtra("CustomerStopID", 0));
            customer = Database.Find<Customer>(customerStop.CustomerID);

            this.forcingPayment = Intent.GetBooleanExtra("ForcingPayment", false);

            SetContentView(Resource.Layout.Payment);

            // This caption doubles as a sentinel. While btnCheckNumber shows exactly this text, no
            // check number has been entered, and UpdatePaymentRecord stores "" instead. A blank
            // PaymentLabel2 gives the default caption; otherwise the label is formatted into the
            // custom caption.
            this.checkNumberString = string.IsNullOrWhiteSpace(BranchSettings.PaymentLabel2) ? this.Resources.GetString(Resource.String.lblCheckNumber) : string.Format(this.GetString(Resource.String.lblCustomCheckNumber), BranchSettings.PaymentLabel2);

            txtAccountBalance = FindViewById<TextView>(Resource.Id.txtAccountBalance);
            txtInvoiceAmount = FindViewById<TextView>(Resource.Id.txtInvoiceAmount);

            spnPaymentNumber = FindViewById<Spinner>(Resource.Id.spnPaymentNumber);
            spnPaymentType = FindViewById<Spinner>(Resource.Id.spnPaymentType);
            optROA = FindViewById<RadioButton>(Resource.Id.optROA);
            optCOD = FindViewById<RadioButton>(Resource.Id.optCOD);
            txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            btnChange = FindViewById<ImageButton>(Resource.Id.btnChange);

            // This is only the initial state; EnableChangeButton and spnPaymentType_ItemSelected
            // reset Enabled later.
            btnChange.Enabled = !HandheldClassSettings.DisableChangeButton;

            // Only user interaction is blocked; GetPaymentRecord still sets which of the two
            // buttons is checked.
            if (HandheldClassSettings.BlockChangeOfCODAndROA)
            {
                optCOD.Enabled = false;
                optROA.Enabled = false;
            }

            if (HandheldClassSettings.BlockAccountBalanceOnScreen)
            {
                txtAccountBalance.Visibility = ViewStates.Invisible;
            }
            else
            {
                // When price information is hidden the label is blank, and the click handlers that
                // fill the amount from it are not attached (see below).
                txtAccountBalance.Text = (BranchSettings.HidePriceInformationOnQuickEntry ? "" : this.Resources.GetString(Resource.String.lblBalancePlusInvoice) + "  " + QuickEntryInvoice.Instance.CustomerInvoice.NewAccountBalance.ToTotalString());
            }
            
            // A non-empty secondary currency shows the currency choice. Primary is checked before
            // the CheckedChange handler is attached, so this initial check does not run a
            // conversion on the amount.
            if (BranchSettings.SecondaryCurrency.Length > 0)
            {
                var rdoGrpCurrency = FindViewById<RadioGroup>(Resource.Id.rdoGrpCurrency);
                rdoGrpCurrency.Visibility = ViewStates.Visible;
                FindViewById<RadioButton>(Resource.Id.optPrimaryCurrency).Text = BranchSettings.PrimaryCurrency;
                FindViewById<RadioButton>(Resource.Id.optSecondaryCurrency).Text = BranchSettings.SecondaryCurrency;
                FindViewById<RadioButton>(Resource.Id.optPrimaryCurrency).Checked = true;
                rdoGrpCurrency.CheckedChange += optCurrency_CheckedChange;
            }
            else
            {
                // Gone rather than Invisible, so the group takes no layout space;
                // spnPaymentNumber_ItemSelected tests for Visible to decide whether to reset the
                // currency.
                FindViewById<RadioGroup>(Resource.Id.rdoGrpCurrency).Visibility = ViewStates.Gone;
            }

            txtInvoiceAmount.Text = (BranchSettings.HidePriceInformationOnQuickEntry ? "" : this.Resources.GetString(Resource.String.lblInvoiceTotalOnPayment) + "  " + QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal.ToTotalString());
            
            txtAmount.TextChanged += TxtAmount_TextChanged;
            txtAmount.EditorAction += txtAmount_EditorAction;
            txtAmount.SetImeActionLabel(this.Resources.GetString(Resource.String.btnPaymentOk), Android.Views.InputMethods.ImeAction.Done);
            // Traced values: PriceDecimals 0 passes 5 and 0, PriceDecimals 1 passes 7 and 0, and
            // PriceDecimals 2 or more passes 7 and 2. AllowRefunds is passed as the last argument.
            new SetInputFilter().Numeric(txtAmount, BranchSettings.PriceDecimals > 0 ? 7 : 5, BranchSettings.PriceDecimals >= 2 ? 2 : 0, HandheldClassSettings.AllowRefunds);
            // Spinner positions are used directly as indexes into CustomerInvoice.Payments.
            spnPaymentNumber.Adapter = new PaymentNumberAdapter(this);
            spnPaymentNumber.ItemSelected += (spnPaymentNumber_ItemSelected);

            var paymentTypes = LoadPaymentTypes();
            // Adapter positions follow the filtered list from LoadPaymentTypes, not the
            // PaymentType values, so code maps between them with GetTypePosition and
            // paymentTypeAdapter[position].Type.
            paymentTypeAdapter = new PaymentTypeAdapter(this, paymentTypes);
            spnPaymentType.Adapter = paymentTypeAdapter;
            spnPaymentType.ItemSelected += spnPaymentType_ItemSelected;
            // The synthetic event carries the payment-number spinner's current position, which
            // spnPaymentType_ItemSelected then uses as an index into paymentTypeAdapter.
            spnPaymentType.NothingSelected += (sender, e) =>
            {
                spnPaymentType_ItemSelected(sender, new AdapterView.ItemSelectedEventArgs(null, null, spnPaymentNumber.SelectedItemPosition, 0));
            };
            btnCheckNumber = FindViewById<Button>(Resource.Id.btnCheckNumber);
            btnCheckNumber.Click += btnCheckNumber_Click;
            btnCheckNumber.Text = checkNumberString;

            // Tapping a total copies it into the amount field, so these handlers are attached only
            // when totals are shown.
            if (!BranchSettings.HidePriceInformationOnQuickEntry)
            {
                txtAccountBalance.Click += txtAccountBalance_Click;
                txtInvoiceAmount.Click += txtInvoiceAmount_Click;
                btnChange.Click += btnChange_Click;
            }

            // Loads row 0 into the widgets before the spinner selection is set. When
            // forcingPayment is on, spnPaymentNumber_ItemSelected ignores its first event, so the
            // prefill below is not overwritten.
            GetPaymentRecord(0);
            spnPaymentNumber.SetSelection(0, true);			
            if (forcingPayment)
            {
                // Commas are stripped so the field holds a plain number that the numeric filter
                // and the later decimal parsing accept.
                txtAmount.Text = QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal.ToTotalString().Replace(",", "");

            }
            else
            {
                txtAmount.Text = QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount.ToTotalString().Replace(",", "");
				// A COD row whose type is the zero-valued PaymentType and whose amount parses to 0
				// gets an empty field, so the user types into a blank box instead of editing
				// "0.00".
				if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].COD && QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Type == 0)
				{
					decimal amount = default(decimal);
					decimal.TryParse(txtAmount.Text, out amount);

					if (amount == 0)
					{
						txtAmount.Text = "";
					}
				}
			}

            // Keeps the soft keyboard open, since the amount field and its Done key drive saving.
            this.Window.SetSoftInputMode(Android.Views.SoftInput.StateAlwaysVisible);
        }

		/// <summary>
		/// Runs on every keystroke so the change button tracks the typed amount.
		/// </summary>
		private void TxtAmount_TextChanged(object sender, TextChangedEventArgs e)
		{
            EnableChangeButton();
        }

		/// <summary>
		/// The event fires after the switch, so the text is still in the old currency. Switching to
		/// primary divides by the rate, and switching to secondary multiplies. For example, with a
		/// rate of 3 and TotalsDecimals 2, 10.01 in secondary becomes 3.336..., which rounds away
		/// from zero to 3.34. A rate of 0 leaves the text unchanged.
		/// </summary>
		private void optCurrency_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
						
            if (BranchSettings.ExchangeRate != 0)
            {
                decimal amount = default(decimal);
                decimal.TryParse(txtAmount.Text, out amount);
				    
                if (FindViewById<RadioButton>(Resource.Id.optPrimaryCurrency).Checked)
                {
                    txtAmount.Text = (Math.Round(amount / BranchSettings.ExchangeRate, BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero).ToTotalString());
                }
                else
                {
                    txtAmount.Text = (Math.Round(amount * BranchSettings.ExchangeRate, BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero).ToTotalString());
                }
            }
        }

        /// <summary>
        /// PaymentTypeFlags is read one character per payment type: position i stands for
        /// PaymentType value i + 1 and uses label PaymentLabel(i). For example, flags "1101" offer
        /// the types with values 1, 2 and 4, in that order. Credit card and check can still be
        /// removed by the customer checks below.
        /// </summary>
        private List<PaymentTypeListItem> LoadPaymentTypes()
        {
            PaymentTypeListItem paymentTypeListItem;
            var paymentTypes = new List<PaymentTypeListItem>();
            for (int i = 0; i < HandheldClassSettings.PaymentTypeFlags.Length; i++)
            {
                if (HandheldClassSettings.PaymentTypeFlags.Substring(i, 1) == "1")
                {
                    var allow = true;

                    //credit not allowed if the HC does not allow and there is no saved or monthly credit card
                    if ((i + 1) == ((int)PaymentType.CreditCard))
                    {
                        allow = false;

                        //if real time and processing is allowed then allow, otherwise there needs to be a customer credit card or monthly credit card
                        if ((HandheldClassSettings.RMLiveModule && HandheldClassSettings.ProcessCreditCards) || (QuickEntryInvoice.Instance.Customer.HasValidCreditCard || QuickEntryInvoice.Instance.Customer.HasMonthlyCreditCard))
                        {
                            allow = true;
                        }
                    }

                    //don't allow checks if the credit class doesn't allow
                    if ((i +1 == (int)PaymentType.Check) && QuickEntryInvoice.Instance.Customer.CreditClass.NoChecks)
                    {
                        allow = false;
                    }
                    
                    if (allow)
                    {
                        paymentTypeListItem = new PaymentTypeListItem();
                        paymentTypeListItem.Description = BranchSettings.PaymentLabel(i);
                        paymentTypeListItem.Type = (PaymentType)(i + 1);
                        paymentTypes.Add(paymentTypeListItem);					    
                    }

                }
            }

            return paymentTypes;
        }

        /// <summary>
        /// SavePaymentAndCloseForm ends through this override. Total(Payments) is negated before it
        /// is compared. For example, with InvoiceTotal 100 and payments of 60, -(-60) = 60 &lt;
        /// 100, so the user is asked; Cancel leaves the activity open.
        /// </summary>
        public override void Finish()
		{
            if (QuickEntryInvoice.Instance.CustomerInvoice.AppliedFullPaymentDiscount)
            {
                if ((-QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.Payments) < QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal))
                {
                    new AlertDialog.Builder(this)
                       .SetMessage("Full payment was not made for the current invoice.  Do you wish to exit and remove the full payment discounts that were applied?")
                       .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                       {
                           CloseForm();
                       })
                       .SetNegativeButton(Resource.String.btnCancel, (alertDialogSender, alertDialogEventArgs) =>
                       {
                        //Do nothing        
                    })
                       .Create()
                       .Show();                    
                }
                else
                {
                    CloseForm();                    
                }
            }
            else
            {
                CloseForm();
            }

        }

        /// <summary>
        /// Every close path confirms the discounts with false before the activity actually
        /// finishes.
        /// </summary>
        private void CloseForm()
        {
            QuickEntryInvoice.Instance.CustomerInvoice.ConfirmFullPaymentDiscounts(false);

            base.Finish();
            logging.Debug(LoggingType.Debugging, "PaymentActivity - Finish");
        }

        /// <summary>
        /// Saves the widgets to the row first, so the amount passed on is the one currently typed.
        /// The change result is applied in the btnChange case of OnActivityResult.
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e)
		{
            UpdatePaymentRecord();
            var intent = new Intent(this, typeof(PaymentChangeActivity));
            intent.PutExtra("PaymentAmount", QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount.ToTotalString());
            StartActivityForResult(intent, Resource.Id.btnChange);
        }

        /// <summary>
        /// The placeholder caption is sent as "", so the entry screen opens empty when no number
        /// exists yet.
        /// </summary>
        private void btnCheckNumber_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(PaymentEnterCheckNumberActivity));
            intent.PutExtra("CheckNumber", (btnCheckNumber.Text == checkNumberString ? "" : btnCheckNumber.Text)); 
			StartActivityForResult(intent, Resource.Id.btnCheckNumber);
        }

        /// <summary>
        /// Request codes are resource IDs: btnCheckNumber for check entry, btnCCAuthorize for card
        /// authorization, btnChange for change, and optROA for applying ROA open items.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {

            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case Resource.Id.btnCheckNumber:

                    // If the entry screen is cancelled and still no number exists, the type falls
                    // back to Cash, or to position 0 when Cash is not offered. Selecting it runs
                    // spnPaymentType_ItemSelected, which applies cash rounding.
                    if (resultCode == Result.Ok)
                    {
                        btnCheckNumber.Text = data.GetStringExtra("CheckNumber");
                    }
                    else if ((btnCheckNumber.Text == checkNumberString))
                    {
                        var cashType = this.paymentTypeAdapter.GetTypePosition(PaymentType.Cash);

                        spnPaymentType.SetSelection((cashType < 0 ? 0 : cashType), true);

                        new AlertDialog.Builder(this)
                        .SetMessage(string.Format(this.Resources.GetString(Resource.String.lblNoCheckTypeSelectPopup), checkNumberString, BranchSettings.PaymentLabel(cashType)))
                        .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                         {
						 })
		               .Create()
		               .Show();
					}

                    break;

                case Resource.Id.btnCCAuthorize:

                    // An approved card sets both Amount and AmountTendered to payment plus fee
                    // plus fee tax. For example, 100 + 3.00 + 0.24 gives 103.24. The card response
                    // fields are copied onto the row, the row is stamped with the stop's route and
                    // scheduled stop, and the type spinner and amount field are locked.
                    if (resultCode == Result.Ok)
                    {
                        if (QuickEntryInvoice.Instance.CreditCard.Authorized)
                        {
                            this.paymentAmount = data.GetStringExtra("PaymentAmount").ToDecimal();
                            this.feeAmount = data.GetStringExtra("FeeAmount").ToDecimal();
                            this.feeAmountTax = data.GetStringExtra("FeeAmountTax").ToDecimal();

                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount = paymentAmount + feeAmount + feeAmountTax;

                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].AmountTendered = paymentAmount + feeAmount + feeAmountTax;

                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardApprovalCode = QuickEntryInvoice.Instance.CreditCard.ApprovalCode;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardTransactionId = QuickEntryInvoice.Instance.CreditCard.TransactionID;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardOrderId = QuickEntryInvoice.Instance.CreditCard.OrderId;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardAVSResultCode = QuickEntryInvoice.Instance.CreditCard.TransactionID;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardResponseCode = QuickEntryInvoice.Instance.CreditCard.ResponseCode;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardResponseText = QuickEntryInvoice.Instance.CreditCard.Message;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardPaymentKey = QuickEntryInvoice.Instance.CreditCard.PaymentKey;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Type = PaymentType.CreditCard;

                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].RouteId = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.RouteId;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].ScheduledStopID = (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop == null ? 0 : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop.ID);

                            // Records on the shared quick-entry state that a card authorization
                            // took place.
                            QuickEntryInvoice.Instance.CreditCardAuthorization = true;

                            spnPaymentType.Enabled = false;
                            txtAmount.Enabled = false;
                            txtAmount.Text = QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount.ToTotalString().Replace(",", "");


                            // The fee record comes from the card result's CreditCardFeeID when
                            // present, otherwise from the customer's CreditCardServiceFee. A fee
                            // line is added to the current stop only when a fee was charged and
                            // the record is found.
                            long? feeId = null;

                            if (QuickEntryInvoice.Instance.CreditCard.CreditCardFeeID != null)
                            {
                                feeId = QuickEntryInvoice.Instance.CreditCard.CreditCardFeeID;
                            }
                            else
                            {
                                feeId = CreditCardFee.GetId(QuickEntryInvoice.Instance.Customer.CreditCardServiceFee);
                            }

                            if (feeId != null && this.feeAmount > 0)
                            {
                                var feeCharge = Database.Find<CreditCardFee>(feeId.Value);

                                if (feeCharge != null)
                                {
                                    QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(feeCharge.ProductID, 1, this.feeAmount, null, LineItemType.CreditCardFee, null, -1);
                                }
                            }

                            new AlertDialog.Builder(this)
                                .SetMessage(string.Format(this.Resources.GetString(Resource.String.lblCreditCardSuccess), QuickEntryInvoice.Instance.CreditCard.ApprovalCode.Trim()))
                                .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                                {
                                })
                               .Create()
                               .Show();
                        }
                        else
                        {
                            // A declined vaulted monthly card gets its own message and leaves the
                            // type selection unchanged. Any other failure switches the type back
                            // to Cash.
                            if ((QuickEntryInvoice.Instance.CreditCard.Vaulted) && (QuickEntryInvoice.Instance.CreditCard.Monthly))
                            {
                                new AlertDialog.Builder(this)
                                .SetMessage(Resource.String.lblCannotUseMonthlyCreditCard)
                                .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
								{ })
								.Create()
								.Show();
                            }
                            else
                            {
                                var cashType = this.paymentTypeAdapter.GetTypePosition(PaymentType.Cash);

                                spnPaymentType.SetSelection((cashType < 0 ? 0 : cashType), true);

                                var popupMessage = "";

                                // The Length check comes before Substring(0, 1), so an empty
                                // response code is not indexed. A code beginning with "~" shows
                                // the processor message alone; any other code is shown with its
                                // message.
                                if (QuickEntryInvoice.Instance.CreditCard.ResponseCode.Length > 0 && QuickEntryInvoice.Instance.CreditCard.ResponseCode.Substring(0, 1).Equals("~"))
                                {
                                    popupMessage = QuickEntryInvoice.Instance.CreditCard.Message.Trim();
                                }
                                else
                                {
                                    popupMessage = string.Format(this.Resources.GetString(Resource.String.lblCCError), QuickEntryInvoice.Instance.CreditCard.ResponseCode.Trim(), QuickEntryInvoice.Instance.CreditCard.Message.Trim());

                                    // Response code "2" adds the configured decline fee as a line
                                    // on the current stop, but only when DeclineFee is above 0.
                                    if (QuickEntryInvoice.Instance.CreditCard.ResponseCode.Length > 0 && QuickEntryInvoice.Instance.CreditCard.ResponseCode == "2")
                                    {
                                        long? feeId = null;

                                        if (QuickEntryInvoice.Instance.CreditCard.CreditCardFeeID != null)
                                        {
                                            feeId = QuickEntryInvoice.Instance.CreditCard.CreditCardFeeID;
                                        }
                                        else
                                        {
                                            feeId = CreditCardFee.GetId(QuickEntryInvoice.Instance.Customer.CreditCardServiceFee);
                                        }

                                        if (feeId != null)
                                        {
                                            var feeCharge = Database.Find<CreditCardFee>(feeId.Value);

                                            if (feeCharge != null && feeCharge.DeclineFee > 0)
                                            {
                                                QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.Add(feeCharge.ProductID, 1, feeCharge.DeclineFee, null, LineItemType.CreditCardFee, null, -1);
                                            }

                                        }

                                    }
                                }

                                new AlertDialog.Builder(this)
                                    .SetMessage(popupMessage)
                                    .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                                    {
                                    })
                                   .Create()
                                   .Show();
                            }
                        }
                    }
                    break;
                case Resource.Id.btnChange:

                    // The amount before change becomes AmountTendered, and the change is
                    // subtracted from Amount. For example, tendering 50 with change of 12.75
                    // stores Amount 37.25 and AmountTendered 50.
                    if (resultCode == Result.Ok)
                    {
                        QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].AmountTendered = QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount;
                        QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount -= data.GetStringExtra("ChangeAmount").ToDecimal();
                        txtAmount.Text = QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount.ToTotalString().Replace(",", "");
                    }
                    break;
                // Returning from the apply-open-items screen saves again with true, so that screen
                // is not launched a second time.
                case Resource.Id.optROA:
                    if (resultCode == Result.Ok)
                    {
                        SavePaymentAndCloseForm(true);
                    }
                    break;
            }
        }

        public override void OnBackPressed()
		{

            base.OnBackPressed();
            this.SetResult(Result.Canceled);
		}

        /// <summary>
        /// Only the Done action is handled. actionFunction holds the save logic. When the customer
        /// has a monthly card, credit card is selected, the amount is non-zero, and no confirmation
        /// has been given yet, the monthly-card dialog runs it on OK; otherwise it runs at once.
        /// </summary>
        private void txtAmount_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            switch (e.ActionId)
            {
                case ImeAction.Done:
                    {
                        e.Handled = true;

                        Action actionFunction = new Action(() =>
                        {
                            // Authorization is offered only for a credit card row with a live
                            // module, card processing on, no approval code yet, and a non-zero
                            // amount. Every other case saves directly.
                            if (spnPaymentType.SelectedItemPosition > -1 && spnPaymentType.SelectedItemPosition < paymentTypeAdapter.Count)
                            {
                                if (paymentTypeAdapter[spnPaymentType.SelectedItemPosition].Type == PaymentType.CreditCard)
                                {
                                    if (HandheldClassSettings.RMLiveModule && HandheldClassSettings.ProcessCreditCards && QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardApprovalCode.Length == 0)
                                    {
                                        if (!txtAmount.Text.ToDecimal().Equals(0))
                                        {
                                            new AlertDialog.Builder(this)
                                                .SetMessage(Resource.String.lblAuthorizeCreditCardQuestion)
                                                .SetTitle(Resource.String.titleInformation)
                                                .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                                                {
                                                    var intent = new Intent(this, typeof(PaymentCreditCardMenu));
                                                    intent.PutExtra("PaymentAmount", txtAmount.Text);
                                                    StartActivityForResult(intent, Resource.Id.btnCCAuthorize);


                                                })
                                                .SetNegativeButton(Resource.String.btnCancel, (alertDialogSender, alertDialogEventArgs) =>
                                                {
                                                    // Declining authorization asks once more; confirming
                                                    // zeroes the amount and saves the row as a zero card
                                                    // payment.
                                                    new AlertDialog.Builder(this)
                                                        .SetMessage(Resource.String.lblNoCreditCardProcessQuestion)
                                                        .SetTitle(Resource.String.titleInformation)
                                                        .SetPositiveButton(Resource.String.btnOk, (a, b) =>
                                                        {
                                                            txtAmount.Text = 0m.ToTotalString();
                                                            SavePaymentAndCloseForm();
                                                        })
                                                        .SetNegativeButton(Resource.String.btnCancel, (c, d) =>
                                                        { })
                                                        .Create()
                                                        .Show();
                                                })
                                                .Create()
                                                .Show();
                                        }
                                        else
                                        {
                                            SavePaymentAndCloseForm();
                                        }
                                    }
                                    else
                                    {
                                        SavePaymentAndCloseForm();
                                    }
                                }
                                else
                                {
                                    SavePaymentAndCloseForm();
                                }
                            }
                            else
                            {
                                SavePaymentAndCloseForm();
                            }
                        });

                        if (QuickEntryInvoice.Instance.Customer.HasMonthlyCreditCard && (paymentTypeAdapter[spnPaymentType.SelectedItemPosition].Type == PaymentType.CreditCard))
                        {
                            if (!txtAmount.Text.ToDecimal().Equals(0) && promptForMonthlyCreditCard)
                            {
                                ShowMonthlyCreditMessage(actionFunction);
                                // Breaks out of the switch so actionFunction is not also run
                                // directly; the dialog invokes it.
                                break;
                            }
                        }

                        actionFunction();
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the widgets to the row, then checks the rules before closing. Passing true means
        /// ROA open items were already applied, which skips launching that screen again.
        /// </summary>
        private void SavePaymentAndCloseForm(bool alreadyAppliedROAOpenItems = false)
        {
            UpdatePaymentRecord();

            if (this.forcingPayment && HandheldClassSettings.ForceInvoiceAmountAsPaymentAmount)
            {

                // With forced payment, any shortfall blocks closing. For example, an InvoiceTotal
                // of 100 with payments of 40 and 50 leaves 10 > 0, so the dialog shows and nothing
                // is saved.
                if ((QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal - QuickEntryInvoice.Instance.CustomerInvoice.Payments.Sum(row => row.Amount)) > 0)
                {
                    new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.lblCannotCreateMorePayment)
                        .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                        {

                        })
                       .Create()
                       .Show();

                    return;
                }
            }

            // A COD row on a positive invoice needs some entry: blank or a lone "." is rejected,
            // but "0" passes.
            if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].COD && QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal > 0)
            {
                if (string.IsNullOrWhiteSpace(txtAmount.Text) || txtAmount.Text.Trim().Equals("."))
                {
                    new AlertDialog.Builder(this)
                        .SetMessage(Resource.String.lblMustEnterAmountEvenIfZero)
                        .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                        {

                        })
                       .Create()
                       .Show();

                    return;
                }
            }

            // ROA payments can be routed through the apply-open-items screen, which returns
            // through the optROA request code.
            if (!alreadyAppliedROAOpenItems && HandheldClassSettings.AllowROAPaymentsToApplyToOpenItems && this.optROA.Checked)
            {
                var intent = new Intent(this, typeof(PaymentApplyROAOpenItemsActivity));
                StartActivityForResult(intent, Resource.Id.optROA);
            }
            else
            {
                // The Ok result is set before Finish, which may still ask about discounts before
                // closing.
                SetResult(Result.Ok);
                Finish();
            }
        }

		/// <summary>
		/// The position is used as an index into paymentTypeAdapter. Cash applies invoice rounding
		/// and every other type removes it, and each refreshes the totals. Check, money order and
		/// debit card share the check-number button.
		/// </summary>
		private void spnPaymentType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            var selectedType = paymentTypeAdapter[e.Position].Type;

            switch (selectedType)
            {
                case PaymentType.Check:
                case PaymentType.MoneyOrder:
                case PaymentType.DebitCard:

                    // The number is read from the row at the payment-number spinner's position, so
                    // the caption matches the row being edited.
                    var checkNumber = QuickEntryInvoice.Instance.CustomerInvoice.Payments[spnPaymentNumber.SelectedItemPosition].CheckNumber;
                    btnCheckNumber.Text = (checkNumber.Length > 0 ? checkNumber : checkNumberString);
                    btnCheckNumber.Visibility = ViewStates.Visible;

                    // GetPaymentRecord sets this flag so that loading a saved row does not reopen
                    // the entry screen; it is cleared after one use.
                    if (!ignoreCheckNumberPopup)
                    {
                        btnCheckNumber.PerformClick();
                    }

                    this.ignoreCheckNumberPopup = false;

                    break;

                case PaymentType.CreditCard:

                    // Without an approval code, the card is authorized immediately when live
                    // processing is available; otherwise an unable-to-process message is shown. An
                    // already approved row does nothing.
                    Action actionFunction = new Action(() =>
                    {
                        if (HandheldClassSettings.RMLiveModule && HandheldClassSettings.ProcessCreditCards && QuickEntryInvoice.Instance.CustomerInvoice.Payments[spnPaymentNumber.SelectedItemPosition].CreditCardApprovalCode.Length == 0)
                        {
                            var intent = new Intent(this, typeof(PaymentCreditCardMenu));
                            intent.PutExtra("PaymentAmount", txtAmount.Text);
                            StartActivityForResult(intent, Resource.Id.btnCCAuthorize);
                        }
                        else
                        {
                            if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[spnPaymentNumber.SelectedItemPosition].CreditCardApprovalCode.Length == 0)
                            {
                                new AlertDialog.Builder(this)
                                    .SetMessage(Resource.String.lblCannotProcessCreditCard)
                                    .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                                    { })
                                   .Create()
                                   .Show();
                            }
                        }
                    });

                    //credit: require confirmation when the monthly credit card is selected
                    if (QuickEntryInvoice.Instance.Customer.HasMonthlyCreditCard && promptForMonthlyCreditCard)
                    {
                        ShowMonthlyCreditMessage(actionFunction);
                        break;
                    }
                    else
                    {
                        actionFunction();
                    }

                    break;
                case PaymentType.Cash:
                    {
                        Invoice.ApplyRounding();
                        UpdateTotals();
                        btnCheckNumber.Visibility = ViewStates.Invisible;
                    }
                    break;
                default:
                    btnCheckNumber.Visibility = ViewStates.Invisible;
                    break;
            }

            if (selectedType != PaymentType.Cash)
            {
                Invoice.RemoveRounding();
                UpdateTotals();
            }

            // Change is enabled only for Cash at adapter position 0, which depends on Cash being
            // the first flagged type. EnableChangeButton recomputes this on the next keystroke.
            btnChange.Enabled = selectedType == PaymentType.Cash && e.Position == 0;
        }

        /// <summary>
        /// Refreshes both labels after rounding changes InvoiceTotal and NewAccountBalance.
        /// </summary>
        private void UpdateTotals()
        {
            txtInvoiceAmount.Text = (BranchSettings.HidePriceInformationOnQuickEntry ? "" : this.Resources.GetString(Resource.String.lblInvoiceTotalOnPayment) + "  " + QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal.ToTotalString());
            txtAccountBalance.Text = (BranchSettings.HidePriceInformationOnQuickEntry ? "" : this.Resources.GetString(Resource.String.lblBalancePlusInvoice) + "  " + QuickEntryInvoice.Instance.CustomerInvoice.NewAccountBalance.ToTotalString());
        }

        /// <summary>
        /// When processing for all customers is allowed, OK clears promptForMonthlyCreditCard for
        /// the rest of this activity and runs the action, while Cancel zeroes the amount. Otherwise
        /// the amount is zeroed right away, since Show does not wait for the dialog.
        /// </summary>
        private void ShowMonthlyCreditMessage(Action action)
        {
            if (HandheldClassSettings.AllowProcessingCreditCardsForAllCustomers)
            {
                //Are you sure you want to continue processing a transaction with a monthly saved credit card on an open account?
                new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.titleWarning)
                    .SetMessage(Resource.String.lblAreYouSureMonthlyCredit)
                    .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        promptForMonthlyCreditCard = false;
                        action.Invoke();
                    })
                    .SetNegativeButton(Resource.String.btnCancel, (alertDialogSender, alertDialogEventArgs) =>
                    {
                        txtAmount.Text = 0m.ToTotalString().Replace(",", "");
                    })
                    .Create()
                    .Show();
            }
            else
            {
                //Cannot process monthly saved credit cards on open accounts.
                new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.titleWarning)
                    .SetMessage(Resource.String.lblCannotProcessCreditCardsWithMonthly)
                    .SetPositiveButton(Resource.String.btnOk, (alertDialogSender, alertDialogEventArgs) =>
                    { })
                    .Create()
                    .Show();

                txtAmount.Text = 0m.ToTotalString().Replace(",", "");
            }
        }

        private void txtInvoiceAmount_Click(object sender, EventArgs e)
        {
            // The field is disabled once a card is approved, so tapping a total cannot alter an
            // authorized amount.
            if (txtAmount.Enabled)
            {
                decimal PaymentAmount = QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal;
                txtAmount.Text = PaymentAmount.ToTotalString().Replace(",", "");
            }
        }

        private void txtAccountBalance_Click(object sender, EventArgs e)
        {
            if (txtAmount.Enabled)
            {
                // Adds the current row's stored Amount to NewAccountBalance. For example, 80 + 20
                // puts 100.00 in the field.
                decimal paymentAmount = QuickEntryInvoice.Instance.CustomerInvoice.NewAccountBalance + QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount;
                txtAmount.Text = paymentAmount.ToTotalString().Replace(",", "");
            }                 
        }

        private void spnPaymentNumber_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            //when forcing payment, the spinner will always fire the event on activity creation
            if (spnPaymentNumberLoading && forcingPayment)
            {
                spnPaymentNumberLoading = false;
                return;
            }

            if (FindViewById<RadioGroup>(Resource.Id.rdoGrpCurrency).Visibility == ViewStates.Visible)
            {
                // Checking primary fires optCurrency_CheckedChange, which converts the displayed
                // amount to primary. UpdatePaymentRecord then stores it without dividing a second
                // time.
                FindViewById<RadioButton>(Resource.Id.optPrimaryCurrency).Checked = true;
            }
            // Saves the old row while currentPaymentNumber still points at it, then loads the
            // newly selected row.
            UpdatePaymentRecord();
            GetPaymentRecord(e.Position);


        }

        private void GetPaymentRecord(int index)
        {
            // Set first because every later line, and the handlers fired by SetSelection, index
            // Payments with it.
            currentPaymentNumber = index;

            if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount == 0)
            {
                txtAmount.Text = "";
            }
            else
            {
                txtAmount.Text = QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount.ToTotalString();
                // Selecting the text lets the first keystroke replace the stored amount.
                txtAmount.SelectAll();
            }

            if (!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CheckNumber))
            {
                btnCheckNumber.Text = QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CheckNumber;
            }
            else
            {
                btnCheckNumber.Text = checkNumberString;
            }
            
            txtAccountBalance.Text = (BranchSettings.HidePriceInformationOnQuickEntry ? "" : this.Resources.GetString(Resource.String.lblBalancePlusInvoice) + "  " + QuickEntryInvoice.Instance.CustomerInvoice.NewAccountBalance.ToTotalString());

            // An empty row takes the default payment type and the default of ROA or COD. A row
            // with an amount restores its stored type and COD flag.
            if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount == 0)
            {
                btnCheckNumber.Text = checkNumberString;

                spnPaymentType.SetSelection(paymentTypeAdapter.GetTypePosition(HandheldClassSettings.DefaultPaymentType));
            }
            else
            {
                //don't pop up the screen asking for the check number again, since we are just getting info and will go right to the amount field.
                this.ignoreCheckNumberPopup = true;

                spnPaymentType.SetSelection(this.paymentTypeAdapter.GetTypePosition(QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Type));
            }

            if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount == 0)
            {
                if (HandheldClassSettings.DefaultPaymentsToROA)
                {
                    optROA.Checked = true;
                }
                else
                {
                    optCOD.Checked = true;
                }
            }
            else if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].COD)
            {
                optCOD.Checked = true;
            }
            else
            {
                optROA.Checked = true;
            }

            // An approved card row is locked so its authorized amount and type cannot be edited.
            if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Type == PaymentType.CreditCard && (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CreditCardApprovalCode.Length > 0))
            {
                txtAmount.Enabled = false;
                spnPaymentType.Enabled = false;
            }
            else
            {
                txtAmount.Enabled = true;
                spnPaymentType.Enabled = true;
            }

            EnableChangeButton();

        }

        /// <summary>
        /// Only a row whose stored Type is Cash can offer change, and the typed amount is first
        /// reduced by the payments on the other rows.
        /// </summary>
        private void EnableChangeButton()
        {
            if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Type == PaymentType.Cash)
            {
                decimal amount = default(decimal);
                decimal.TryParse(txtAmount.Text, out amount);

                //this also handles the credit amounts, when they amount paid is less than the total, but the amount
                //paid from open credits will cause the invoice to have a zero balance

                // The other rows' payments are added: Total(TotalType.Payments) is negative (as in Finish).
                amount -= QuickEntryInvoice.Instance.CustomerInvoice.Total(TotalType.Payments) + QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount;

                decimal invoiceTotal = QuickEntryInvoice.Instance.CustomerInvoice.InvoiceTotal;
                decimal accountBalancePlusInvoice = QuickEntryInvoice.Instance.CustomerInvoice.Customer.Balance + invoiceTotal;
                btnChange.Enabled = (((amount > invoiceTotal) && (amount != accountBalancePlusInvoice)) || (amount > accountBalancePlusInvoice));
            }
            else
            {
                btnChange.Enabled = false;
            }
        }

        /// <summary>
        /// A text that does not parse leaves the amount at 0. Amounts entered in the secondary
        /// currency are divided by the rate, so Amount is always stored in the primary currency. If
        /// the rate is 0 the division throws, and the catch sets the amount to 0.
        /// </summary>
        private void UpdatePaymentRecord()
        {

            try
            {
                decimal amount = default(decimal);
                decimal.TryParse(txtAmount.Text, out amount);

                if (BranchSettings.SecondaryCurrency.Length > 0 && FindViewById<RadioButton>(Resource.Id.optSecondaryCurrency).Checked)
                {
                    amount = Math.Round(amount / BranchSettings.ExchangeRate, BranchSettings.TotalsDecimals, MidpointRounding.AwayFromZero);
                }

                QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount = amount;
            }
            catch(Exception ex)
            {
                logging.Error(LoggingType.Debugging,"Error getting payment amount in UpdatePaymentRecord [SelectedItemPosition = " + spnPaymentType.SelectedItemPosition + ", PaymentType count = " + this.paymentTypeAdapter.Count +"]",ex);

                // The bounds check keeps this recovery from indexing past Payments.
                if(currentPaymentNumber > -1 && currentPaymentNumber < QuickEntryInvoice.Instance.CustomerInvoice.Payments.Count)
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount = 0;
                }
                else
                {
                    logging.Debug(LoggingType.Debugging, "Error: Invalid Payment Number(1) in UpdatePaymentRecord [SelectedItemPosition = " + spnPaymentType.SelectedItemPosition + ", currentPaymentNumber = " + this.currentPaymentNumber + "]");
                }
            }
            try
            {
                // The row is updated only when the type spinner holds a valid adapter position;
                // otherwise the position is logged.
                if (spnPaymentType.SelectedItemPosition > -1 && spnPaymentType.SelectedItemPosition < this.paymentTypeAdapter.Count)
                {
                    // A zero-amount row does not take the CreditCard type, so it keeps its
                    // previous type until an amount exists.
                    if (!(paymentTypeAdapter[spnPaymentType.SelectedItemPosition].Type == PaymentType.CreditCard && QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount == 0))
                    {
                        QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Type = paymentTypeAdapter[spnPaymentType.SelectedItemPosition].Type;
                    }

                    QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].COD = optCOD.Checked;
                    QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].CheckNumber = (btnCheckNumber.Text == checkNumberString ? "" : btnCheckNumber.Text);

                    // The first non-zero save stamps the row with the current stop's route and
                    // scheduled stop (0 when there is none). Later saves keep that stamp, and a
                    // zero amount clears it.
                    if (QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount != 0)
                    {
                        if(string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].RouteId))
                        {
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].RouteId = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.RouteId;
                            QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].ScheduledStopID = (QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop == null ? 0 : QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.ScheduledStop.ID);
                        }
                        
                    }
                    else
                    {
                        QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].RouteId = "";
                        QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].ScheduledStopID = 0;
                    }
                }
                else
                {
                    logging.Debug(LoggingType.Debugging,"Error: Invalid Payment Type Selected in UpdatePaymentRecord [SelectedItemPosition = " + spnPaymentType.SelectedItemPosition + ", currentPaymentNumber = " + this.currentPaymentNumber + "]");
                }
            }
            catch (Exception ex)
            {
                logging.Error(LoggingType.Debugging, "Error getting payment amount in UpdatePaymentRecord", ex);

                if (currentPaymentNumber > -1 && currentPaymentNumber < QuickEntryInvoice.Instance.CustomerInvoice.Payments.Count)
                {
                    QuickEntryInvoice.Instance.CustomerInvoice.Payments[currentPaymentNumber].Amount = 0;
                }
                else
                {                    
                    logging.Debug(LoggingType.Debugging, "Error: Invalid Payment Number(2) in UpdatePaymentRecord [SelectedItemPosition = " + spnPaymentType.SelectedItemPosition + ", currentPaymentNumber = " + this.currentPaymentNumber + "]");
                }
            }

        }

        /// <summary>
        /// View references bound in PaymentStartup; every handler relies on them, so PaymentStartup
        /// must run first.
        /// </summary>
        TextView txtAccountBalance;
        TextView txtInvoiceAmount;
        EditText txtAmount;
        Spinner spnPaymentNumber;
        Spinner spnPaymentType;
        RadioButton optROA;
        RadioButton optCOD;
        Button btnCheckNumber;
        ImageButton btnChange;
        decimal invoiceTotal;
        /// <summary>
        /// True until spnPaymentNumber_ItemSelected skips its first event while forcing payment.
        /// </summary>
        bool spnPaymentNumberLoading = true;
        /// <summary>
        /// Index into CustomerInvoice.Payments for the row currently shown. It changes only in
        /// GetPaymentRecord, and the other methods read it.
        /// </summary>
        int currentPaymentNumber = 0;

        PaymentTypeAdapter paymentTypeAdapter;

        /// <summary>
        /// Holds the placeholder caption compared against btnCheckNumber.Text to tell "no number
        /// entered" from a real number.
        /// </summary>
        private string checkNumberString = "";
        /// <summary>
        /// Cleared after the user confirms a monthly card; it stays false for the life of this
        /// activity.
        /// </summary>
        private bool promptForMonthlyCreditCard = true;

        /// <summary>
        /// These three values are parsed from the card authorization result and added together to
        /// give the payment amount. feeAmount also decides whether a fee line is added.
        /// </summary>
        private decimal paymentAmount;
        private decimal feeAmount;
        private decimal feeAmountTax;
        /// <summary>
        /// Set by GetPaymentRecord and cleared by the next check, money order or debit card
        /// selection.
        /// </summary>
        private bool ignoreCheckNumberPopup;
    }


}
