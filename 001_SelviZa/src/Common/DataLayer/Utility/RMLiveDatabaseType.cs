/*
 * Picks the invoice or inventory database; values are implicit, 0 and 1.
 */
namespace SelviZa.Common.DataLayer.Utility
{
    public enum RMLiveDatabaseType
    {
        Invoice,
        Inventory,
    }
}
