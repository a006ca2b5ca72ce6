using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Presentation
{
    /// <summary>How the card of an authorization is given: its number, or its key on file.</summary>
    public enum TransactionTypes
    {
        OneTimeCredit,
        VaultedCredit,
    }

    /// <summary>
    /// Sends the charge of the "PaymentAmount" extra to the card gateway, for the card in the
    /// extras ("CardNumber", "ExpMonth", "ExpYear", "CardCVV", "ZIP"...) or the card on file of
    /// "PaymentKey", and waits for its answer. The answer is left on QuickEntryInvoice.CreditCard
    /// (Authorized, ApprovalCode, ResponseCode, Message...) and an approved charge is recorded as
    /// a TransactionCreditCard of the invoice; either way the screen ends Ok, and the payment
    /// screen tells the driver the outcome.
    /// </summary>
    [Activity(Label = "@string/PaymentCreditCardAuthorizationActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.PaymentCreditCardAuthorizationActivity)]
    public class PaymentCreditCardAuthorizationActivity : SelviZaActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PaymentCreditCardAuthorization);

            var type = (TransactionTypes)Intent.GetIntExtra("Type", (int)TransactionTypes.OneTimeCredit);
            string number = Intent.GetStringExtra("CardNumber") ?? "";
            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            var charge = new CardGateway.Charge
            {
                Amount = Intent.GetStringExtra("PaymentAmount").ToDecimal(),
                CardNumber = number,
                Cardholder = Intent.GetStringExtra("Cardholder") ?? "",
                Cvv = Intent.GetStringExtra("CardCVV") ?? "",
                ExpMonth = (int)(Intent.GetStringExtra("ExpMonth") ?? "").ToDecimal(),
                ExpYear = (int)(Intent.GetStringExtra("ExpYear") ?? "").ToDecimal(),
                Zip = Intent.GetStringExtra("ZIP") ?? "",
                PaymentKey = type == TransactionTypes.VaultedCredit ? Intent.GetStringExtra("PaymentKey") ?? "" : "",
                OrderId = invoice.Header.GUID.ToString("N"),
            };

            FindViewById<TextView>(Resource.Id.lblCardHolder).Text = charge.Cardholder;
            FindViewById<TextView>(Resource.Id.lblCardNumber).Text = number.Length > 4 ? new string('*', number.Length - 4) + number.Substring(number.Length - 4) : charge.PaymentKey;
            FindViewById<TextView>(Resource.Id.lblChargeTotalValue).Text = charge.Amount.ToTotalString();
            var lblWaitMessage = FindViewById<TextView>(Resource.Id.lblWaitMessage);
            lblWaitMessage.Text = GetString(Resource.String.WaitingForCreditCardAuthorization);

            CardGateway.Reply reply = null;
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => reply = CardGateway.Gateway.Authorize(charge);
            worker.RunWorkerCompleted += (sender, e) =>
            {
                var card = QuickEntryInvoice.Instance.CreditCard;
                if (e.Error != null)
                    reply = new CardGateway.Reply { ResponseCode = "~", Message = e.Error.Message };
                card.Authorized = reply.Approved;
                card.ApprovalCode = reply.ApprovalCode;
                card.TransactionID = reply.TransactionId;
                card.OrderId = reply.OrderId;
                card.ResponseCode = reply.ResponseCode;
                card.Message = reply.Message;
                if (reply.Approved)
                {
                    card.PaymentKey = reply.PaymentKey;
                    var record = new TransactionCreditCard
                    {
                        Type = CreditCardTransactionType.Payment,
                        Amount = charge.Amount,
                        ApprovalCode = reply.ApprovalCode,
                        TransactionId = reply.TransactionId,
                        OrderId = reply.OrderId,
                        ResponseCode = reply.ResponseCode,
                        ResponseText = reply.Message,
                        Signature = card.Signature,
                        AccountNumber = invoice.CurrentStop.CustomerStop.AccountNumber,
                        RouteId = invoice.CurrentStop.CustomerStop.RouteId,
                        PaymentKey = reply.PaymentKey,
                        TransactionInvoiceHeaderGUID = invoice.Header.GUID,
                    };
                    TransactionDatabase.Insert(record);
                    invoice.CreditCards.Add(record);
                }
                lblWaitMessage.Text = GetString(reply.Approved ? Resource.String.CreditCardApproved : Resource.String.CreditCardDeclined);
                SetResult(Result.Ok);
                Finish();
            };
            worker.RunWorkerAsync();
        }

        /// <summary>Once sent, a charge is not abandoned: back waits for the gateway's answer.</summary>
        public override void OnBackPressed() { }
    }
}
