/*
 * Billing cadence of a recurring charge: monthly or on each delivery.
 */
using SelviZa.Data;
using SelviZa.Data.Interface;
using SelviZa.BusinessLayer;

namespace SelviZa.Common.DataLayer.Data
{
    public enum RecurringChargeBillingType
    {
        Monthly = 0,
        EveryDelivery = 1,
    }
}
