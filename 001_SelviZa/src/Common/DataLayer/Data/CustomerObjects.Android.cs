/*
 * Enums and one interface for customer and stop settings: ETA input, holiday and weekend behavior,
 * water regeneration basis, no-drive warnings, industry type and multi-stop transactions.
 */
using Android.Database;
using SelviZa.BusinessLayer;
using SelviZa.Data;
using SelviZa.Data.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public enum ETAInputType
    {
        None = 0,
        Prompt = 1,
        Required = 2,
    }
}

#region Shared
namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// Starts at 1, so a zero-valued field matches no member.
    /// </summary>
    public enum HolidayBehavior
    {
        Skip = 1,
        Slide = 2,
        Ignore = 3,
    }

    public enum WeekendBehavior
    {
        None = 0,
        Saturday = 1,
        Sunday = 2,
        /// <summary>
        /// Both is 3, the sum of Saturday and Sunday, though the enum is not marked Flags.
        /// </summary>
        Both = 3,
    }

    public enum WaterRegeneration
    {
        Gallons = 1,
        Days = 2,
    }

    public enum NoDriveWarning
    {
        No = 0,
        Warn = 1,
        Block = 2,
    }

    /// <summary>
    /// Adds a route ID and a scheduled stop ID to the ID every IData object has.
    /// </summary>
    public interface ITransactionMultiStop : SelviZa.BusinessLayer.Interface.IData
    {
        string RouteId { get; set; }
        long ScheduledStopID { get; set; }
    }

    public enum IndustryType
    {
        BottledWater = 0,
        Coffee = 1,
        Dairy = 2,
        DumpsterService = 3,
        General = 4,
        Grocery = 5,
        Ice = 6,
        IceCream = 7,
        Linen = 8,
        OilRecycling = 9,
        PaperShredding = 10,
        PortableToilets = 11,
        Propane = 12,
        RecyclingPickup = 13,
        WaterTreatment = 14,
        WholesaleFlowers = 15,
    }

    #endregion Shared
}
