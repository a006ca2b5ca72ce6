/*
 * Payment methods, with None at 0, and three ways a credit card charge is processed.
 */
using SelviZa.Data.Enum;

namespace SelviZa.Common.DataLayer.Data
{
    public enum PaymentType
    {
        None = 0,
        Cash = 1,
        Check = 2,
        CreditCard = 3,
        Coupon = 4,
        MoneyOrder = 5,
        DebitCard = 6,
        BankTransfer = 7,
        Barter = 8,
        DirectDeposit = 9,
    }

    public enum CreditCardProcessType
    {
        /// <summary>
        /// PaymentWithVaultPayId is 0, so an unset process type selects it.
        /// </summary>
        PaymentWithVaultPayId = 0,
        VaultAndPayment = 1,
        PaymentOnly = 2,
    }
}
