/*
 * Fills four text boxes and a country spinner from the incoming extras. On Continue it returns the
 * trimmed values under the same extra names. The country extra is matched to a spinner position
 * through CountryAdapter, and the chosen position's Country is returned. Nothing is returned
 * unless the address and postal code hold non-blank text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SelviZa.Adapter;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The billing address of a card charged now. Takes and returns "Address", "City", "State",
    /// "ZIP" and "Country" (a two-letter code); the address and the postal code are required.
    /// </summary>
    [Activity(Label = "@string/PaymentCreditCardAdd2Activity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.PaymentCreditCardAdd2Activity)]
    public class PaymentCreditCardAdd2Activity : SelviZaActivity
    {
        EditText txtAddress, txtCity, txtState, txtZIP;
        Spinner spnCountry;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PaymentCreditCardAdd2);

            txtAddress = FindViewById<EditText>(Resource.Id.txtAddress);
            txtCity = FindViewById<EditText>(Resource.Id.txtCity);
            txtState = FindViewById<EditText>(Resource.Id.txtState);
            txtZIP = FindViewById<EditText>(Resource.Id.txtZIP);
            spnCountry = FindViewById<Spinner>(Resource.Id.spnCountry);
            txtAddress.Text = Intent.GetStringExtra("Address");
            txtCity.Text = Intent.GetStringExtra("City");
            txtState.Text = Intent.GetStringExtra("State");
            txtZIP.Text = Intent.GetStringExtra("ZIP");
            var countries = new CountryAdapter(this);
            spnCountry.Adapter = countries;
            // A null extra is matched as an empty string, and a negative position falls back to
            // the first entry.
            spnCountry.SetSelection(System.Math.Max(0, countries.GetItemPositiion(Intent.GetStringExtra("Country") ?? "")));

            FindViewById<ImageButton>(Resource.Id.btnContinue).Click += (sender, e) =>
            {
                // Whitespace-only input counts as missing; city and state may be left empty.
                if (string.IsNullOrWhiteSpace(txtAddress.Text) || string.IsNullOrWhiteSpace(txtZIP.Text))
                {
                    new AlertDialog.Builder(this).SetMessage(Resource.String.PleaseEnterAValidBillingAddressAndOostalCode).SetPositiveButton(Resource.String.btnOk, (s, a) => { }).Create().Show();
                    return;
                }
                var result = new Intent();
                result.PutExtra("Address", txtAddress.Text.Trim());
                result.PutExtra("City", txtCity.Text.Trim());
                result.PutExtra("State", txtState.Text.Trim());
                result.PutExtra("ZIP", txtZIP.Text.Trim());
                // A negative selected position, meaning nothing is selected, returns an empty
                // country.
                result.PutExtra("Country", spnCountry.SelectedItemPosition < 0 ? "" : countries[spnCountry.SelectedItemPosition].Country);
                SetResult(Result.Ok, result);
                Finish();
            };
        }
    }
}
