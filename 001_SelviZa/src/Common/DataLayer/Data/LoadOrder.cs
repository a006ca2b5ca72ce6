using System;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// An order of products to load on a truck for a route and day.
    /// </summary>
    public class LoadOrder : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string OrderNumber { get; set; } = "";
        public DateTime Date { get; set; }
        public long TruckID { get; set; }
        public string Route { get; set; } = "";
        public LoadReceivedType LoadReceived { get; set; }

        /// <summary>
        /// True when the number is empty or names a load order received in full or in part.
        /// </summary>
        internal static bool Received(string orderNumber)
        {
            if (string.IsNullOrWhiteSpace(orderNumber))
                return true;
            LoadOrder order = DataAccess.Database.Find<LoadOrder>(d => d.OrderNumber == orderNumber);
            return order != null && order.LoadReceived != LoadReceivedType.No;
        }
    }

    public class LoadOrderDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string OrderNumber { get; set; } = "";
        public long ProductID { get; set; }
        public string ProductCode { get; set; } = "";
        public int BayNumber { get; set; }
        public decimal Quantity { get; set; }
        public decimal ReceivedQuantity { get; set; }

        /// <summary>
        /// Copies the load order lines, with what was received, into the outgoing database,
        /// replacing any copied before.
        /// </summary>
        internal static void PrepareDataForTransfer(MangoDatabase database)
        {
            if (database == null)
                return;
            database.DeleteAll<LoadOrderDetail>();
            database.InsertAll(DataAccess.Database.Table<LoadOrderDetail>().ToList());
        }
    }

    public class LoadOrderBatchDetail : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string OrderNumber { get; set; } = "";
        public long ProductID { get; set; }
        public string BatchNumber { get; set; } = "";
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// The quantity of a product to keep on the truck for ad hoc sales, by day of the week.
    /// </summary>
    public class AdHocStockLevel : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        public long ProductID { get; set; }
        public string ProductCode { get; set; } = "";
        public decimal Sunday { get; set; }
        public decimal Monday { get; set; }
        public decimal Tuesday { get; set; }
        public decimal Wednesday { get; set; }
        public decimal Thursday { get; set; }
        public decimal Friday { get; set; }
        public decimal Saturday { get; set; }

        internal decimal GetDayOfWeekQuantity(DayOfWeek day)
        {
            return new[] { Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }[(int)day];
        }
    }
}
