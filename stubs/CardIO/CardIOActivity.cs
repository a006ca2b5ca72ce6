// Stand-in for card.io's CardIOActivity (not served for this host): reads the card the host's camera sees
// (Android.Host.CardCamera.Card) and returns it in the result extras, with the expiry, CVV and holder's name
// only when the caller asked for them; no card in view is a scan the user cancelled.
using Android.App;
using Android.Content;
using Android.OS;

namespace Card.IO
{
    public class CardIOActivity : Activity
    {
        public const string ExtraRequireExpiry = "CardIO.RequireExpiry";
        public const string ExtraRequireCvv = "CardIO.RequireCvv";
        public const string ExtraRequirePostalCode = "CardIO.RequirePostalCode";
        public const string ExtraRequireCardholderName = "CardIO.RequireCardholderName";
        public const string ExtraUseCardioLogo = "CardIO.UseCardioLogo";
        public const string ExtraScanResult = "CardIO.ScanResult";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            CreditCard seen = Android.Host.CardCamera.Card;
            if (seen == null)
                SetResult(Result.Canceled);
            else
            {
                var card = new CreditCard { CardNumber = seen.CardNumber };
                if (Intent.GetBooleanExtra(ExtraRequireExpiry, false)) { card.ExpiryMonth = seen.ExpiryMonth; card.ExpiryYear = seen.ExpiryYear; }
                if (Intent.GetBooleanExtra(ExtraRequireCvv, false)) card.Cvv = seen.Cvv;
                if (Intent.GetBooleanExtra(ExtraRequireCardholderName, false)) card.CardholderName = seen.CardholderName;
                SetResult(Result.Ok, new Intent().PutExtra(ExtraScanResult, card));
            }
            Finish();
        }
    }
}
