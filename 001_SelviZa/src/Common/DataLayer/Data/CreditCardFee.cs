/*
 * Holds a stored card fee and turns it into display text or into a charge for a given amount. A
 * fee is either a percentage of the charge, with an optional minimum, or a flat amount, and a
 * separate decline fee can be shown alongside it. The charge path works out the fee first and then
 * taxes that amount against the current invoice stop and the product linked to the fee.
 */
using System.Linq;
using System.Text;
using SQLite;
using Android.App;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;

namespace SelviZa.Common.DataLayer.Data
{
    public class CreditCardFee : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal FeeRate { get; set; }
        public bool FeePercent { get; set; }
        public decimal MinimumFee { get; set; }
        public long ProductID { get; set; }
        public decimal DeclineFee { get; set; }

        public string GetFeeAmountString(Activity activity)
        {
            StringBuilder buffer = new StringBuilder();
            if (FeePercent)
            {
                // FeeRate holds a whole percent, so dividing by 100 lets the P2 format show a rate
                // of 2.5 as 2.50 percent.
                buffer.Append(string.Format("{0:P2}", FeeRate / 100));

                if (MinimumFee > 0)
                {
                    buffer.Append(" ");
                    buffer.Append(string.Format(activity.GetString(Resource.String.ATM_FEE_MINIMUM), MinimumFee));
                }
            }
            else
            {
                buffer.Append(string.Format("{0:C2}", FeeRate));
            }

            if (DeclineFee > 0)
            {
                buffer.Append(" ");
                buffer.Append(string.Format(activity.GetString(Resource.String.CREDIT_CARD_DECLINE_FEE), DeclineFee));
            }
            return buffer.ToString();
        }

        internal CreditCardFeeCharge GetFeeAmount(decimal charge)
        {
            CreditCardFeeCharge fee = new CreditCardFeeCharge();

            // Example: a 200.00 charge at FeeRate 3 gives 6.00, and with MinimumFee 8 the fee
            // becomes 8.00; a flat fee uses FeeRate as the amount and ignores the charge.
            fee.Amount = FeePercent ? System.Math.Max(MinimumFee, System.Math.Round(charge * (FeeRate / 100), 2, System.MidpointRounding.AwayFromZero)) : FeeRate;
            // Tax is computed on the fee amount alone and rounded to cents away from zero, so a
            // midpoint such as 0.125 becomes 0.13.
            fee.SalesTax = System.Math.Round(SelviZa.BusinessLayer.SalesTax.Calculate(QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop, Product.Get(this.ProductID), fee.Amount, true), 2, System.MidpointRounding.AwayFromZero);

            return fee;
        }

        /// <summary>
        /// Gives null when no fee row has that code; if several match, the first row returned is
        /// used.
        /// </summary>
        internal static long? GetId(string creditCardServiceFee)
        {
            return DataAccess.Database.Table<CreditCardFee>().FirstOrDefault(d => d.Code == creditCardServiceFee)?.ID;
        }

        internal class CreditCardFeeCharge
        {
            internal decimal Amount { get; set; }
            internal decimal SalesTax { get; set; }
        }
    }
}
