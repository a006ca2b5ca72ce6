/*
 * Equipment load states numbered 0 to 12 with 9 unused; INSTALLED and StillNeedToUnload are second
 * names.
 */
namespace SelviZa.Data.Enum
{
    public enum EquipmentLoadStatus
    {
        OnTruck = 0,
        Installed,
        Uninstalled,
        Unload,
        INSTALLED = Installed,
        StillNeedToUnload = OnTruck,
        /// <summary>
        /// The explicit 4 is needed: after StillNeedToUnload (0), the next value would be 1, the
        /// same as Installed.
        /// </summary>
        DeletedFromRadio = 4,
        Dirty,
        LoadedForRoute,
        NONE,
        New,
        Verified = 10,
        Support,
        Removal,
    }
}
