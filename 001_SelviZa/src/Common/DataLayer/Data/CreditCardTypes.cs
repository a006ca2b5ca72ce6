/*
 * Flag set of accepted credit card brands, each carrying an attribute with its display name and
 * further card data.
 */
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data;
using SelviZa.Data.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    [System.Flags]
    public enum CreditCardTypes
    {
        None = 0x0,

        [CreditCardType("Visa", 16, 3, "4")]
        Visa = 0x1,

        [CreditCardType("Master Card", 16, 3, "5")]
        MasterCard = 0x2,

        [CreditCardType("American Express", 15, 4, "37", "34")]
        AmericanExpress = 0x4,

        [CreditCardType("Discover", 16, 3, "6")]
        Discover = 0x8,

        [CreditCardType("Diner's Club/Carte Blanche", 16, 3, "38")]
        DinersClub = 0x10,

        /// <summary>
        /// Invalid shares the value 0 with None, so the two cannot be told apart; each brand is one
        /// bit, so Visa with MasterCard is 0x3.
        /// </summary>
        Invalid = None
    }
}
