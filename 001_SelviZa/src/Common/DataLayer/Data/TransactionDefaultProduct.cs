/*
 * Defines the stored row for one default product at a customer stop, with its price, its quantity
 * and flags for what changed, plus a subclass with the same columns.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionDefaultProduct : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }
        public long CustomerStopID { get; set; }
        public string RouteId { get; set; }
        public long ProductID { get; set; }
        public string ProductCode { get; set; }
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        public bool PriceChange { get; set; }
        public bool QuantityChange { get; set; }
        public bool NewDefaultProduct { get; set; }
    }

    /// <summary>
    /// Adds no columns, but as its own class it maps to its own table.
    /// </summary>
    public class TransactionRemovedDefaultProduct : TransactionDefaultProduct
    {
    }
}
