/*
 * Holds one SQLite row pairing a route, a delivery order number and an invoice number, with an
 * auto-incremented ID and the interfaces shared by the other transaction rows.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionClosedDeliveryOrder : SelviZa.BusinessLayer.Interface.Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        public string RouteId { get; set; }
        public string DeliveryOrderNumber { get; set; }
        public string InvoiceNumber { get; set; }

        public TransactionClosedDeliveryOrder()
        {

        }

        /// <summary>
        /// Stores the three strings as given, nulls included.
        /// </summary>
        public TransactionClosedDeliveryOrder(string routeId, string deliveryOrderNumber, string invoiceNumber)
        {
            RouteId = routeId;
            DeliveryOrderNumber = deliveryOrderNumber;
            InvoiceNumber = invoiceNumber;
        }
    }
}
