/*
 * Lets the driver enter the next delivery date for the current invoice's primary stop, prefilled
 * from the stop's stored date or tomorrow. The keyboard action and Continue both run Save, which
 * parses in the device culture, rejects today or earlier with a dialog, and otherwise writes the
 * date to the stop and the invoice header before returning Ok. Back asks to confirm and then
 * returns Ok without touching either date.
 */
using System;
using System.Globalization;
using Android.App;
using Android.OS;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.Utilities;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The date the customer of a skipped stop wants the next delivery; it must be after today.
    /// It becomes the stop's next delivery date (printed on the receipt) and the invoice's order
    /// date. Leaving without a date asks first, and then goes on without one.
    /// </summary>
    [Activity(Label = "@string/InputNextDeliveryDateActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.InputNextDeliveryDateActivity)]
    public class InputNextDeliveryDateActivity : SelviZaActivity
    {
        EditText txtDate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.InputDate);

            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            FindViewById<TextView>(Resource.Id.lblDate).Text = GetString(Resource.String.EnterNextDeliveryDate);
            txtDate = FindViewById<EditText>(Resource.Id.txtDate);
            // With no stored date the field starts at today plus one day, the earliest value Save
            // accepts.
            DateTime start = invoice.PrimaryStop.CustomerStop.NextDeliveryDate ?? DateHelper.CurrentTime.Date.AddDays(1);
            txtDate.Text = start.ToShortDateString();
            // Any editor action runs Save, not only Done.
            txtDate.EditorAction += (sender, e) => Save();
            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) => Save();
        }

        void Save()
        {
            DateTime date;
            // Both sides are cut to their date part, so today itself is rejected and tomorrow is
            // the first valid day.
            if (!DateTime.TryParse(txtDate.Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) || date.Date <= DateHelper.CurrentTime.Date)
            {
                new AlertDialog.Builder(this).SetMessage(Resource.String.InvalidNextDeliveryDate).SetPositiveButton(Resource.String.btnOk, (s, a) => { }).Create().Show();
                return;
            }
            var invoice = QuickEntryInvoice.Instance.CustomerInvoice;
            // Only the date part is stored, with no time of day.
            invoice.PrimaryStop.CustomerStop.NextDeliveryDate = date.Date;
            invoice.Header.OrderDate = date.Date;
            SetResult(Result.Ok);
            Finish();
        }

        public override void OnBackPressed()
        {
            // Yes also returns Ok, so the caller cannot tell this from a saved date by the result
            // code; the stored dates stay as they were.
            new AlertDialog.Builder(this)
                .SetMessage(Resource.String.ContinueWithoutSettingDeliveryDatePrompt)
                .SetPositiveButton(Resource.String.ButtonYes, (s, a) => { SetResult(Result.Ok); Finish(); })
                .SetNegativeButton(Resource.String.ButtonNo, (s, a) => { })
                .Create().Show();
        }
    }
}
