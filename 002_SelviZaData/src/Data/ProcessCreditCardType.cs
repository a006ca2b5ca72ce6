/*
 * Three credit card processing modes with fixed values 0, 1 and 2.
 */
namespace SelviZa.Data.Data
{
    public enum ProcessCreditCardType
    {
        VaultCharge = 0,
        VautAdd = 1,
        NonVaultCharge = 2,
    }
}
