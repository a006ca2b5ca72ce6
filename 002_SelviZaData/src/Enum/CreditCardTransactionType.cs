/*
 * Credit card transaction kinds: Vault is 0 and Payment is 1.
 */
namespace SelviZa.Data.Enum
{
    public enum CreditCardTransactionType
    {
        Vault = 0,
        Payment,
    }
}
