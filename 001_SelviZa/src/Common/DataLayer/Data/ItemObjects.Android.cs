/*
 * Enums for load order kind, load receipt and order invoice status.
 */
using Android.Database;

namespace SelviZa.Common.DataLayer.Data
{
    public enum LoadOrderType
    {
        Product = 0,
        EquipmentParts = 1,
    }
    
    public enum LoadReceivedType
    {
        No = 0,
        Full = 1,
        Partial = 2,
        /// <summary>
        /// These three are aliases of No, Full and Partial, with values 0 to 2.
        /// </summary>
        NothingReceived = No,
        AllReceived = Full,
        PartiallyReceived = Partial,
    }

    public enum OrderInvoiceStatus
    {
        Completed = 0,
        InProgress = 1,
        Canceled = 2,
    }
}
