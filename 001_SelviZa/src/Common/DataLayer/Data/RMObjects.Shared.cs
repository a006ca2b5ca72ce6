
/*
 * Enums for stop start time input, equipment orders, Axon scale kinds and Axon transaction kinds.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public enum StartTimeType
    {
        None = 0,
        Prompt = 1,
        DoorScan = 2,
        OpenStop = 3,
        /// <summary>
        /// Off is an alias of None; both are 0.
        /// </summary>
        Off = None,
    }

    public enum EquipmentOrderType
    {
        Install = 1,
        Exchange = 2,
        Service = 3,
        Repair = 4,
        Pickup = 5,
    }

    public enum AxonScaleType
    {
        Scale = 1,
        Meter = 2,
        Gauge = 3,
    }

    public enum AxonTransactionType
    {
        Standard = 0,
        NoLoad = 1,
        Transfer = 2,
        ReRoute = 3,
        ReRouteTransfer = 4,
        /// <summary>
        /// Delivery aliases Standard at 0.
        /// </summary>
        Delivery = Standard,
    }
}
