/*
 * Meaning of a third coordinate value: none, level, altitude, elevation, reserved or custom.
 */
namespace MangoMappingCommon.Utility
{
    public enum ThirdDimension
    {
        Absent = 0,
        Level = 1,
        Altitude = 2,
        Elevation = 3,
        Reserved1 = 4,
        Reserved2 = 5,
        Custom1 = 6,
        Custom2 = 7,
    }
}
