/*
 * Sediment and water clarity grades from Clear (0) to CantSeeThru (2).
 */
namespace SelviZa.Data.Enum
{
    public enum SedimentAndWaterClarity
    {
        Clear = 0,
        Cloudy = 1,
        CantSeeThru = 2
    }
}
