using System;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Metadata placed on card types: card name, length of valid card numbers, CVV length and
    /// identifier prefixes.
    /// </summary>
    public class CreditCardTypeAttribute : Attribute
    {
        #region Public Members

        public string Description { get; private set; } = "";
        public string[] Identifiers { get; private set; } = new string[0];
        public int CardNumberLength { get; private set; } = 16;
        public int CVVLength { get; private set; } = 3;
        /// <param name="description">Name of the credit card type</param>
        /// <param name="identifiers">BIN number</param>
        /// <param name="cardNumberLength">Length of valid card numbers assigned by this issuer</param>
        /// <param name="cvvLength">Length of CVV code assigned by this issuer</param>
        public CreditCardTypeAttribute(string description, int cardNumberLength, int cvvLength, params string[] identifiers)
        {
            Description = description;
            // The params array is stored as passed; with no identifiers it is an empty array,
            // never null.
            Identifiers = identifiers;
            CardNumberLength = cardNumberLength;
            CVVLength = cvvLength;
        }
        #endregion Public Members
    }
}
