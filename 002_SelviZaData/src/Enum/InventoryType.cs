/*
 * Inventory operation kinds, numbered 0 to 4 in declaration order.
 */
namespace SelviZa.Data.Enum
{
    public enum InventoryType
    {
        TakeInventory = 0,
        Receive,
        Transfer,
        TransferVia,
        Destroy
    }
}
