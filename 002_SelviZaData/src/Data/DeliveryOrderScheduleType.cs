/*
 * Delivery schedule kinds; DeliverBy and DeliverATime are second names for values 2 and 3, and
 * PickupATime is 4.
 */
namespace SelviZa.Data.Data
{
    public enum DeliveryOrderScheduleType
    {
        None,
        OnDate,
        BeforeTime,
        OnTime,
        DeliverBy = BeforeTime,
        DeliverATime = OnTime,
        PickupATime = 4,
    }
}
