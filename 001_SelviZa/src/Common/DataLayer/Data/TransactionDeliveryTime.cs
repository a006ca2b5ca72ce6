/*
 * SQLite row giving a from/to time window, both stored as strings, for a numbered day on a route;
 * it is indexed by RouteId.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionDeliveryTime : Transaction
    {
        public TransactionDeliveryTime() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public string RouteId { get; set; }

        public string FromTime { get; set; }
        public string ToTime { get; set; }
        public int Day { get; set; }
    }
}
