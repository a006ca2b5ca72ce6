/*
 * Tells whether CostPlusAmount is read as a percentage or an amount.
 */
namespace SelviZa.Data.Enum
{
    public enum CostPlusType
    {
        Percentage = 0,
        Amount = 1
    }
}
