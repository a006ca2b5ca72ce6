// Stand-in for the camera that card.io reads a card with (not served for this host): the host holds a card in view.
namespace Android.Host
{
    public static class CardCamera
    {
        /// <summary>The card the camera sees (number, expiry, CVV, holder's name); null when none.</summary>
        public static Card.IO.CreditCard Card;
    }
}
