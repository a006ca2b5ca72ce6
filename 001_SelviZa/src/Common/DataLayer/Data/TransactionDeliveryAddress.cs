/*
 * SQLite row holding a name, postal address and email address for a route. The row is keyed by an
 * auto-incremented ID, and RouteId is indexed so a route's address can be looked up without a full
 * scan.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionDeliveryAddress : Transaction, IData
    {
        public TransactionDeliveryAddress() { }

        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        [Indexed]
        public string RouteId { get; set; }

        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string EmailAddress { get; set; }
    }
}
