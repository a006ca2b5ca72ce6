// Stand-in for card.io's CreditCard (not served for this host): the card read by CardIOActivity.
using System;
using Android.OS;

namespace Card.IO
{
    public class CreditCard : Java.Lang.Object, IParcelable
    {
        public string CardNumber { get; set; }
        public int ExpiryMonth { get; set; }
        public int ExpiryYear { get; set; }
        public string Cvv { get; set; }
        public string CardholderName { get; set; }

        /// <summary>A month of the year, not yet past.</summary>
        public bool IsExpiryValid
        {
            get { return ExpiryMonth >= 1 && ExpiryMonth <= 12 && ExpiryYear * 12 + ExpiryMonth >= DateTime.Now.Year * 12 + DateTime.Now.Month; }
        }
    }
}
