/*
 * Sediment and water color grades from ClearTier1 (0) up to Tier5 (4).
 */
namespace SelviZa.Data.Enum
{
    public enum SedimentAndWaterColor
    {
        ClearTier1 = 0,
        Tier2 = 1,
        Tier3 = 2,
        Tier4 = 3,
        Tier5 = 4
    }
}
