/*
 * Marks whether a batch unload goes to inventory (0) or damaged (1).
 */
namespace SelviZa.Data.Enum
{
    public enum BatchUnloadType
    {
        Inventory = 0,
        Damaged = 1
    }
}
