/*
 * SQLite row giving a price up to a quantity for one price list detail; both the detail link and
 * QuantityTo are indexed.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class PriceListDetailQuantityDiscount : IData, IDiscountData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long PriceListDetailID { get; set; }
        [Indexed]
        public decimal QuantityTo { get; set; }
        public decimal Price { get; set; }
    }
}
