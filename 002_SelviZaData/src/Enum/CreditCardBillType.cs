/*
 * Credit card billing schedules numbered from 1, so the default value 0 matches no member;
 * Description supplies display text.
 */
using System.ComponentModel;

namespace SelviZa.Data.Enum
{
    public enum CreditCardBillType
    {
        [Description("One Time")]
        OneTime = 1,
        [Description("Monthly")]
        Monthly,
        [Description("By Group")]
        ByGroup,
        [Description("Right After Delivery")]
        RightAfterDelivery,
    }
}
