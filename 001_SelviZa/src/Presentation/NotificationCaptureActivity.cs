/*
 * Fills four text boxes and two pairs of ticks from the invoice's saved notification, or without
 * one from the customer and stop details. On save it validates the entries and writes them onto a
 * notification kept on the invoice. The screen has one tick per party and option, while the
 * notification keeps separate e-mail and fax flags. Loading ORs each pair into one tick, and
 * saving splits the tick back onto whichever fields are non-empty. Nothing is written unless every
 * filled entry passes its check.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Presentation
{
    /// <summary>
    /// Where the invoice is sent: billing and route e-mail addresses and fax numbers, each party
    /// with "always" (from now on) and "send now" (this invoice) ticks, which apply to the
    /// addresses and numbers given for that party. Saving keeps them as the invoice's
    /// notification, saved with it.
    /// </summary>
    [Activity(Label = "@string/NotificationCaptureActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.NotificationCaptureActivity)]
    public class NotificationCaptureActivity : SelviZaActivity
    {
        EditText txtBillingEmail, txtBillingFax, txtRouteEmail, txtRouteFax;
        CheckBox chkBillingAlways, chkBillingSendNow, chkRouteAlways, chkRouteSendNow;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NotificationCapture);

            txtBillingEmail = FindViewById<EditText>(Resource.Id.txtBillingEmail);
            txtBillingFax = FindViewById<EditText>(Resource.Id.txtBillingFax);
            chkBillingAlways = FindViewById<CheckBox>(Resource.Id.chkBillingAlways);
            chkBillingSendNow = FindViewById<CheckBox>(Resource.Id.chkBillingSendNow);
            txtRouteEmail = FindViewById<EditText>(Resource.Id.txtRouteEmail);
            txtRouteFax = FindViewById<EditText>(Resource.Id.txtRouteFax);
            chkRouteAlways = FindViewById<CheckBox>(Resource.Id.chkRouteAlways);
            chkRouteSendNow = FindViewById<CheckBox>(Resource.Id.chkRouteSendNow);

            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            var stop = invoice.CurrentStop.CustomerStop;
            var notification = invoice.Notification;
            // Each box falls back on its own: a notification whose BillingEmail is null still
            // takes the customer's address, while an empty string stops the fallback.
            txtBillingEmail.Text = notification?.BillingEmail ?? invoice.Customer.EmailAddress ?? "";
            txtBillingFax.Text = notification?.BillingFax ?? invoice.Customer.FaxNumber ?? "";
            txtRouteEmail.Text = notification?.RouteEmail ?? stop.EmailAddress ?? "";
            txtRouteFax.Text = notification?.RouteFax ?? stop.FaxNumber ?? "";
            // Without a saved notification, the always ticks come from the stop's standing
            // settings and the send-now ticks start clear.
            chkBillingAlways.Checked = notification != null ? notification.BillingEmailAlways || notification.BillingFaxAlways : stop.NotificationAlwaysBillingEmail || stop.NotificationAlwaysBillingFax;
            chkRouteAlways.Checked = notification != null ? notification.RouteEmailAlways || notification.RouteFaxAlways : stop.NotificationAlwaysRouteEmail || stop.NotificationAlwaysRouteFax;
            chkBillingSendNow.Checked = notification != null && (notification.BillingEmailSendNow || notification.BillingFaxSendNow);
            chkRouteSendNow.Checked = notification != null && (notification.RouteEmailSendNow || notification.RouteFaxSendNow);

            FindViewById<ImageButton>(Resource.Id.btnSave).Click += btnSave_Click;
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            foreach (var email in new[] { txtBillingEmail, txtRouteEmail })
                if (email.Text.Trim().Length > 0 && !Regex.IsMatch(email.Text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                {
                    Refuse(Resource.String.InvalidEmailFixOrClear);
                    return;
                }
            foreach (var fax in new[] { txtBillingFax, txtRouteFax })
                if (fax.Text.Trim().Length > 0 && fax.Text.Count(char.IsDigit) < 10)
                {
                    Refuse(Resource.String.FaxNumberMustBeAtLeast10Digits);
                    return;
                }

            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            // Reuses any existing notification object, so fields other than these twelve keep
            // their values.
            var n = invoice.Notification ?? new TransactionNotification();
            n.BillingEmail = txtBillingEmail.Text.Trim();
            n.BillingFax = txtBillingFax.Text.Trim();
            n.RouteEmail = txtRouteEmail.Text.Trim();
            n.RouteFax = txtRouteFax.Text.Trim();
            // A tick sets only the flags whose value is non-empty. Ticking always with only a fax
            // number sets BillingFaxAlways and leaves BillingEmailAlways false.
            n.BillingEmailAlways = chkBillingAlways.Checked && n.BillingEmail.Length > 0;
            n.BillingFaxAlways = chkBillingAlways.Checked && n.BillingFax.Length > 0;
            n.BillingEmailSendNow = chkBillingSendNow.Checked && n.BillingEmail.Length > 0;
            n.BillingFaxSendNow = chkBillingSendNow.Checked && n.BillingFax.Length > 0;
            n.RouteEmailAlways = chkRouteAlways.Checked && n.RouteEmail.Length > 0;
            n.RouteFaxAlways = chkRouteAlways.Checked && n.RouteFax.Length > 0;
            n.RouteEmailSendNow = chkRouteSendNow.Checked && n.RouteEmail.Length > 0;
            n.RouteFaxSendNow = chkRouteSendNow.Checked && n.RouteFax.Length > 0;
            invoice.Notification = n;
            SetResult(Result.Ok);
            Finish();
        }

        /// <summary>
        /// The empty Ok handler only closes the dialog, leaving the screen open for corrections.
        /// </summary>
        void Refuse(int message)
        {
            new AlertDialog.Builder(this).SetMessage(message).SetPositiveButton(Resource.String.btnOk, (s, a) => { }).Create().Show();
        }
    }
}
