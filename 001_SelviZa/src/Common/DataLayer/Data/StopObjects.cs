/*
 * Whether an address serves delivery, billing or both, and how contract gallons are set, starting
 * at 1.
 */
using SelviZa.BusinessLayer;
using SelviZa.Data;
using SelviZa.Data.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public enum AddressType
    {
        DeliveryOnly = 0,
        DeliveryAndBilling = 1,
        BillingOnly = 2,
    }

    public enum ContractGallonsType
    {
        Contracted = 1,
        Estimated = 2,
        CustomerMaxPrice = 3
    }
}
