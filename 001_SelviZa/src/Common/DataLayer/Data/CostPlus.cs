/*
 * SQLite row holding a product's cost and replacement cost, found through an indexed product ID
 * under an auto-incremented key.
 */
using SQLite;
using SelviZa.BusinessLayer.Interface;

namespace SelviZa.Common.DataLayer.Data
{
    public class CostPlus : IData
    {
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }
        [Indexed]
        public long ProductID { get; set; }
        public decimal Cost { get; set; }
        public decimal ReplacementCost { get; set; }
    }
}
