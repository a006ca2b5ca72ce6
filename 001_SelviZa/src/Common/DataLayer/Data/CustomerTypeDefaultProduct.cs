using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A product a new customer of this customer type takes by default (read by its given SQL in
    /// DefaultProductListItem.Load and Pricing).
    /// </summary>
    public class CustomerTypeDefaultProduct : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long CustomerTypeID { get; set; }
        public long ProductID { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
    }
}
