/*
 * Kinds of records a reconciliation covers, starting at Invoices 0.
 */
namespace SelviZa.Presentation
{
    public enum ReconciliationType
    {
        Invoices = 0,
        FutureOrders = 1,
        CustomerOrders = 2,
    }
}
