/*
 * SQLite row giving a product's price up to a quantity, matched to the product through an indexed
 * ID.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class ProductQuantityDiscount : IData, IDiscountData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long ProductID { get; set; }
        public decimal QuantityTo { get; set; }
        public decimal Price { get; set; }
    }
}
