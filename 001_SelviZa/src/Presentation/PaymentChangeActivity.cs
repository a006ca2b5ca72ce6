using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Change for a cash payment: the "PaymentAmount" extra is the cash handed over, the amount due
    /// is the invoice total less the other payments, and Continue returns the difference as
    /// "ChangeAmount".
    /// </summary>
    [Activity(Label = "@string/PaymentChangeActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.PaymentChangeActivity)]
    public class PaymentChangeActivity : SelviZaActivity
    {
        decimal change;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PaymentChange);

            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            decimal received = Intent.GetStringExtra("PaymentAmount").ToDecimal();
            // The caller stored the received amount on its payment row first, so the other rows
            // are the payments total less it.
            decimal due = invoice.InvoiceTotal - (invoice.Payments.Sum(p => p.Amount) - received);
            change = Math.Max(0, received - Math.Max(0, due));

            FindViewById<TextView>(Resource.Id.lblCashReceived).Text = string.Format(GetString(Resource.String.EnterAmountReceived), received.ToTotalString());
            FindViewById<TextView>(Resource.Id.lblInvoiceAmount).Text = string.Format(GetString(Resource.String.Value_InvoiceAmount), Math.Max(0, due).ToTotalString());
            FindViewById<TextView>(Resource.Id.lblChange).Text = string.Format(GetString(Resource.String.Value_Change), change.ToTotalString());
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) =>
            {
                var result = new Intent();
                result.PutExtra("ChangeAmount", change.ToString());
                SetResult(Result.Ok, result);
                Finish();
            };
        }
    }
}
