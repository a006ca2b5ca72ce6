/*
 * Says whether instructions are for the driver (0) or the site (1).
 */
namespace SelviZa.Data.Enum
{
    public enum DriverInstructionsType
    {
        Driver = 0,
        Site = 1,
    }
}
