/*
 * Bin fill levels from Empty (1) to Full (5); 0 means not set.
 */
namespace SelviZa.Data.Enum
{
    public enum BinLevel
    {
        Full = 5,
        ThreeQuarter = 4,
        Half = 3,
        OneQuarter = 2,
        Empty = 1,
        NotSet = 0
    }
}
