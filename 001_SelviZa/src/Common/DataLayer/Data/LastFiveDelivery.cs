using System;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// The LastFiveDeliveries table: a stop's last deliveries, newest first (the off-route build's
    /// given SQL reads each stop's latest date).
    /// </summary>
    [Table("LastFiveDeliveries")]
    public class LastFiveDelivery : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerStopID { get; set; }
        public DateTime? DeliveryDate1 { get; set; }
    }
}
