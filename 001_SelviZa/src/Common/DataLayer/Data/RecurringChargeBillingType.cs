using SelviZa.Data;
using SelviZa.Data.Interface;
using SelviZa.BusinessLayer;
using SelviZa.Data.Objects;
using SelviZa.Data.Objects.Collection;
using SelviZa.Data.Utility.Base;

namespace SelviZa.Common.DataLayer.Data
{
    public enum RecurringChargeBillingType
    {
        Monthly = 0,
        EveryDelivery = 1,
    }
}
