/*
 * Holds a delivery order and its child tables: order lines, equipment work, promotions and
 * promotion lines, each tied to the order by an indexed DeliveryOrderID. The reason and
 * delivery-hour tables sit beside them. An order's reasons are kept in the single bit set
 * OrderReasons. SetDeliveryOrderReasons replaces that whole set, DeliveryOrderReasons expands it
 * into reason AutoIds, and DeliveryOrderReason.Get resolves one AutoId at a time.
 */
using System;
using System.Collections.Generic;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Data;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// An order sent to the handheld for a stop: where and when to deliver and how the invoice
    /// may be changed.
    /// </summary>
    public class DeliveryOrder : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// The index is not unique, so two orders may share a number.
        /// </summary>
        [Indexed]
        public string Number { get; set; } = "";
        public string SecondaryOrderNumber { get; set; } = "";
        [Indexed]
        public long CustomerStopID { get; set; }
        public string Name { get; set; } = "";
        public string Address1 { get; set; } = "";
        public string Address2 { get; set; } = "";
        public string CityStateZIP { get; set; } = "";
        public string PhoneNumbers { get; set; } = "";
        public string Contact { get; set; } = "";
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public DeliveryOrderScheduleType ScheduleType { get; set; }
        public DateTime? PromiseTime { get; set; }
        public DateTime? LastNotification { get; set; }
        public string DeliveryMessage { get; set; } = "";
        public string InvoiceMessage { get; set; } = "";
        public string OrderSalesRep { get; set; } = "";
        public long? DynamicHeaderID { get; set; }
        public bool OverridePurchaseOrder { get; set; }
        public string PurchaseOrderNumber { get; set; } = "";
        public bool HighPriorityOverride { get; set; }
        public bool RequireSignature { get; set; }
        public bool RequirePhoto { get; set; }
        public bool AllowQuantityModification { get; set; }
        public bool PreventModificaiton { get; set; }
        public string ForwardSalesRoute { get; set; } = "";

        /// <summary>
        /// Bit set of the order's reasons: bit n - 1 stands for the DeliveryOrderReason whose
        /// AutoId is n.
        /// </summary>
        public long OrderReasons { get; set; }

        /// <summary>
        /// Overwrites every bit at once and does not merge with the reasons already set.
        /// </summary>
        internal void SetDeliveryOrderReasons(long orderReasons)
        {
            OrderReasons = orderReasons;
        }

        /// <summary>
        /// Builds a new list on each call; the reasons are kept only as the bit set.
        /// </summary>
        internal IEnumerable<long> DeliveryOrderReasons()
        {
            var reasons = new List<long>();
            // Scans all 64 bits, so AutoIds 1 through 64 can be held. 1L << 63 tests the sign bit
            // correctly. For example, OrderReasons 5 (binary 101) yields AutoIds 1 and 3.
            for (int bit = 0; bit < 64; bit++)
                if ((OrderReasons & (1L << bit)) != 0)
                    reasons.Add(bit + 1);
            // The list is empty when OrderReasons is 0.
            return reasons;
        }
    }

    public class DeliveryOrderDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long DeliveryOrderID { get; set; }
        public long ProductID { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public bool FixedPrice { get; set; }
        public bool FillUp { get; set; }
        public long? GratisReasonID { get; set; }
        /// <summary>
        /// The initializer runs whenever an object is constructed, including when SQLite-net builds
        /// one for a read, and the stored value is then assigned over it.
        /// </summary>
        public Guid GUID { get; set; } = Guid.NewGuid();
    }

    public class DeliveryOrderEquipment : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long DeliveryOrderID { get; set; }
        public EquipmentOrderType Type { get; set; }
        public long? EquipmentID { get; set; }
        public string SerialNumber { get; set; } = "";
        public long? EquipmentTypeID { get; set; }
        public long? EquipmentStyleID { get; set; }
        public long? ProductID { get; set; }
        public long? EquipmentServiceID { get; set; }
        public long? EquipmentFaultID { get; set; }
        public string Location { get; set; } = "";
        public string PeriodCode { get; set; } = "";
        public decimal PeriodRate { get; set; }
        public decimal Quantity { get; set; }
        public bool NewEquipment { get; set; }
    }

    public class DeliveryOrderPromotion : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long DeliveryOrderID { get; set; }
        public string Code { get; set; } = "";
        public bool DiscountPromotion { get; set; }
    }

    public class DeliveryOrderPromotionDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long DeliveryOrderID { get; set; }
        public string PromotionCode { get; set; } = "";
        public long ProductID { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public long? GratisReasonID { get; set; }
    }

    public class DeliveryOrderReason : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        /// <summary>
        /// Get searches by AutoId, not by ID, and this index serves that search.
        /// </summary>
        [Indexed]
        public long AutoId { get; set; }
        public string Reason { get; set; } = "";
        public string MiniReason { get; set; } = "";
        public bool ShowOnRouteList { get; set; }

        internal static DeliveryOrderReason Get(long autoId)
        {
            // Returns null when no reason has this AutoId; if AutoIds repeat, it returns the first
            // row the query yields.
            return DataAccess.Database.Find<DeliveryOrderReason>(data => data.AutoId == autoId);
        }
    }

    /// <summary>
    /// A stop's delivery hours for one day of the week; Closed means no delivery that day.
    /// </summary>
    public class DeliveryTime : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        /// <summary>
        /// The day is stored as the enum's integer value.
        /// </summary>
        public DayOfWeek Day { get; set; }
        public bool Closed { get; set; }
        /// <summary>
        /// The hours are kept as text and are not parsed here.
        /// </summary>
        public string FromTime { get; set; } = "";
        public string ToTime { get; set; } = "";
    }
}
